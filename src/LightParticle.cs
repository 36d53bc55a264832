/*
 * Draws a line that shoots from v1 toward v2. SetPosition pins the start point, and a coroutine
 * slides the end point forward and then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightParticle : MonoBehaviour
{
    public LineRenderer lineRenderer;
    int speed = 15;
    void Awake()
    {
        lineRenderer.sortingLayerName = "UNIT";
        lineRenderer.sortingOrder = 5;
    }
    public void SetPosition(Vector3 v1, Vector3 v2)
    {
        lineRenderer.SetPosition(0, v1);
        StartCoroutine(ShootLine(v1, v2));
    }

    IEnumerator ShootLine(Vector3 v1, Vector3 v2)
    {
        float time = 0;
        while (true)
        {
            // speed is read and then decremented, so the per-second rate falls 15, 14, 13 and so
            // on until it is clamped at 10. The field is never reset, so later calls start at 10.
            time += Time.deltaTime * speed--;
            if (speed < 10)
                speed = 10;
            lineRenderer.SetPosition(1, Vector3.Lerp(v1, v2, time));
            // Lerp clamps at v2 once time reaches 1. At 60 fps that takes about 5 frames, and time
            // passes 3 roughly 12 frames later.
            if (time > 3)
            {
                gameObject.SetActive(false);
                break;
            }
            yield return null;
        }
    }
}
