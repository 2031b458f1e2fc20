/*
 * Ad enums: a three-valued gender and a single custom-template native ad type.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown, Male, Female
    }

    public enum NativeAdType
    {
        CustomTemplate
    }
}
