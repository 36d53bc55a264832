/*
 * Calls each manager's init in order, lowers the resolution on wide screens, then opens the game
 * after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Controller : MonoBehaviour {

    public FrameSetting frameSetting;

    void Start () {
        C_Data.instance.Init();
        C_InApp.instance.InitInApp();
        C_AD.instance.InitAD();
        C_GPGS.instance.InitGameService();
        frameSetting.InitFrameSetting();
        StartCoroutine(SetResolution());
	}

    IEnumerator SetResolution()
    {
        float x = Screen.width;
        float y = Screen.height;

        // 1920 wide becomes 1600 and 1440 becomes 960; narrower screens are left unchanged.
        if (x >= 1920)
            Screen.SetResolution((int)(x / 1.2f), (int)(y / 1.2f), true);
        else if(x>= 1440)
            Screen.SetResolution((int)(x / 1.5f), (int)(y / 1.5f), true);

        yield return new WaitForSeconds(0.5f);
        C_Scene.instance.GoToGame();
    }
}
