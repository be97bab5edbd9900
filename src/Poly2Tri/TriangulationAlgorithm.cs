/*
 * Available triangulation algorithms; only the DT sweep is defined.
 */
namespace Poly2Tri
{
	public enum TriangulationAlgorithm
	{
		DTSweep
	}
}
