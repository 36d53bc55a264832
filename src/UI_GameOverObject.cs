/*
 * References for the game over panel; UI_Game positions, scales and toggles these objects.
 */
using UnityEngine;

public class UI_GameOverObject : MonoBehaviour
{
    public GameObject newScoreObject;
    public GameObject bestScoreObject;
    public GameObject scoreObject;
    public GameObject bottomIcon;
    public GameObject gameOverText;
    public GameObject badge;
    public TextMesh score;
}
