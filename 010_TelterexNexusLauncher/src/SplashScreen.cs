/*
 * A borderless splash form centred on the screen, with no taskbar entry, shown through a single
 * CaptionControl that fills it. Message reads and writes the caption text, and CaptionImage
 * replaces the image. Both pass straight through to the control, so setting either after
 * construction immediately changes what the splash displays.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
	public class SplashScreen : Form
	{
        // ---------------------------------------------------------------------
        // Splash screen for the launcher

		public SplashScreen()
		{
			InitializeComponent();
		}

        // ---------------------------------------------------------------------
        // Accessors
        public string Message
        {
            get { return m_captionControl.Caption; }
            set { m_captionControl.Caption = value; }
        }
        public Image CaptionImage
        {
            // The image can only be set, never read back.
            set { m_captionControl.Image = value; }
        }

        // ---------------------------------------------------------------------
        // Controls
        IContainer components;
        CaptionControl m_captionControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            m_captionControl = new CaptionControl();
            SuspendLayout();

            // m_captionControl
            m_captionControl.BackColor   = SystemColors.ControlDark;
            m_captionControl.BorderStyle = BorderStyle.Fixed3D;
            m_captionControl.Caption     = "Launch Name Goes Here";
            m_captionControl.Dock        = DockStyle.Fill;
            m_captionControl.Font        = new Font("Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            m_captionControl.Image       = Properties.Resources.icon_48;
            m_captionControl.Location    = new Point(0, 0);
            m_captionControl.Margin      = new Padding(6, 5, 6, 5);
            m_captionControl.Name        = "m_captionControl";
            m_captionControl.Size        = new Size(331, 83);
            m_captionControl.TabIndex    = 0;
            m_captionControl.Transparent = Color.Magenta;

            // SplashScreen
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode       = AutoScaleMode.Font;
            ClientSize          = new Size(331, 83);
            ControlBox          = false;
            Controls.Add(m_captionControl);
            FormBorderStyle     = FormBorderStyle.None;
            MaximizeBox         = false;
            MinimizeBox         = false;
            Name                = "SplashScreen";
            ShowIcon            = false;
            ShowInTaskbar       = false;
            StartPosition       = FormStartPosition.CenterScreen;
            Text                = "SplashScreen";
            ResumeLayout(false);
        }
	}
}
