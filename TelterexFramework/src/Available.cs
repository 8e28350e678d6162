using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace Telterex.Framework
{
	/// <summary>
	/// What is available to the tools of a game: its asset folders. Startup reads them from the
	/// settings (registry value AssetPaths under HKCU\Software\Telterex\&lt;game&gt;), else from the
	/// program's config (appSettings key "&lt;game&gt;.AssetPaths"); paths are separated by ';'.
	/// It registers an IVirtualSpace over them in Context (an empty one when none are set).
	/// </summary>
	public static class Available
	{
		static Available()
		{
			AssetPaths = new List<string>();
		}

		public static string GameName { get; private set; }

		/// <summary>The Enterprise build runs the viewer from its own folder; this build is not one.</summary>
		public static bool Enterprise { get; set; }

		/// <summary>A Perforce client (p4) is installed and reaches its server (p4 info), checked once.</summary>
		public static bool SourceControl
		{
			get
			{
				string output;
				if ( sourceControl == null )
					sourceControl = Framework.SourceControl.RunP4( "info", out output );
				return sourceControl.Value;
			}
		}

		static bool? sourceControl;

		/// <summary>The existing asset folders found by Startup.</summary>
		public static List<string> AssetPaths { get; private set; }

		public static void Startup( string gameName )
		{
			GameName = gameName;
			AssetPaths.Clear();

			string paths = null;
			using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( @"Software\Telterex\" + gameName ) )
				if ( key != null )
					paths = key.GetValue( "AssetPaths" ) as string;
			if ( string.IsNullOrEmpty( paths ) )
				paths = ConfigurationManager.AppSettings[gameName + ".AssetPaths"];
			// Unset, the virtual space is empty and the log says why.
			if ( string.IsNullOrEmpty( paths ) )
				ErrorHandling.Error( new InvalidOperationException( "No asset paths are set for " + gameName + ": no assets are listed." ), ErrorLevel.Info );

			foreach ( string path in ( paths ?? "" ).Split( new[] { ';' }, StringSplitOptions.RemoveEmptyEntries ) )
			{
				string full = Path.GetFullPath( Environment.ExpandEnvironmentVariables( path.Trim() ) );
				if ( !Directory.Exists( full ) )
					throw new DirectoryNotFoundException( "Asset path not found: " + full );
				AssetPaths.Add( full );
			}
			Context.Add( new VirtualSpace( AssetPaths.ToArray() ) );
		}
	}
}
