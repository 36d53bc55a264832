/*
 * References for the lobby panel that UI_Game slides in and out; textBubbles needs at least three
 * entries.
 */
using UnityEngine;

public class UI_LobbyObject : MonoBehaviour
{
    public GameObject topIcon;
    public GameObject bottomIcon;
    public GameObject title;
    public GameObject text;
    public GameObject triangle;
    public GameObject bestScoreCanvas;
    public GameObject noAds;

    public GameObject[] textBubbles;
}
