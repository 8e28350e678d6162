using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A panel that shows one control at a time, filling it. Setting Content swaps the shown control.
	/// </summary>
	public class SwapPanel : Panel
	{
		Control content;

		public event EventHandler ContentChanged;

		public Control Content
		{
			get { return content; }
			set
			{
				if ( value == content )
					return;
				SuspendLayout();
				if ( content != null )
					Controls.Remove( content );
				content = value;
				if ( content != null )
				{
					content.Dock = DockStyle.Fill;
					Controls.Add( content );
				}
				ResumeLayout();
				if ( ContentChanged != null )
					ContentChanged( this, EventArgs.Empty );
			}
		}
	}
}
