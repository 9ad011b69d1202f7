/*
 * Toggles the bottom panel. Start fills the top and bottom tweens' y endpoints from marker
 * objects. Each click disables Player scripts and restores grid colliders and colors. It then
 * either slides the bottom panel in and the top and center panels out, or slides the bottom panel
 * back and the center in. Opening also clears Btn_topper's flag, redraws the round buttons and
 * puts every grid button into volume mode.
 */
using UnityEngine;

public class Btn_bottomer : MonoBehaviour 
{
    public UILabel        _positionTxt; 
    public UIGrid         _btns;
    public TweenPosition  _tweenTop;
    public TweenPosition  _tweenCen;
    public TweenPosition  _tweenBot;
    public GameObject     _positionTop_1;
    public GameObject     _positionTop_2;
    public GameObject     _positionBot_1;
    public GameObject     _positionBot_2;
    public GameObject     _updataNow;
    public bool           _isbtnBottom;
    void Start () 
    {
        // Top tween runs from _positionTop_2 to _positionTop_1 and bottom from _positionBot_2 to
        // _positionBot_1, so PlayForward moves toward the _1 markers.
        _tweenTop.from.y = _positionTop_2.transform.localPosition.y;
        _tweenTop.to.y = _positionTop_1.transform.localPosition.y;

        _tweenBot.from.y = _positionBot_2.transform.localPosition.y;
        _tweenBot.to.y = _positionBot_1.transform.localPosition.y;
    }
    void Update () 
    {

    }
    void OnClick()
    {
        Camera.main.GetComponent<EnabelCollayder>().EnPlayrBtns(false);
        Camera.main.GetComponent<EnabelCollayder>().EnCollayder();

        if(_isbtnBottom == false)
        {
            _isbtnBottom = true;
            // Keeps Btn_topper in step, so its next click opens the top panel instead of closing
            // it.
            _tweenTop.GetComponentInChildren<Btn_topper>()._isbtnTop = false;
            _tweenBot.PlayForward();
            _tweenTop.PlayReverse();
            _tweenCen.PlayReverse();
            _updataNow.GetComponent<Btn_control1>().updataBtnsRound();

            btnsForBottom();
        }
        else
        if(_isbtnBottom == true)
        {
            _isbtnBottom = false;
            _tweenBot.PlayReverse();
            _tweenCen.PlayForward();
            _updataNow.GetComponent<Btn_control1>().updataBtnsRound();
        }
    }

    void btnsForBottom()
    {
        Btn_soundbottom[] btns =_btns.GetComponentsInChildren<Btn_soundbottom>();
        foreach (Btn_soundbottom _btn in btns)
        {
            _btn._onPressVolume = true;
            _btn.GetComponent<UIButton>().normalSprite = _btn.GetComponent<UISprite>().atlas.texture.name = "5 scr_drumm btn_not active";

            // GetChild(0) needs each button to have at least one child, or it throws.
            GameObject child = _btn.transform.GetChild(0).gameObject;
            NGUITools.SetActive(child, false);
        }

    }

        void btnsDefault()
        {
        Btn_soundbottom[] btns =_btns.GetComponentsInChildren<Btn_soundbottom>();
        foreach (Btn_soundbottom _btn in btns)
        {
            _btn.defaultingoptions();
        }

    }
}
