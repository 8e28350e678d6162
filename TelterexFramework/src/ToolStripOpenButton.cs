using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A split button: the button opens a file, its drop-down offers New, Open and Open from the asset paths.
	/// </summary>
	public class ToolStripOpenButton : ToolStripSplitButton
	{
		public event EventHandler CommandNewPressed;
		public event EventHandler CommandOpenPressed;
		public event EventHandler CommandOpenByFile;

		public ToolStripOpenButton()
		{
			DropDownItems.Add( "New", null, delegate { Raise( CommandNewPressed ); } );
			DropDownItems.Add( "Open...", null, delegate { Raise( CommandOpenPressed ); } );
			DropDownItems.Add( "Open from Asset Paths...", null, delegate { Raise( CommandOpenByFile ); } );
			ButtonClick += delegate { Raise( CommandOpenPressed ); };
		}

		void Raise( EventHandler handler )
		{
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}
	}
}
