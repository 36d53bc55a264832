/*
 * Draws a two-point line on the UI sorting layer between the endpoints passed to SetPositions, and
 * stores a distance threshold set through SetDistance.
 */
using UnityEngine;

public class ObstacleLine : MonoBehaviour
{
    public LineRenderer lineRenderer;
    Vector2 v1;
    Vector2 v2;
    /// <summary>
    /// Stays at 1000 until SetDistance replaces it.
    /// </summary>
    float distance = 1000;
    // Use this for initialization
    void Start()
    {
        lineRenderer.sortingLayerName = "UI";
        lineRenderer.sortingOrder = 10;
    }

    public void SetPositions(Vector2 v1, Vector2 v2)
    {
        this.v1 = v1;
        this.v2 = v2;
        lineRenderer.SetPosition(0, this.v1);
        lineRenderer.SetPosition(1, this.v2);
    }
    public void SetDistance(float t)
    {
        distance = t;
    }
    private void FixedUpdate()
    {
        if (Vector2.Distance(v1, v2) < distance)
        {
        }
    }
}
