/*
 * Describes a disposable named mesh with vertex and index counts and lists of bound materials and
 * bone names. Material bindings are added or removed with a success flag.
 */
using System;
using System.Collections.Generic;

namespace Telterex.Framework.Granny
{
	public interface IGrannyMesh : IDisposable
	{
		string Name { get; }
		int VertexCount { get; }
		int IndexCount { get; }

		List<IGrannyMaterial> MaterialBindings { get; }
		List<string> BoneBindings { get; }

		bool AddMaterialBinding(IGrannyMaterial kMaterial);
		bool RemoveMaterialBinding(IGrannyMaterial kMaterial);
	}
}
