/*
 * User targeting value for network connection: wifi or 3G.
 */
namespace FyberPlugin
{
	public enum UserConnection
	{
		wifi,
		three_g
	}
}
