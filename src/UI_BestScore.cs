/*
 * Writes C_Data's best score into its TextMeshPro text on every enable.
 */
using UnityEngine;
using TMPro;
public class UI_BestScore : MonoBehaviour {
    private void OnEnable()
    {
        GetComponent<TextMeshPro>().SetText(C_Data.instance.BestScore.ToString());
    }
}
