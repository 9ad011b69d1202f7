using UnityEngine;
using System.Collections.Generic;

public class UILoadingProgress : MonoBehaviour 
{
	/// <summary>
	/// Rotating tween that serves as the spinning progress indicator.
	/// </summary>
	public TweenRotation progress;
	public UIButton mBackgroud;
	public UILabel label;
	public List<EventDelegate> onShow;
	public List<EventDelegate> onCancel;
	// Use this for initialization
	void Start () {
		// set background to trigger gui events
		mBackgroud.GetComponent<UIWidget>().SetAnchor(UIRoot.list[0].transform);
		
		// register back button action
		BackButton.AddAction( ()=> {});
		
		// since some events are dependend on the background tween, attach to that
		TweenScale tScale = GetComponent<TweenScale>();
		
		// Set replaces any delegates already on onFinished, so onShow fires only after the opening
		// scale tween ends.
		EventDelegate.Set(tScale.onFinished, ()=> {
			EventDelegate.Execute(onShow);
		});
		
	}
	public void SetMessage(string text)
	{
		if(!label)
		{
			Debug.Log("Secondary label not assigned");
			return;
		}
		
		label.enabled = true;
		label.text = text;
	}
	/// <summary>
	/// Called when the system wants the dialog to be cancelled
	/// </summary>
	public void Close()
	{
		OnCancel();
	}
	private void OnCancel()
	{
		TweenScale tScale = GetComponent<TweenScale>();
		
		// The gameObject is captured here so that the tween callback destroys this dialog. Set
		// replaces the onShow delegate, so closing does not show the dialog again.
		GameObject go = gameObject;
		
		EventDelegate.Set(tScale.onFinished, ()=>
		{
			EventDelegate.Execute(onCancel);
			
			Destroy(go);
		} );
		
		// Pops the back-button entry pushed in Start before the closing tween plays.
		BackButton.RemoveLastAction();
		tScale.PlayReverse();
	}
}
