/*
 * Toggles the top panel. Start fills its top and bottom tweens' y endpoints from marker objects.
 * Each click disables Player scripts and restores the grid. It then either slides the top and
 * center panels forward and the bottom back, or slides the top back and the center forward and
 * redraws the round buttons.
 */
using UnityEngine;

public class Btn_topper : MonoBehaviour 
{
    public TweenPosition  _tweenTop;
    public TweenPosition  _tweenCen;
    public TweenPosition  _tweenBot;
    public GameObject     _positionTop_1;
    public GameObject     _positionTop_2;
    public GameObject     _positionBot_1;
    public GameObject     _positionBot_2;
    public UILabel        _positionTxt;
    public GameObject     _updataNow;
    public bool           _isbtnTop;
    void Start () 
    {
        _tweenTop.from.y = _positionTop_2.transform.localPosition.y;
        _tweenTop.to.y = _positionTop_1.transform.localPosition.y;

        _tweenBot.from.y = _positionBot_2.transform.localPosition.y;
        _tweenBot.to.y = _positionBot_1.transform.localPosition.y;
    }
    void Update () {}

    void OnClick()
    {
        Camera.main.GetComponent<EnabelCollayder>().EnPlayrBtns(false);
        Camera.main.GetComponent<EnabelCollayder>().EnCollayder();

        if(_isbtnTop == false)
        {
            _isbtnTop = true;
            // Clears Btn_bottomer's open flag, so its next click opens the bottom panel again.
            _tweenBot.GetComponentInChildren<Btn_bottomer>()._isbtnBottom = false;
            _tweenTop.PlayForward();
            _tweenCen.PlayForward();
            _tweenBot.PlayReverse();
        }
        else
        if(_isbtnTop == true)
        {
            _isbtnTop = false;
            _tweenTop.PlayReverse();
            _tweenCen.PlayForward();
            _updataNow.GetComponent<Btn_control1>().updataBtnsRound();
        }
    }
}
