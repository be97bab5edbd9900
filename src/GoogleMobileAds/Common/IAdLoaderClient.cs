/*
 * Platform side of a native ad loader: LoadAd sends a request, and the result comes back through
 * either the custom template loaded event or the failure event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
	internal interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		void LoadAd(AdRequest request);
	}
}
