/*
 * Drives a playback line across the sound grid. While playing, each frame moves the sprite's left
 * and right anchors by 0.016. At five fixed points it plays one column of ten sounds whose
 * BtnSound toggles are on. Grid sources are indexed in groups of five, so column c uses indexes c,
 * c+5, … c+45, and the same indexes pick the BtnSound flags. OnClick starts or stops the sweep;
 * Back_lineDown also stops it by writing the flag and position directly.
 */
using System;
using UnityEngine;

public class Play_lineDown : MonoBehaviour
{
    public UISprite LineDown;
    /// <summary>
    /// When true, Update runs the sweep; OnClick and Back_lineDown write it.
    /// </summary>
    public bool _isPlay_lineDown;
    public GameObject AllSoundGrid;
    /// <summary>
    /// Sweep position as a fraction of the width, from 0 to just over 1, used directly as both
    /// anchors' relative value.
    /// </summary>
    public float _line;
    void Start () 
    {
    }
    void Update () 
    {
        if(_isPlay_lineDown == true)
        {
            // The step is per frame, not per second, so sweep speed follows frame rate; about 63
            // frames go from 0 to past 1.
            _line += 0.016f;
            LineDown.leftAnchor.relative = _line;
            LineDown.rightAnchor.relative = _line;

            // Ceiling of the position in hundredths: _line 0.112 gives item 12.
            int item = (int)Math.Ceiling(_line*100);
    
            // Each step is 1.6 hundredths, so item rises by at most 2 a frame and a two-value
            // window is hit at least once. It can also be hit on two frames in a row, which
            // triggers the column twice.
            if(item == 11 || item == 12)
            {
                // Column 0, near 11% of the width; the later branches take columns 1 to 4 near
                // 31%, 51%, 71% and 91%.
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[0],0);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[5],5);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[10],10);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[15],15);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[20],20);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[25],25);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[30],30);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[35],35);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[40],40);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[45],45);
            }
            else
            if(item == 31 || item == 32)
            {
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[1],1);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[6],6);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[11],11);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[16],16);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[21],21);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[26],26);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[31],31);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[36],36);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[41],41);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[46],46);
            }
            else
            if(item == 51 || item == 52)
            {
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[2],2);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[7],7);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[12],12);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[17],17);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[22],22);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[27],27);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[32],32);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[37],37);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[42],42);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[47],47);
            }
            else
            if(item == 71 || item == 72)
            {
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[3],3);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[8],8);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[13],13);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[18],18);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[23],23);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[28],28);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[33],33);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[38],38);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[43],43);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[48],48);
            }
            else
            if(item == 91 || item == 92)
            {
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[4],4);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[9],9);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[14],14);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[19],19);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[24],24);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[29],29);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[34],34);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[39],39);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[44],44);
                ChackAudio(AllSoundGrid.GetComponentsInChildren<AudioSource>()[49],49);
            }

            // The reset comes after the anchors are set, so for one frame the sprite sits just
            // past 1 before jumping back to 0.
            if ( _line > 1.0f ) _line = 0f;
        }
    }

    /// <summary>
    /// Plays the source fetched again by index rather than the audio argument; both are the same
    /// grid entry. pBtn must be below the BtnSound count, or the index throws.
    /// </summary>
    void ChackAudio (AudioSource audio, int pBtn)
    {
        if(AllSoundGrid.GetComponentsInChildren<BtnSound>()[pBtn]._isBtn_lineDown == true)
        {
            AllSoundGrid.GetComponentsInChildren<AudioSource>()[pBtn].Play();
        }
    }

    /// <summary>
    /// Both branches reset _line to 0, so every start begins at the left edge. Only stopping moves
    /// the sprite back, because after a start Update places it.
    /// </summary>
    void OnClick()
    {
        if(_isPlay_lineDown == false)
        {
            _isPlay_lineDown = true;
            GetComponent<UIButton>().normalSprite = "5 scr_play btn"; 
            _line = 0;
        }
        else
        if(_isPlay_lineDown == true)
        {
            _isPlay_lineDown = false;
            GetComponent<UIButton>().normalSprite = "12 scr_btn play";
            _line = 0; 
            LineDown.leftAnchor.relative = _line;
            LineDown.rightAnchor.relative = _line;
        }
    }
}
