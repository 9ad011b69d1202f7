/*
 * On click, copies the button's pressed sprite into its normal sprite so it keeps looking pressed;
 * Btn_control2 indexes _sonds by round position.
 */
using UnityEngine;

public class Btn_bottom1 : MonoBehaviour 
{
    public AudioSource[] _sonds;

    void Start () {

    }
    void Update () {

    }

    void OnClick()
    {
        UISprite btnSprite = GetComponent<UISprite>();
        btnSprite.GetComponent<UIButton>().normalSprite = btnSprite.GetComponent<UIButton>().pressedSprite;
    }
}
