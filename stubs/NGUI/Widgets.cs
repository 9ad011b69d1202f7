// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UITexture), buttons, sliders,
// toggles, and the plain layout parts (UIGrid, UIScrollView, UIDragScrollView, UIRoot): what the
// scripts and the host use. A click reaches an object through the host's OnPress/OnClick messages.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint (0f);
	public AnchorPoint rightAnchor = new AnchorPoint (1f);
	public AnchorPoint bottomAnchor = new AnchorPoint (0f);
	public AnchorPoint topAnchor = new AnchorPoint (1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	/// <summary>Anchors all four sides to the target's edges.</summary>
	public void SetAnchor (Transform t)
	{
		leftAnchor = new AnchorPoint (0f) { target = t };
		rightAnchor = new AnchorPoint (1f) { target = t };
		bottomAnchor = new AnchorPoint (0f) { target = t };
		topAnchor = new AnchorPoint (1f) { target = t };
	}
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;

	public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UIAtlas : UnityEngine.Object
{
	public Texture texture = new Texture ();
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas = new UIAtlas ();
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state { get; private set; }

	public virtual void SetState (State value, bool immediate) { state = value; }

	void OnPress (bool isPressed) { SetState (isPressed ? State.Pressed : State.Normal, false); }
}

/// <summary>Shows normalSprite on the object's UISprite while not pressed; OnClick runs onClick.</summary>
public class UIButton : UIButtonColor
{
	string mNormalSprite = "";
	public string pressedSprite = "";
	public string disabledSprite = "";
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			if (state == State.Normal) ShowSprite (value);
		}
	}

	public override void SetState (State value, bool immediate)
	{
		base.SetState (value, immediate);
		ShowSprite (value == State.Pressed && pressedSprite != "" ? pressedSprite : value == State.Disabled && disabledSprite != "" ? disabledSprite : mNormalSprite);
	}

	void ShowSprite (string sprite)
	{
		UISprite target = GetComponent<UISprite> ();
		if (target && sprite != "") target.spriteName = sprite;
	}

	void OnClick () { EventDelegate.Execute (onClick); }
}

/// <summary>Setting value to a new value runs onChange.</summary>
public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate> ();

	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01 (value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute (onChange);
		}
	}
}

/// <summary>Setting value to a new value runs onChange.</summary>
public class UIToggle : MonoBehaviour
{
	bool mValue;
	public List<EventDelegate> onChange = new List<EventDelegate> ();

	public bool value {
		get { return mValue; }
		set {
			if (value == mValue) return;
			mValue = value;
			EventDelegate.Execute (onChange);
		}
	}
}

/// <summary>Lays its children out in one column.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 60f;

	public void Reposition ()
	{
		int i = 0;
		foreach (Transform child in transform)
			child.localPosition = new Vector3 (0f, -cellHeight * i++, 0f);
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition () { }
	public void UpdateScrollbars () { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>The roots of the interface that are in the scene, in the order they woke.</summary>
public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot> ();
	void Awake () { list.Add (this); }
	void OnDestroy () { list.Remove (this); }
}
