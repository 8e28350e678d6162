using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A progress window for long work: a caption, a progress bar and a Cancel button. The user
	/// cannot close it until AllowUserClose is set; Cancel only raises CancelButtonPressed.
	/// </summary>
	public class PendingForm : Form
	{
		readonly CaptionControl caption = new CaptionControl();
		readonly Button cancel = new Button();

		public event EventHandler CancelButtonPressed;

		public PendingForm()
		{
			Text = "Please wait";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 360, 96 );
			ControlBox = false;
			caption.SetBounds( 0, 0, 360, 27 );
			ProgressBar = new ProgressBar();
			ProgressBar.SetBounds( 8, 34, 344, 20 );
			cancel.Text = "Cancel";
			cancel.SetBounds( 277, 64, 75, 23 );
			cancel.Click += ( s, e ) => CancelButtonPressed?.Invoke( this, EventArgs.Empty );
			Controls.AddRange( new Control[] { caption, ProgressBar, cancel } );
		}

		public string CaptionText
		{
			get { return caption.Caption; }
			set { caption.Caption = value; }
		}

		public ProgressBar ProgressBar { get; private set; }

		public bool AllowUserClose { get; set; }

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			e.Cancel = !AllowUserClose;
			base.OnFormClosing( e );
		}
	}
}
