// Stand-in for the mobile ads plug-in (an ad service): a load with a unit id succeeds and raises
// AdLoaded, an empty id fails through AdFailedToLoad with a message; Show prints and raises
// opened, closing and closed, and a shown interstitial is used up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public abstract class Ad
    {
        readonly string unitId, kind;
        protected bool loaded;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        protected Ad(string unitId, string kind)
        {
            this.unitId = unitId;
            this.kind = kind;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(unitId);
            if (loaded) Raise(AdLoaded);
            else if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        public void Show()
        {
            if (!loaded) return;
            Debug.Log("Ad: " + kind + " " + unitId + " shown");
            Raise(AdOpened);
            Raise(AdClosing);
            Raise(AdClosed);
        }

        void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId, "banner") { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId, "interstitial") { }

        public bool IsLoaded() { return loaded; }

        /// <summary>Releases the ad; it can't be shown after.</summary>
        public void Destroy() { loaded = false; }

        public new void Show()
        {
            base.Show();
            loaded = false;
        }
    }
}
