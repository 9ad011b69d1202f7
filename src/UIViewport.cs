using UnityEngine;

/// <summary>
/// Viewport camera whose screen rect and orthographic size follow the screen-space rectangle
/// spanned by two transforms, as seen by a source camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Screen y grows upward, so topLeft has the larger y. The rect starts at
				// bottomRight's y, and its height is v0.y - v1.y. On a 1000x1000 screen, v0
				// (100,500) and v1 (300,200) give the rect (0.1, 0.2, 0.2, 0.3).
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Calculate the viewport rect
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

				// The new orthographic size is the height of the viewport
				float size = fullSize * rect.height;

				// Only Update() the properties that are actually changing, so as to minimize the calls, since they trigger Unity's internal listeners.
				if (rect != mCam.rect) mCam.rect = rect;
				// With fullSize 1 and a rect height of 0.3, the size is 0.3.
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				// Only topLeft's active state is checked to hide the viewport.
				mCam.enabled = false;
			}
		}
	}
}
