/*
 * Builds a save split button: the button face and the Save item both raise CommandSavePressed,
 * Save As raises its own event, and a Save All item starts hidden.
 */
using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A split button: the button saves, its drop-down offers Save, Save As and (with SupportsSaveAll) Save All.
	/// </summary>
	public class ToolStripSaveButton : ToolStripSplitButton
	{
		readonly ToolStripMenuItem saveAll;

		public event EventHandler CommandSavePressed;
		public event EventHandler CommandSaveAsPressed;
		public event EventHandler CommandSaveAllPressed;

		public ToolStripSaveButton()
		{
			DropDownItems.Add( "Save", null, delegate { Raise( CommandSavePressed ); } );
			DropDownItems.Add( "Save As...", null, delegate { Raise( CommandSaveAsPressed ); } );
			saveAll = new ToolStripMenuItem( "Save All", null, delegate { Raise( CommandSaveAllPressed ); } );
			// Save All stays hidden until a caller sets SupportsSaveAll to true.
			saveAll.Visible = false;
			DropDownItems.Add( saveAll );
			ButtonClick += delegate { Raise( CommandSavePressed ); };
		}

		public bool SupportsSaveAll
		{
			// Uses Available rather than Visible, so the getter reports the setting even while the
			// drop-down is closed.
			get { return saveAll.Available; }
			set { saveAll.Available = value; }
		}

		void Raise( EventHandler handler )
		{
			// Handlers are optional; with none attached, a click does nothing.
			if ( handler != null )
				handler( this, EventArgs.Empty );
		}
	}
}
