using System;
using System.Drawing;
using System.IO;

namespace Telterex.Framework
{
	/// <summary>
	/// A file's Perforce state, read with the p4 client. Without a p4 client (or for a file
	/// outside any workspace) the file is not under source control and is written directly.
	/// </summary>
	public class SourceControlFile
	{
		public SourceControlFile( string file )
		{
			File = new FileInfo( file );
			Refresh();
		}

		public FileInfo File { get; private set; }

		/// <summary>The file is in the depot.</summary>
		public bool Controlled { get; private set; }

		/// <summary>The file is opened (checked out) by this workspace.</summary>
		public bool Owner { get; private set; }

		public string StatusText
		{
			get { return !Controlled ? "Not under source control" : Owner ? "Checked out" : "Not checked out"; }
		}

		/// <summary>No status art ships with the framework.</summary>
		public Image StatusImage
		{
			get { return null; }
		}

		/// <summary>Reads the state again from p4 fstat.</summary>
		public void Refresh()
		{
			File.Refresh();
			string output;
			Controlled = RunP4( "fstat", out output ) && output.Contains( "... depotFile " );
			Owner = Controlled && output.Contains( "... action " );
		}

		/// <summary>Opens the file for edit; nothing to do when it is not controlled or already open.</summary>
		public void Checkout()
		{
			if ( !Controlled || Owner )
				return;
			string output;
			if ( !RunP4( "edit", out output ) )
				throw new IOException( "p4 edit failed for " + File.FullName + ": " + output );
			Refresh();
		}

		bool RunP4( string command, out string output )
		{
			return SourceControl.RunP4( command + " \"" + File.FullName + "\"", out output );
		}
	}
}
