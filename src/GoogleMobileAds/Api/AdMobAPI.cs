namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    // The list of Native ad types.
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, CustomTemplate is also this enum's default, 0.
        /// </summary>
        CustomTemplate,
    }

    // Provides additional info about gender.
    public enum Gender
    {
        // An unknown gender.
        Unknown,

        // Gender male.
        Male,

        // Gender female
        Female
    }
}
