/*
 * Closes the line-down view: stops the Play_lineDown sweep and resets its button, swaps the
 * line-down panel for the top and bottom panels, re-enables the grid and redraws the round
 * buttons.
 */
using UnityEngine;

public class Back_lineDown : MonoBehaviour 
{
    public GameObject _panelTop;
    public GameObject _panelCenter;
    public GameObject _panelBottom;
    public GameObject _panelLineDown;
    public GameObject _updataNow;

    void Start () {

    }
    void Update () {
    }
    void OnClick()
    {
        GameObject.Find("Play_lineDown").GetComponent<Play_lineDown>()._isPlay_lineDown = false;
        // The sweep sprite stays where it stopped; only _line is zeroed here.
        GameObject.Find("Play_lineDown").GetComponent<Play_lineDown>()._line = 0;
        GameObject.Find("Play_lineDown").GetComponent<UIButton>().normalSprite = "12 scr_btn play";
        _panelLineDown.SetActive(false);
        _panelTop.SetActive(true);
        Camera.main.GetComponent<EnabelCollayder>().EnButtons(true);
        _panelBottom.SetActive(true);
        _updataNow.GetComponent<Btn_control1>().updataBtnsRound();
    }
}
