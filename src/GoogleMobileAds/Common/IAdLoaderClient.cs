/*
 * Contract for an ad loader client. LoadAd starts a load for a request, and the result arrives
 * through one of two events: a failure, or a loaded custom native template ad.
 */
using System;
using System.ComponentModel;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
