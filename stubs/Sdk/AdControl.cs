// Stand-in for the ads and analytics SDK: nothing is shown; a rewarded ad counts as watched at once;
// analytics events are logged and counted in the game's local tally (UmengUtill).
using System;
using UnityEngine;

public class AdControl : ControlsBase<AdControl>
{
    public bool canAwake;
    public bool ISAD = true;

    public void ShowCallBackParam(string placement) { Debug.Log("[Ad] preload " + placement); }
    public void ShowSplash() { Debug.Log("[Ad] splash"); }
    public void ShowIntAd(string placement, Action a = null, Action b = null) { Debug.Log("[Ad] interstitial " + placement); }

    public void ShowRwAd(string placement, Action callback = null, Action failed = null, Action closed = null)
    {
        Debug.Log("[Ad] rewarded " + placement);
        if (callback != null)
            callback();
    }

    public void ShowMessageAdWithDP(string placement, object dp = null, int x = -1, int y = -1) { Debug.Log("[Ad] message " + placement); }
    public void HideMessageAd() { Debug.Log("[Ad] hide message"); }
    public void ShowBanner(string placement) { Debug.Log("[Ad] banner " + placement); }
    public void CloseBanner(string placement) { Debug.Log("[Ad] close banner " + placement); }
    public void ShowYin() { Debug.Log("[Ad] privacy policy"); }
    public void ShowUser() { Debug.Log("[Ad] user agreement"); }

    public void NumberPoint(string evt, string value = null) { Debug.Log("[Analytics] NumberPoint " + evt + " " + value); Count(evt, value); }
    public void TimesPoint(string evt, string value = null) { Debug.Log("[Analytics] TimesPoint " + evt + " " + value); Count(evt, value); }

    // The key alone when no value is given, else the value as its label.
    static void Count(string evt, string value)
    {
        if (string.IsNullOrEmpty(value))
            UmengUtill.SaveUmeng(evt);
        else
            UmengUtill.SaveUmeng(evt, value);
    }
    public void Call_Events(int evt) { Debug.Log("[Analytics] Call_Events " + evt); }

    // No ad network here: the eCPM stays as it is.
    public void GetEcmp(ref float v) { }
}
