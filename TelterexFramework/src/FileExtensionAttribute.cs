using System;

namespace Telterex.Framework
{
	/// <summary>The file extension of an asset type; Primary is false where another type owns the extension too.</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class FileExtensionAttribute : Attribute
	{
		public FileExtensionAttribute( string extension, bool primary = true )
		{
			Extension = extension;
			Primary = primary;
		}

		public string Extension { get; private set; }
		public bool Primary { get; private set; }
	}
}
