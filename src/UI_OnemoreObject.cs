/*
 * References for the one-more popup that UI_Game animates into view.
 */
using UnityEngine;

public class UI_OnemoreObject : MonoBehaviour
{
    public GameObject title;
    public GameObject no;
    public GameObject yes;
    public GameObject video;
    public GameObject popup;
    public SpriteRenderer background;
}
