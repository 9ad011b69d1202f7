/*
 * Shows a set of module buttons. Clicking one stores its index in position, runs OnItemClick and
 * closes the dialog. Cancel, the background or the back button close it without a choice, which
 * leaves position at -1. Closing plays the scale tween in reverse and destroys the dialog when the
 * tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIModuleDialog : MonoBehaviour {
	
	public UIButton[] mButtons;
	public UIButton mCancel;
	public UIButton mBackgroud;
	
	[HideInInspector]
	public int position;
	
	public List<EventDelegate> OnItemClick = new List<EventDelegate>();
	
	// Use this for initialization
	void Start () {
		position =-1;
		for(int i = 0; i < mButtons.Length; i++)
		{
			// This per-iteration copy gives each closure its own index instead of the shared loop
			// variable.
			int index = i;
			
			EventDelegate.Add(mButtons[i].onClick, ()=>
			{
				OnClickModule(index);
			});
		}
		
		mBackgroud.GetComponent<UITexture>().SetAnchor(UIRoot.list[0].transform);
		
		if(mCancel != null)
			EventDelegate.Add(mCancel.onClick, ()=> {OnCancel();} );
		EventDelegate.Add(mBackgroud.onClick, ()=> {OnCancel();} );
		
		BackButton.AddAction(()=>{OnCancel();});
	}
	
	void OnClickModule(int position)
	{
		this.position = position;
		EventDelegate.Execute(OnItemClick);
		
		OnCancel();
	}
	
	/// <summary>
	/// Cancel dialog
	/// </summary>
	void OnCancel()
	{
		TweenScale tScale = GetComponent<TweenScale>();
		
		GameObject go = gameObject;
		
		EventDelegate.Add(tScale.onFinished, ()=>
		{
			Destroy(go);
		} );
		
		BackButton.RemoveLastAction();
		tScale.PlayReverse();
	}
}
