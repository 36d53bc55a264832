/*
 * Copies a string into the TextMesh on the same GameObject.
 */
using UnityEngine;

public class TextMeshScript : MonoBehaviour
{
    public void SetText(string s)
    {
        GetComponent<TextMesh>().text = s;
    }
}
