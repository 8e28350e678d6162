/*
 * Describes a named model with a skeleton, an initial placement and mesh bindings, and adds
 * reference storage.
 */
using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	public interface IGrannyModel : IGrannyReferenceStorage
	{
		string Name { get; }
		IGrannySkeleton Skeleton { get; }

		IGrannyTransform InitialPlacement { get; }
		List<IGrannyMesh> MeshBindings { get; }
		void RemoveMeshBinding(IGrannyMesh kMesh);
	}
}
