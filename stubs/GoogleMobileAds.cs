// Stand-in for the AdMob plug-in (ad service): banners and interstitials that load at once and print what they would show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");

        readonly string name;

        AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; }
    }

    public class BannerView
    {
        public static readonly List<string> Log = new List<string>();

        readonly string adUnitId;
        readonly AdSize adSize;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once here and sends no request; the Google Mobile Ads SDK loads
            // the ad over the network, and that load can fail.
            loaded = true;
            Record("load banner " + adUnitId);
        }

        public void Show()
        {
            if (loaded)
            {
                Record("show " + adSize + " banner " + adUnitId + " at the " + position.ToString().ToLowerInvariant());
            }
            else
            {
                Record("show banner " + adUnitId + ": not loaded, nothing shown");
            }
        }

        public void Hide()
        {
            Record("hide banner " + adUnitId);
        }

        static void Record(string entry)
        {
            Log.Add(entry);
            Debug.Log("AdMob: " + entry);
        }
    }

    public class InterstitialAd
    {
        public static readonly List<string> Log = new List<string>();

        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Record("load interstitial " + adUnitId);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            // Here an interstitial stays loaded after it is shown, so Show can repeat; in the
            // Google Mobile Ads SDK each load allows only one showing.
            if (loaded)
            {
                Record("show interstitial " + adUnitId);
            }
            else
            {
                Record("show interstitial " + adUnitId + ": not loaded, nothing shown");
            }
        }

        static void Record(string entry)
        {
            Log.Add(entry);
            Debug.Log("AdMob: " + entry);
        }
    }
}
