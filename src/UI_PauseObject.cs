/*
 * References for the pause popup that UI_Game scales in on unscaled time.
 */
using UnityEngine;

public class UI_PauseObject : MonoBehaviour
{
    public GameObject sound;
    public GameObject play;
    public GameObject home;
    public GameObject popup;
    public SpriteRenderer background;
    public TextMesh title;
}
