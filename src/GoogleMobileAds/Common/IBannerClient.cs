/*
 * Platform side of a banner ad. The view is created with a unit ID, size and position, then a
 * request is loaded and the view shown or hidden, and destroy ends it. Load results and user
 * actions arrive through the five events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
	internal interface IBannerClient
	{
		event EventHandler<EventArgs> OnAdLoaded;

		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<EventArgs> OnAdOpening;

		event EventHandler<EventArgs> OnAdClosed;

		event EventHandler<EventArgs> OnAdLeavingApplication;

		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		void LoadAd(AdRequest request);

		void ShowBannerView();

		void HideBannerView();

		void DestroyBannerView();
	}
}
