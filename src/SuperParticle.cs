/*
 * Turns the object about Z so its local up axis points opposite v. For example, v = (1, 0) gives
 * 90°.
 */
using UnityEngine;

public class SuperParticle : MonoBehaviour {
    float angle;
    public void SetRotation(Vector3 v)
    {
        angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg + 90f;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
