/*
 * Polls once a second for a Chartboost interstitial at the default location, showing it once one
 * is cached and requesting a cache otherwise. Two separate paths do this: an InvokeRepeating loop
 * on this component, which stops and destroys its GameObject after showing, and a shared static
 * System.Timers.Timer, which disables and unhooks itself after showing.
 */
using UnityEngine;

namespace SelteMex
{
    public class TimerHandler : MonoBehaviour
    {
        public static System.Timers.Timer adTimer;

        public void StartInvokeRepeating()
        {
            // The first check runs after 0.1 s, then every second; the string must match
            // callChartAds exactly.
            InvokeRepeating("callChartAds", 0.1f, 1f);
        }

        public void callChartAds()
        {
            print("Chartboost Invoke Repeating");
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                // Cancelling before Destroy ends the loop, so the ad is shown only once.
                CancelInvoke("callChartAds");
                MelrovikAds.canCallAdFail = true;
                Destroy(gameObject);
            }
            else
            {
                // Requests an ad so a later tick can find one.
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }

        public static void SetTimer()
        {
            // Create a timer with a one second interval.
            if (adTimer == null)
            {
                // Created only once and reused by later SetTimer calls, ticking every 1000 ms.
                adTimer = new System.Timers.Timer(1000);
            }
            // Hook up the Elapsed event for the timer. 
            adTimer.Elapsed += OnTimedEvent;
            adTimer.AutoReset = true;
            adTimer.Enabled = true;
        }

        private static void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            print("Chartboost Time Event");
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                // Disabling and detaching the handler stops further ticks after one ad is shown.
                adTimer.Enabled = false;
                adTimer.Elapsed -= OnTimedEvent;
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }
    }
}
