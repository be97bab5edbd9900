/// <summary>
/// Which way a terrain edge faces; None sits at 100, apart from the four sides.
/// </summary>
public enum Ferr2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	None = 100
}
