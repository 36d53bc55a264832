/*
 * Makes a sprite, a TextMesh, or both pulse forever between their starting color and the same
 * color at zero alpha. Start reads the current color once for each flag that is set and starts one
 * coroutine per target. Each coroutine moves a blend factor up and down by frame time, so a full
 * fade out and back takes about two seconds. Each flag needs the matching component on the same
 * GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Blink : MonoBehaviour {
    public bool sprite;
    public bool text;
    Color lerpedColor;
    TextMesh textMesh;
    SpriteRenderer spriteRenderer;
	void Start () {
		if(sprite)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            Color color = spriteRenderer.color;
            Color color2 = new Color(color.r, color.g, color.b, 0);
            StartCoroutine(SpriteCoroutine(color, color2));
        }

        if(text)
        {
            textMesh = GetComponent<TextMesh>();
            Color color = textMesh.color;
            Color color2 = new Color(color.r, color.g, color.b, 0);
            StartCoroutine(ColorCoroutine(color, color2));
        }
    }
	
    IEnumerator SpriteCoroutine(Color start, Color end)
    {
        float time = 0;
        // When plus is true the factor rises toward the transparent end, and when it is false it
        // falls back.
        bool plus = true;
        while(true)
        {
            if (plus)
            {
                time += Time.deltaTime;
            }   
            else
            {
                time -= Time.deltaTime;
            }   

            spriteRenderer.color = Color.Lerp(start, end, time);
            // The factor can pass 1 or drop below 0 by up to one frame's time before the direction
            // flips. Color.Lerp clamps it, so the color just holds at the end for that frame.
            if(time > 1)
            {
                plus = false;
            }
            else if(time < 0)
            {
                plus = true;
            }
            yield return null;
        }
    }
    IEnumerator ColorCoroutine(Color start, Color end)
    {
        float time = 0;
        bool plus = true;
        while(true)
        {
            
            if (plus)
            {
                time += Time.deltaTime;
            }
            else
            {
                time -= Time.deltaTime;
            }

            textMesh.color = Color.Lerp(start, end, time);
            if (time > 1)
            {
                plus = false;
            }
            else if (time < 0)
            {
                plus = true;
            }
            yield return null;
        }
    }
}
