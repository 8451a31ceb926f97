// Stand-in for the Chartboost Unity SDK (namespace ChartboostSDK): interstitial ads. Not Chartboost's
// code; only what src/ calls. No ad network is reached: caching only marks the location, and showing
// logs that an interstitial was asked for.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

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
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost interstitial asked for at " + location);
            cached.Remove(location);
        }
    }
}
