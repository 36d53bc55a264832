/*
 * Measures frames per second over repeated sampling windows and draws the latest value as a large
 * label on every GUI pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    public int FramesPerSec
    {
        get;
        protected set;
    }

    public float frequency = 0.5f;
    GUIStyle guiStyle = new GUIStyle();
    void Start()
    {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        while (true)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;

            yield return new WaitForSeconds(frequency);

            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Frames are divided by real elapsed seconds and rounded. For example, 31 frames in
            // 0.52 s gives 59.6, shown as 60.
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
    }

    void OnGUI()
    {
        guiStyle.fontSize = 100;
        GUI.Label(new Rect(20, 20, 1000, 1300), "FPS: " + FramesPerSec.ToString(), guiStyle);
    }
}
