/*
 * Caps the frame rate at 60 and turns off Unity's default logger, which silences Debug.Log output,
 * once InitFrameSetting is called.
 */
using UnityEngine;

public class FrameSetting : MonoBehaviour {

    public float targetRatio = 0.5625f;  // 16:9

    public void InitFrameSetting()
    {
        Application.targetFrameRate = 60;

        Debug.logger.logEnabled = false;
    }
}
