/*
 * Contract for a loaded custom native template ad. It reads the template id, asset names, text and
 * image bytes by key, and reports clicks and impressions.
 */
using System.Collections.Generic;
using System.ComponentModel;

using UnityEngine;

namespace GoogleMobileAds.Common
{ 
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
