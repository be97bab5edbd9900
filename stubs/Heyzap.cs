/*
 * Stand-in for the Heyzap ad SDK: no ad network is reached; it remembers whether the banner is shown
 * and how many full-screen ads were shown.
 */
namespace Heyzap
{
	public class HZBannerShowOptions
	{
	}

	public static class HZBannerAd
	{
		public static bool shown;

		public static void ShowWithOptions (HZBannerShowOptions options)
		{
			shown = true;
		}

		public static void Hide ()
		{
			shown = false;
		}
	}

	public static class HZInterstitialAd
	{
		public static int shows;

		public static void Show ()
		{
			shows++;
		}
	}
}
