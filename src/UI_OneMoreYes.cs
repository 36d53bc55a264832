using UnityEngine;

public class UI_OneMoreYes : Iui {
    bool touch;
    private void OnEnable()
    {
        touch = false;
    }

    public override void B_Button()
    {
        if (!touch)
        {
            touch = true;
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                C_AD.instance.ShowRewardedVideo();
            }
        }
    }
}
