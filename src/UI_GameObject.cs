/*
 * References for the in-game panel that UI_Game animates and toggles.
 */
using UnityEngine;

public class UI_GameObject : MonoBehaviour
{
    public GameObject topIcon;
    public GameObject badge;
}
