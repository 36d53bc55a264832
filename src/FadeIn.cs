/*
 * Fades a TextMesh from transparent to fully opaque each time the object is enabled, and stops the
 * fade if the object is disabled partway through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeIn : MonoBehaviour {
    TextMesh textMesh;
    Coroutine colorC;
    private void OnEnable()
    {
        textMesh = GetComponent<TextMesh>();
        Color color = textMesh.color;
        textMesh.color = new Color(color.r, color.g, color.b, 0);
        colorC = StartCoroutine(ColorCoroutine(textMesh.color, new Color(color.r, color.g, color.b, 1)));
    }

    IEnumerator ColorCoroutine(Color start, Color end)
    {
        float time = 0;
        while (true)
        {
            // Unscaled time keeps the fade running while timeScale is 0. At a rate of 1.5 the fade
            // finishes in about 0.67 s.
            time += Time.unscaledDeltaTime * 1.5f;
            textMesh.color = Color.Lerp(start, end, time);
            if (time > 1)
                break;
            yield return null;
        }
    }

    private void OnDisable()
    {
        if (colorC != null)
        {
            StopCoroutine(colorC);
            colorC = null;
        }
    }
}
