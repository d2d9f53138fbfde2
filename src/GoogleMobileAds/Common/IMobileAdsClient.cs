using System.ComponentModel;

using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Gatekeeper interface to interact with the logic/language specific part.
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IMobileAdsClient
    {
        /// <summary>
        /// EditorBrowsable Never hides this interface from IDE code completion. It stays fully
        /// usable.
        /// </summary>
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
