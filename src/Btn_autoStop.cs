/*
 * Each frame, while the bottom panel is closed and none of the first four round buttons is
 * selected, makes every child button's look match whether its sound for the current position is
 * playing. The position is the label text, parsed as a 1-based index into each child's sound
 * array. A playing sound gets the active sprite and shows the first child at depth 3; a stopped
 * one gets the inactive sprite, hides that child at depth -1 and sets _onPress.
 */
using System;
using UnityEngine;

public class Btn_autoStop : MonoBehaviour 
{
    public UILabel _positionTxt;
    public UIButton _btn_round1;
    public UIButton _btn_round2;
    public UIButton _btn_round3;
    public UIButton _btn_round4;
    public UIButton _btn_round5;
    public UIButton _btn_round6;
    public GameObject btnPanelTop;
    public GameObject btnPanelBotton;

    void Start () 
    {
    }
    void Update () 
    {
        // Only rounds 1 to 4 are tested; _btn_round5 and _btn_round6 play no part in this
        // condition.
        if(btnPanelBotton.GetComponent<Btn_bottomer>()._isbtnBottom == false && _btn_round1.GetComponent<Btn_control_Click>().isOnClick == false && _btn_round2.GetComponent<Btn_control_Click>().isOnClick == false&& _btn_round3.GetComponent<Btn_control_Click>().isOnClick == false&& _btn_round4.GetComponent<Btn_control_Click>().isOnClick == false)
        {
            audioStart();
        }
    }
   public void audioStart()
    {
        foreach (Transform child in transform)
        {   
            Btn_soundbottom btnScript= child.GetComponent<Btn_soundbottom>();
            GameObject childOn= child.GetChild(0).gameObject;



            // Label text "3" selects _sonds[2]; text that is not an integer makes Int32.Parse
            // throw.
            if (btnScript._sonds[Int32.Parse(_positionTxt.text)-1].isPlaying == false){
                if (btnScript._isLoop){
                    btnScript.GetComponent<UISprite>().atlas.texture.name = btnScript.GetComponent<UIButton>().normalSprite = "3 scr_btn_not active_with icon";
                    
                }else{
                    btnScript.GetComponent<UISprite>().atlas.texture.name = btnScript.GetComponent<UIButton>().normalSprite = "btn_not active";
                }

                childOn.GetComponent<UISprite>().depth=-1;
                childOn.SetActive(false);

                btnScript._onPress=true;
            }else{
                if (btnScript._isLoop){
                    btnScript.GetComponent<UISprite>().atlas.texture.name = btnScript.GetComponent<UIButton>().normalSprite = "3 scr_btn_active_with icon";
                }else{
                    btnScript.GetComponent<UISprite>().atlas.texture.name = btnScript.GetComponent<UIButton>().normalSprite = "btn_active";
                }

                childOn.GetComponent<UISprite>().depth=3;
                childOn.SetActive(true);
            }
        }   
    }
}
