using System;

namespace Telterex.Framework
{
	/// <summary>Names the file extension (e.g. ".ftsxml") an asset editor opens.</summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class AssetTypeAttribute : Attribute
	{
		public AssetTypeAttribute( string extension )
		{
			Extension = extension;
		}

		public string Extension { get; private set; }
	}
}
