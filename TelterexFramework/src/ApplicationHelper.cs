using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Telterex.Framework
{
	public static class ApplicationHelper
	{
		/// <summary>The running program's version.</summary>
		public static string ProductVersion
		{
			get { return Application.ProductVersion; }
		}

		/// <summary>
		/// The program's per-user data folder, shared by all its versions:
		/// LocalApplicationData\Telterex\&lt;product name&gt;. Created on first use.
		/// </summary>
		public static string LocalUserCommonAppDataPath
		{
			get
			{
				string path = Path.Combine( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "Telterex" ), Application.ProductName );
				Directory.CreateDirectory( path );
				return path;
			}
		}

		/// <summary>
		/// The version of the named program: the loaded assembly of that name, else the
		/// &lt;name&gt;.exe beside the running program, else the running program's version.
		/// </summary>
		public static string GetApplicationVersion( string applicationName )
		{
			foreach ( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
				if ( string.Equals( assembly.GetName().Name, applicationName, StringComparison.OrdinalIgnoreCase ) && !string.IsNullOrEmpty( assembly.Location ) )
					return FileVersionInfo.GetVersionInfo( assembly.Location ).ProductVersion;
			string exe = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, applicationName + ".exe" );
			if ( File.Exists( exe ) )
				return FileVersionInfo.GetVersionInfo( exe ).ProductVersion;
			return ProductVersion;
		}
	}
}
