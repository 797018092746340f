// Stand-in for the Chartboost ad SDK (an ad service, not rebuilt): caching holds one interstitial for a location,
// showing logs it and uses it up. TimerHandler calls it from a timer thread too, hence the lock.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            lock (cached)
            {
                cached.Add(location);
            }
        }

        public static bool hasInterstitial(CBLocation location)
        {
            lock (cached)
            {
                return cached.Contains(location);
            }
        }

        public static void showInterstitial(CBLocation location)
        {
            lock (cached)
            {
                if (cached.Remove(location))
                {
                    Debug.Log("Chartboost interstitial shown at " + location);
                }
            }
        }
    }
}
