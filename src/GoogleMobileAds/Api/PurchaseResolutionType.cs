/*
 * Outcome reported for a custom purchase: failure, success, cancelled or invalid product.
 */
namespace GoogleMobileAds.Api
{
	public enum PurchaseResolutionType
	{
		Failure,
		Success,
		Cancelled,
		InvalidProduct
	}
}
