/*
 * A completed purchase's product ID; FinishPurchase closes out the transaction.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		string ProductId { get; }

		void FinishPurchase();
	}
}
