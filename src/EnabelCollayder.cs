/*
 * Bulk switches for everything under the _Btns grid, reached through Camera.main by the button
 * scripts. EnCollayder resets every child sprite to white and turns every collider on. EnButtons
 * turns colliders and sprites on or off together, so false hides the grid and makes it
 * unclickable. EnPlayrBtns turns every Player script on or off. The panel and round buttons call
 * EnPlayrBtns(false) before EnCollayder, so players stay off while the grid stays clickable.
 */
using UnityEngine;

public class EnabelCollayder : MonoBehaviour 
{
    public UIGrid _Btns;
    void Start () 
    {

    }

    void Update () 
    {
    }

    /// <summary>
    /// GetComponentsInChildren with no argument skips inactive children, so buttons on inactive
    /// objects keep their color and collider state.
    /// </summary>
    public void EnCollayder ()
    {
        UISprite[] _btns =_Btns.GetComponentsInChildren<UISprite>();

        foreach (UISprite _spr in _btns)
        {
            if(_spr.color != Color.white)
            {
                _spr.color = Color.white;
            }
        }     

        BoxCollider[] boxs = _Btns.GetComponentsInChildren<BoxCollider>();

        foreach (BoxCollider _box in boxs)
        {
           if(_box.enabled == false)
            {
                _box.enabled = true;
            }
        }
        

    }
    /// <summary>
    /// The enabled checks only skip redundant writes; the result is the same as setting every
    /// collider and sprite to isBtn.
    /// </summary>
    public void EnButtons (bool isBtn)
    {
        if(isBtn == true)
        {
            BoxCollider[] boxs = _Btns.GetComponentsInChildren<BoxCollider>();

            foreach (BoxCollider _box in boxs)
            {
                if(_box.enabled == false)
                {
                    _box.enabled = true;
                }
            }

            UISprite[] btns =_Btns.GetComponentsInChildren<UISprite>();

            foreach (UISprite _spr in btns)
            {
                if(_spr.enabled == false)
                {
                    _spr.enabled = true;
                }
            }
        }
        else
            if(isBtn == false)
            {
                BoxCollider[] boxs = _Btns.GetComponentsInChildren<BoxCollider>();

                foreach (BoxCollider _box in boxs)
                {
                    if(_box.enabled == true)
                    {
                        _box.enabled = false;
                    }
                }

                UISprite[] btns =_Btns.GetComponentsInChildren<UISprite>();

                foreach (UISprite _spr in btns)
                {
                    if(_spr.enabled == true)
                    {
                        _spr.enabled = false;
                    }
                }
            }
    }

    /// <summary>
    /// The search includes the grid object itself, so a Player on the root is switched too.
    /// </summary>
    public void EnPlayrBtns (bool isPlay)
    {
        if(isPlay == true)
        {
            Player[] scripts = _Btns.GetComponentsInChildren<Player>();

            foreach (Player _script in scripts)
            {
                if(_script.enabled == false)
                {
                    _script.enabled=true;
                }
            }
        }
        else
            if(isPlay == false)
            {
                Player[] scripts = _Btns.GetComponentsInChildren<Player>();

                    foreach (Player _script in scripts)
                    {
                    if(_script.enabled == true)
                    {
                        _script.enabled=false;
                    }
                    }     
            }
    }
}
