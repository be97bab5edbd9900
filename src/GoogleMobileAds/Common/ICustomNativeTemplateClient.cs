/*
 * Reads a loaded custom template ad: its template ID and asset names, plus text or image bytes for
 * each asset key, and reports clicks and impressions.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GoogleMobileAds.Common
{
	[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
	internal interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		byte[] GetImageByteArray(string key);

		List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		void RecordImpression();
	}
}
