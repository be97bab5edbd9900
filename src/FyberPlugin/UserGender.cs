/*
 * User targeting value for gender: male, female or other.
 */
namespace FyberPlugin
{
	public enum UserGender
	{
		male,
		female,
		other
	}
}
