/*
 * Client contract for a custom native template ad: template id, asset names, text and image bytes
 * by key, clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;

    public interface ICustomNativeTemplateClient
    {
        String GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
