/*
 * Holds the UI parts and clip of one list entry; SetSelected switches the body sprite.
 */
using UnityEngine;

public class Track : MonoBehaviour {
	
	public UILabel ui_title;
	public UILabel ui_duration;
	public UIButton ui_body;
	public UIButton ui_delete;
	public AudioClip clip;
	public string path;

	public void SetSelected(bool selected)
	{
		ui_body.normalSprite = selected ? "item-selected" : "item-normal";
	}
}
