// Stand-in for NGUI's tweens, EventDelegate and NGUITools. A playing tween completes on its next
// Update: it sets its end value, disables itself and runs onFinished. An enabled tween plays
// forward when it starts.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	int direction;

	public void PlayForward () { Play (true); }
	public void PlayReverse () { Play (false); }

	public void Play (bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	void Start ()
	{
		if (direction == 0) direction = 1;
	}

	void Update ()
	{
		if (direction == 0) return;
		bool forward = direction > 0;
		direction = 0;
		OnUpdate (forward ? 1f : 0f);
		enabled = false;
		EventDelegate.Execute (onFinished);
	}

	/// <summary>Sets the value at the factor: 0 is from, 1 is to.</summary>
	protected abstract void OnUpdate (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate (float f) { transform.localPosition = f < 0.5f ? from : to; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate (float f) { transform.localScale = f < 0.5f ? from : to; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate (float f)
	{
		UIRect rect = GetComponent<UIRect> ();
		if (rect) rect.alpha = f < 0.5f ? from : to;
	}
}

/// <summary>Rotation is not modelled by the stand-in; the tween only completes.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate (float f) { }
}

public class EventDelegate
{
	public delegate void Callback ();
	readonly Callback mCallback;

	public EventDelegate (Callback callback) { mCallback = callback; }

	public void Execute () { if (mCallback != null) mCallback (); }

	public static EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		var d = new EventDelegate (callback);
		list.Add (d);
		return d;
	}

	/// <summary>Replaces what the list held with the one callback.</summary>
	public static void Set (List<EventDelegate> list, Callback callback)
	{
		list.Clear ();
		Add (list, callback);
	}

	/// <summary>Runs each delegate in order, including those added while it runs.</summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) list [i].Execute ();
	}
}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state) { if (go) go.SetActive (state); }

	/// <summary>Clones the prefab, active, under the parent.</summary>
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive (true);
		return go;
	}
}
