/*
 * Cycles the round number on click and resets the grid. It disables Player scripts, restores
 * colliders and colors, advances the label through 1–5, stops every sound on the listed buttons
 * and redraws the round buttons. updataBtnsRound is also called by the panel toggles and
 * Back_lineDown. It shows _btnpanel, hides _graffick, gives every round button its disabled
 * sprite, and marks only _btnLastActiv as pressed and clicked.
 */
using UnityEngine;
using System;

public class Btn_control1 : MonoBehaviour 
{
    public UILabel _number;
    public UIGrid _btnsRound;
    public GameObject _btnLastActiv;

    public GameObject[] _btns;
    public GameObject _graffick;
    public GameObject _btnpanel;

    void Start () 
    {

    }
    void Update () 
    {
    }

    void OnClick()
    {
        Camera.main.GetComponent<EnabelCollayder>().EnPlayrBtns(false);
        Camera.main.GetComponent<EnabelCollayder>().EnCollayder();

        _number.text = getNumberPress(_number.text);
        musicStop();
        updataBtnsRound();
    }

    public void updataBtnsRound()
    {
        NGUITools.SetActive(_graffick, false);
        NGUITools.SetActive(_btnpanel, true);


        Btn_control_Click[] btn_round =_btnsRound.GetComponentsInChildren<Btn_control_Click>();

        foreach (Btn_control_Click _btn in btn_round)
        {
            _btn.GetComponent<UIButton>().normalSprite = _btn.GetComponent<UIButton>().disabledSprite;
            _btn.isOnClick = false;
        }

        Btn_control_Click _btn_act = _btnLastActiv.GetComponent<Btn_control_Click>();
        
        _btn_act.GetComponent<UIButton>().normalSprite = _btn_act.GetComponent<UIButton>().pressedSprite;
        _btn_act.isOnClick = true;
    }

    string getNumberPress(string _num)
    {
        int number = Int32.Parse(_num);
        
        // Wraps at 5: "4" becomes "5" and "5" becomes "1"; any value of 5 or more gives 1, and
        // text that is not an integer throws.
        if(number >= 5){number = 1;}
        else{number += 1;}

        return number.ToString();
    }

    public void musicStop()
    {
        foreach(GameObject btn in _btns)
        {
            btn.GetComponent<UISprite>().color = Color.white;
            btn.GetComponent<BoxCollider>().enabled = true;

            Btn_soundbottom btnScript= btn.GetComponent<Btn_soundbottom>();
                btnScript.GetComponent<UIButton>().normalSprite = btnScript.GetComponent<UISprite>().atlas.texture.name = "btn_not active";

            // Needs each button to have at least five sounds; only a playing one is stopped, and
            // that also drops the first child's depth to -1.
            for(int i = 0; i < 5; i++)
            {
                if (btnScript._sonds[i].isPlaying == true)
                {
                    btnScript._sonds[i].Stop();
                        btnScript.transform.GetChild(0).GetComponent<UISprite>().depth=-1;
                }
            }

            btnScript._onPress = true;
        }
    }
}
