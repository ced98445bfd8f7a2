// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: no ad is fetched.
// LoadAd reports OnAdLoaded on a later frame; Show and Hide print what the user would see.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom = 1
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public class Builder
        {
            readonly List<string> _devices = new List<string>();

            public Builder AddTestDevice(string deviceId) { _devices.Add(deviceId); return this; }
            /// <summary>
            /// Build ignores the test devices collected above.
            /// </summary>
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public abstract class AdBase
    {
        protected readonly string _unitId;
        protected bool _loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected AdBase(string unitId) { _unitId = unitId; }

        /// <summary>
        /// Every load succeeds on the next frame and OnAdFailedToLoad is never raised, whereas the
        /// SDK raises it when no ad can be fetched.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Engine.Schedule(() =>
            {
                _loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }

        public void Show() { Engine.Print("[ad] banner shown"); }
        public void Hide() { Engine.Print("[ad] banner hidden"); }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public bool IsLoaded() { return _loaded; }

        public void Show()
        {
            _loaded = false;
            Engine.Print("[ad] interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
    }
}
