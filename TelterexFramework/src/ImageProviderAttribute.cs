using System;
using System.Drawing;
using System.IO;

namespace Telterex.Framework
{
	/// <summary>
	/// An image embedded beside a tag type: [ImageProvider(typeof(X.Resources.ResourceTag), "a.png")]
	/// reads the resource "X.Resources.a.png" of the tag's assembly.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	public class ImageProviderAttribute : Attribute
	{
		public ImageProviderAttribute( Type resourceTag, string name )
		{
			ResourceTag = resourceTag;
			Name = name;
		}

		public Type ResourceTag { get; private set; }
		public string Name { get; private set; }

		/// <summary>The image, or null when the resource is missing.</summary>
		public Image Image
		{
			get
			{
				using ( Stream stream = ResourceTag.Assembly.GetManifestResourceStream( ResourceTag.Namespace + "." + Name ) )
					return stream != null ? new Bitmap( Image.FromStream( stream ) ) : null;
			}
		}
	}
}
