/*
 * Turns its GameObject off a set number of seconds after each enable, 0.1 by default, and draws
 * its LineRenderer on the UNIT layer.
 */
using UnityEngine;

public class DeActiveSelf : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public float time = 0.1f;
    private void Awake()
    {
        lineRenderer.sortingLayerName = "UNIT";
        lineRenderer.sortingOrder = 5;
    }
    private void OnEnable()
    {
        Invoke("Disables", time);
    }

    void Disables()
    {
        gameObject.SetActive(false);
    }
}
