/*
 * Flips C_Data's Sound flag on each press and swaps the sprite to soundOn or soundOff to match the
 * new value.
 */
using UnityEngine;

public class UI_Sound : Iui
{

    public SpriteRenderer spriteRenderer;
    public Sprite soundOn;
    public Sprite soundOff;
    public override void B_Button()
    {
        if (C_Data.instance.Sound)
        {
            C_Data.instance.Sound = false;
            spriteRenderer.sprite = soundOff;
        }
        else
        {
            C_Data.instance.Sound = true;
            spriteRenderer.sprite = soundOn;
        }
    }
}
