/*
 * Exposes a generated mesh and its filter, which Build rebuilds fully or in part.
 */
using UnityEngine;

namespace Ferr
{
	public interface IProceduralMesh
	{
		Mesh MeshData { get; }

		MeshFilter MeshFilter { get; }

		void Build(bool aFullBuild);
	}
}
