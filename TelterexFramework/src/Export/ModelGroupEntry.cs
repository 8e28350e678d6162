using System.Collections.Generic;
using System.ComponentModel;

namespace Telterex.Framework.Export
{
	/// <summary>
	/// A group of meshes exported as one model file with its data file; both names come from the
	/// owner.
	/// </summary>
	public class ModelGroupEntry
	{
		readonly IModelManagerToolInterface owner;

		public ModelGroupEntry( IModelManagerToolInterface owner )
		{
			this.owner = owner;
			Meshes = new List<string>();
		}

		public string ModelGroupName { get; set; }
		public bool UsesAnimations { get; set; }
		public string ExportSettings { get; set; }

		[Browsable( false )]
		public List<string> Meshes { get; private set; }

		public string ModelFilename
		{
			get { return owner.GetModelName( this ); }
		}

		public string DataFilename
		{
			get { return owner.GetDataName( this ); }
		}

		public override string ToString()
		{
			return ModelGroupName;
		}
	}
}
