/*
 * Client contract with one method that initializes mobile ads for an app id.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
