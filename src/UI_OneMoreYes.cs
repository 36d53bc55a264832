/*
 * Shows a rewarded video at most once per enable, and only when IronSource reports one available.
 * If none is available, touch stays false so the player can press again.
 */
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
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                touch = true;
                C_AD.instance.ShowRewardedVideo();
            }
        }
    }
}
