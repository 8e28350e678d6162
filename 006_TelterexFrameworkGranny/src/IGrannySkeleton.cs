/*
 * Describes a named skeleton with its list of bones and LOD type.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	public interface IGrannySkeleton
	{
		string Name { get; }
		List<IGrannyBone> Bones { get; }
		int LODType { get; }
	}
}
