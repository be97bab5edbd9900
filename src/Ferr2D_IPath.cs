/*
 * A path that rebuilds itself, fully or in part, through Build.
 */
using UnityEngine;

public interface Ferr2D_IPath
{
	void Build(bool aFullRebuild);
}
