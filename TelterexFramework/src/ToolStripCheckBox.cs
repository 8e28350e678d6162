using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>A check box hosted on a tool strip; Text is the box's caption.</summary>
	public class ToolStripCheckBox : ToolStripControlHost
	{
		public ToolStripCheckBox()
			: base( new CheckBox() )
		{
			CheckBox.BackColor = System.Drawing.Color.Transparent;
			CheckBox.CheckStateChanged += delegate( object sender, EventArgs e ) { if ( CheckStateChanged != null ) CheckStateChanged( this, e ); };
		}

		public CheckBox CheckBox
		{
			get { return (CheckBox)Control; }
		}

		public bool Checked
		{
			get { return CheckBox.Checked; }
			set { CheckBox.Checked = value; }
		}

		public event EventHandler CheckStateChanged;
	}
}
