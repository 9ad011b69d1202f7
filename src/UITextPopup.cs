using UnityEngine;

/// <summary>
/// A dialog showing a message on its label. The background, the cancel button and the back button
/// close it, the same way as the other dialogs.
/// </summary>
public class UITextPopup : MonoBehaviour {

	public UILabel label;
	public UIButton mCancel;
	public UIButton mBackgroud;

	void Start () {
		if(mCancel != null)
			EventDelegate.Add(mCancel.onClick, ()=> {OnCancel();} );
		EventDelegate.Add(mBackgroud.onClick, ()=> {OnCancel();} );

		// The back button closes the dialog too; OnCancel pops this entry.
		BackButton.AddAction(()=>{OnCancel();});
	}

	public void SetMessage(string text) {
		if(!label) {
			Debug.Log("Popup label not assigned");
			return;
		}

		label.text = text;
	}

	/// <summary>
	/// Cancel dialog
	/// </summary>
	void OnCancel() {
		TweenScale tScale = GetComponent<TweenScale>();

		GameObject go = gameObject;

		EventDelegate.Add(tScale.onFinished, ()=> {
			Destroy(go);
		} );

		BackButton.RemoveLastAction();
		tScale.PlayReverse();
	}
}
