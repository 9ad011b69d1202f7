/*
 * Maps the drag position to a cursor clamped inside this widget and exports it as k_x and k_y in
 * 0..1, which PlayTrack reads each frame.
 */
using UnityEngine;

public class MoverCursor : MonoBehaviour {
	private float x_max;
	private float y_max;
	public GameObject _cursor;
	public GameObject _background;
	private Vector2 multi;
	public float k_x;
	public float k_y;
	public float xx;
	public float yy;
	private float cl_x;
	private float cl_y;
	// Use this for initialization
	void Start () {
	// Scale from screen pixels to background widget units, fixed at Start.
	multi = new Vector2((float)_background.GetComponent<UIWidget>().width/Screen.width, (float)_background.GetComponent<UIWidget>().height/Screen.height);
	x_max = GetComponent<UIWidget>().width/2f - _cursor.GetComponent<UIWidget>().width/2;
	y_max = GetComponent<UIWidget>().height/2f - _cursor.GetComponent<UIWidget>().height/2;
	}
	
	void OnDrag(){
		xx = multi.x * Input.mousePosition.x - _background.GetComponent<UIWidget>().width / 2;
		yy = multi.y * Input.mousePosition.y - _background.GetComponent<UIWidget>().height / 2;
		_cursor.transform.localPosition = new Vector3(Mathf.Clamp( xx , -x_max , x_max) ,Mathf.Clamp(yy , -y_max , y_max), 0f);
		cl_x = Mathf.Clamp(xx , -x_max , x_max);
		cl_y = Mathf.Clamp(yy , -y_max , y_max);
		// Simplifies to (x_max + cl_x)/(2*x_max): a cl_x of -x_max gives 0, 0 gives 0.5, and x_max
		// gives 1.
		k_x = 100*(x_max+cl_x) / x_max / 2f * 0.01f;
		k_y = 100*(y_max+cl_y) / y_max / 2f * 0.01f;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
