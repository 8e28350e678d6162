/*
 * Indexes every file under a set of base folders, which are made absolute at construction, and
 * resolves names against that index. Refresh rescans from scratch, putting .fpk archives in
 * Directories and all other files in Items. It runs once in the constructor and must be called
 * again to see later changes on disk. FindItem compares a name, ignoring case, with each file's
 * name, its full path and its path relative to each base folder. FindFullPath falls back to the
 * disk when the index has no match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telterex.Framework
{
	/// <summary>
	/// A virtual space over folders on disk: every file below the base paths, found by file name or
	/// by path relative to a base path (case-insensitive; the first base path wins).
	/// </summary>
	public class VirtualSpace : IVirtualSpace
	{
		readonly List<string> basePaths;
		List<IVirtualItem> items, directories;

		public VirtualSpace( params string[] basePaths )
		{
			this.basePaths = basePaths.Select( p => Path.GetFullPath( p ) ).ToList();
			Refresh();
		}

		public IEnumerable<string> BasePaths { get { return basePaths; } }
		public IEnumerable<IVirtualItem> Items { get { return items; } }
		public IEnumerable<IVirtualItem> Directories { get { return directories; } }

		public void Refresh()
		{
			items = new List<IVirtualItem>();
			directories = new List<IVirtualItem>();
			// Base folders that do not exist are skipped instead of throwing.
			foreach ( string basePath in basePaths.Where( Directory.Exists ) )
			{
				foreach ( string file in Directory.GetFiles( basePath, "*", SearchOption.AllDirectories ) )
				{
					if ( string.Compare( Path.GetExtension( file ), ".fpk", true ) == 0 )
						directories.Add( new VirtualPakFile( file ) );
					else
						items.Add( new VirtualFile( file ) );
				}
			}
		}

		public IVirtualFile FindItem( string name )
		{
			if ( string.IsNullOrEmpty( name ) )
				return null;
			// Backslashes become slashes and a leading slash is dropped, so a name given as
			// \data\a.xml is compared as data/a.xml.
			string wanted = name.Replace( '\\', '/' ).TrimStart( '/' );
			foreach ( IVirtualFile file in items )
			{
				if ( string.Compare( file.Name, wanted, true ) == 0 || string.Compare( file.FullPath.Replace( '\\', '/' ), wanted, true ) == 0 )
					return file;
				foreach ( string basePath in basePaths )
				{
					// Drops the base path and the separator after it; for example, base C:\a with
					// file C:\a\b\c.xml gives b/c.xml.
					string relative = file.FullPath.Length > basePath.Length ? file.FullPath.Substring( basePath.Length + 1 ).Replace( '\\', '/' ) : "";
					if ( string.Compare( relative, wanted, true ) == 0 )
						return file;
				}
			}
			return null;
		}

		public bool FileExists( string name )
		{
			return FindItem( name ) != null;
		}

		public string FindFullPath( string name )
		{
			IVirtualFile file = FindItem( name );
			if ( file != null )
				return file.FullPath;
			// Names missing from the index still resolve when they exist on disk, either as an
			// absolute path or relative to the working directory.
			return !string.IsNullOrEmpty( name ) && File.Exists( name ) ? Path.GetFullPath( name ) : null;
		}
	}
}
