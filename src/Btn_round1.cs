/*
 * Receives press events but does nothing with them; every handler is empty.
 */
using UnityEngine;

public class Btn_round1 : MonoBehaviour 
{
    void Start () 
    {

    }
    void Update () 
    {

    }
    void OnPress (bool value)
    {
    }
}
