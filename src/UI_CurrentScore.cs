/*
 * Writes C_Data's current score into its TextMesh on every enable.
 */
using UnityEngine;

public class UI_CurrentScore : MonoBehaviour {

    private void OnEnable()
    {
        GetComponent<TextMesh>().text = C_Data.instance.Score.ToString();
    }
}
