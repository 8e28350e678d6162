/*
 * Shows ErrorHandling.Log in a list, newest entry on top, with a read-only details box under it.
 * Attach copies the log and subscribes to AddedItem inside one lock on the log. Callers that also
 * lock it, such as ErrorHandling.Error and ExceptionLogger, therefore get each entry listed once.
 * Detach, also called from Dispose, unsubscribes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Lists the errors in ErrorHandling.Log (time, level, message) with the details of the
	/// selected one below. While attached it follows new errors as they come.
	/// </summary>
	public class ExceptionLogControl : UserControl
	{
		readonly ListView list = new ListView();
		readonly TextBox details = new TextBox();
		bool attached;

		public ExceptionLogControl()
		{
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.FullRowSelect = true;
			list.HideSelection = false;
			list.MultiSelect = false;
			list.Columns.Add( "Time", 70 );
			list.Columns.Add( "Level", 70 );
			list.Columns.Add( "Message", 400 );
			// Carriage returns are dropped and the text split on newlines because Lines takes one
			// string per line; with no selection the box is emptied.
			list.SelectedIndexChanged += ( s, e ) => details.Lines = list.SelectedItems.Count > 0 ? ( (ErrorEntry)list.SelectedItems[0].Tag ).Details.Replace( "\r", "" ).Split( '\n' ) : new string[0];

			details.Dock = DockStyle.Bottom;
			details.Multiline = true;
			details.ReadOnly = true;
			details.ScrollBars = ScrollBars.Both;
			details.WordWrap = false;

			Controls.Add( list );
			Controls.Add( details );
		}

		/// <summary>The listed errors, newest first.</summary>
		public ListView.ListViewItemCollection Items
		{
			get { return list.Items; }
		}

		/// <summary>Shows the log and follows it; calling it again does no harm.</summary>
		public void Attach()
		{
			// Detaching first keeps a repeated Attach from subscribing the handler twice.
			Detach();
			list.Items.Clear();
			lock ( ErrorHandling.Log )
			{
				foreach ( ErrorEntry entry in ErrorHandling.Log )
					AddEntry( entry );
				ErrorHandling.Log.AddedItem += Log_AddedItem;
			}
			attached = true;
		}

		public void Detach()
		{
			if ( attached )
				ErrorHandling.Log.AddedItem -= Log_AddedItem;
			attached = false;
		}

		void Log_AddedItem( object sender, ListEvent<ErrorEntry>.ListEventArgs e )
		{
			if ( IsDisposed )
				return;
			// Entries reported off the UI thread are queued with BeginInvoke; before the handle
			// exists they are added directly.
			if ( InvokeRequired && IsHandleCreated )
				BeginInvoke( new Action<ErrorEntry>( AddEntry ), e.Item );
			else
				AddEntry( e.Item );
		}

		void AddEntry( ErrorEntry entry )
		{
			ListViewItem item = new ListViewItem( new[] { entry.Time.ToString( "HH:mm:ss" ), entry.Level.ToString(), entry.Message } );
			item.Tag = entry;
			if ( entry.Level >= ErrorLevel.Error )
				item.ForeColor = Color.Red;
			// Inserting at index 0 keeps the newest entry on top.
			list.Items.Insert( 0, item );
		}

		protected override void OnResize( EventArgs e )
		{
			details.Height = Height / 3;
			base.OnResize( e );
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				Detach();
			base.Dispose( disposing );
		}
	}
}
