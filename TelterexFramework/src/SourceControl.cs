using System;
using System.Diagnostics;

namespace Telterex.Framework
{
	/// <summary>Perforce through its command-line client p4, as SourceControlFile uses it.</summary>
	public class SourceControl
	{
		/// <summary>Where the workspace keeps a depot file (p4 where), or null when p4 maps it nowhere.</summary>
		public string GetLocalPathFromDepot( string depotPath )
		{
			string output;
			if ( !RunP4( "-ztag where \"" + depotPath + "\"", out output ) )
				return null;
			foreach ( string line in output.Split( '\n' ) )
				if ( line.StartsWith( "... path " ) )
					return line.Substring( 9 ).TrimEnd( '\r' );
			return null;
		}

		/// <summary>Runs p4 with the arguments; false when it fails or no p4 client is installed.</summary>
		internal static bool RunP4( string arguments, out string output )
		{
			output = string.Empty;
			try
			{
				ProcessStartInfo info = new ProcessStartInfo( "p4", arguments );
				info.UseShellExecute = false;
				info.CreateNoWindow = true;
				info.RedirectStandardOutput = true;
				info.RedirectStandardError = true;
				using ( Process p4 = Process.Start( info ) )
				{
					var error = p4.StandardError.ReadToEndAsync();
					output = p4.StandardOutput.ReadToEnd() + error.Result;
					p4.WaitForExit();
					return p4.ExitCode == 0;
				}
			}
			catch ( Exception )
			{
				// No p4 client installed.
				return false;
			}
		}
	}
}
