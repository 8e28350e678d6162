using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Telterex.Framework
{
	/// <summary>
	/// The content packages (*.Civ5Pkg XML files) of the registered virtual space. A package names
	/// its files by kind: &lt;Package&gt;&lt;AudioDefines&gt;path&lt;/AudioDefines&gt;...&lt;/Package&gt;.
	/// </summary>
	public static class ContentPackageManager
	{
		static readonly List<XmlDoc> packages = new List<XmlDoc>();

		public static int PackageCount { get { return packages.Count; } }

		public static void FindPackages()
		{
			packages.Clear();
			IVirtualSpace space = Context.GetService<IVirtualSpace>();
			if ( space == null )
				return;
			foreach ( IVirtualFile file in space.Items.OfType<IVirtualFile>().Where( f => string.Compare( Path.GetExtension( f.Name ), ".Civ5Pkg", true ) == 0 ) )
				packages.Add( new XmlDoc( file.Stream ) );
		}

		/// <summary>Adds the files of that kind from every package; unique skips ones already in files.</summary>
		public static void GetAllPackageFiles( string kind, ref ICollection<string> files, bool unique )
		{
			foreach ( XmlDoc package in packages )
			{
				foreach ( XmlNode node in package.Source.GetElementsByTagName( kind ) )
				{
					string file = node.InnerText.Trim();
					if ( file.Length > 0 && !( unique && files.Contains( file ) ) )
						files.Add( file );
				}
			}
		}
	}
}
