/// <summary>
/// How terrain vertex color is chosen: solid, gradient, distance gradient or kept as is.
/// </summary>
public enum Ferr2DT_ColorType
{
	SolidColor,
	Gradient,
	DistanceGradient,
	PreserveVertColor
}
