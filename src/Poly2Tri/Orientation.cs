/*
 * Turn direction of three points: clockwise, counterclockwise or collinear.
 */
namespace Poly2Tri
{
	public enum Orientation
	{
		CW,
		CCW,
		Collinear
	}
}
