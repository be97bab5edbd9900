/*
 * Native ad kinds a loader can request; custom template is the only one.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate
	}
}
