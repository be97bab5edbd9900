/*
 * Gender for an ad request; Unknown is the default zero value.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
