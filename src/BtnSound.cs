/*
 * Toggles _isBtn_lineDown on each click and swaps the normal sprite to match; Play_lineDown reads
 * this flag to decide whether the matching grid sound plays.
 */
using UnityEngine;

public class BtnSound : MonoBehaviour 
{
    public bool _isBtn_lineDown;

    void Start () {

    }
    void Update () {
    }

    void OnClick()
    {
        if(_isBtn_lineDown == false)
        {
            GetComponent<UIButton>().normalSprite = "5 scr_drumm btn_active";
            _isBtn_lineDown = true;
        }
        else
        if(_isBtn_lineDown == true)
        {
            GetComponent<UIButton>().normalSprite = "5 scr_drumm btn_not active";
            _isBtn_lineDown = false;
        }
    }
}
