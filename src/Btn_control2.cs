/*
 * Advances a 1–5 round label on click and stops the sound the previous round had on _btn1.
 */
using UnityEngine;
using System;

public class Btn_control2 : MonoBehaviour 
{
    public GameObject _number;
    public GameObject _btn1;
    public static int position = 1;
    void Start () 
    {

    }
    void Update ()
    {

    }

    void OnClick()
    {
        UILabel label = _number.GetComponent<UILabel>();

        label.text = getNumberPress(label.text);
        // Stops with the old static position before it is replaced, so going from 2 to 3 stops
        // _sonds[1].
        musicStop(position);
        position = Int32.Parse(label.text);
    }
    string getNumberPress(string _num)
    {
        int number = Int32.Parse(_num);
        if(number >= 5){number = 1;}
        else{number += 1;}

        return number.ToString();
    }

void musicStop(int _pos)
{
    Btn_bottom1 btn = _btn1.GetComponent<Btn_bottom1>();
        if (btn._sonds[_pos - 1].isPlaying == true)
        {
            btn._sonds[_pos - 1].Stop();
        }
}
}
