// Stand-in for the Mobile Ads service, which can't be had here and is not rebuilt: a banner or an
// interstitial prints the ad it shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class AdSize
    {
        private readonly int mWidth;
        private readonly int mHeight;

        public AdSize(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }

        public override string ToString()
        {
            return mWidth + "x" + mHeight;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly string mAdUnitId;
        private readonly AdSize mAdSize;
        private readonly AdPosition mPosition;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            mAdUnitId = adUnitId;
            mAdSize = adSize;
            mPosition = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner ad " + mAdUnitId + " " + mAdSize + " at the " + mPosition);
        }
    }

    /// <summary>
    /// Each load serves one showing.
    /// </summary>
    public class InterstitialAd
    {
        private readonly string mAdUnitId;
        private bool mLoaded;

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading completes at once here, so IsLoaded is true right after LoadAd. The real
            // Mobile Ads SDK loads over the network and reports loaded only later, or never if
            // loading fails.
            mLoaded = true;
        }

        public bool IsLoaded()
        {
            return mLoaded;
        }

        public void Show()
        {
            if (mLoaded)
            {
                Console.WriteLine("Interstitial ad " + mAdUnitId);
                mLoaded = false;
            }
        }
    }
}
