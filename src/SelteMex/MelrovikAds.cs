using UnityEngine;

namespace SelteMex
{
    public class MelrovikAds
    {
        /// <summary>
        /// Package names separated by '*', filled from the ad server; null until it answers.
        /// </summary>
        public static string CrossPromoPackages;

        public static bool canCallAdFail;

        public static void loadChartboostInter(string location)
        {
            UtilsGssSdk.Log("loadChartboostInter " + location);
            new GameObject("TimerHandler").AddComponent<TimerHandler>().StartInvokeRepeating();
        }
    }
}
