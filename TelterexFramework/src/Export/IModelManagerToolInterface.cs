using System.Collections.Generic;

namespace Telterex.Framework.Export
{
	/// <summary>
	/// What a model export asks of the tool it runs in: the meshes, the groups they are exported in
	/// and the file names of a group.
	/// </summary>
	public abstract class IModelManagerToolInterface
	{
		/// <summary>The name a new group gets.</summary>
		public abstract string DefaultGroupName { get; }
		public abstract List<ModelGroupEntry> ModelGroupList { get; set; }
		public abstract List<string> MeshList { get; }

		/// <summary>Marks a group's meshes in the tool: StartSelect, SelectGroup for each group, EndSelect.</summary>
		public abstract void StartSelect();
		public abstract void SelectGroup( ModelGroupEntry kEntry );
		public abstract void EndSelect();

		public abstract void AddDefaultGroup();
		public abstract void AddOneGroupPerMesh();

		public abstract string GetModelName( ModelGroupEntry kEntry );
		public abstract string GetDataName( ModelGroupEntry kEntry );
	}
}
