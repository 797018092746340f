using UnityEngine;

public class AlternateAdCall
{
    /// <summary>
    /// Starts TimerHandler's one-second timer, which caches a Chartboost interstitial and then shows it.
    /// </summary>
    public static void CallInterstitialAd(string location)
    {
        Debug.Log("CallInterstitialAd " + location);
        SelteMex.TimerHandler.SetTimer();
    }
}
