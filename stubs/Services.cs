// Stand-ins for Google Analytics (GoogleAnalyticsV4, on the "GAv4" object) and Unity Ads (UnityAds, on the
// "UnityAds" object), services that are not rebuilt: each logs what it is asked to do.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("GA screen " + title);
    }
}

public class UnityAds : MonoBehaviour
{
    void ShowUnityVideo()
    {
        Debug.Log("Unity Ads video shown");
    }
}
