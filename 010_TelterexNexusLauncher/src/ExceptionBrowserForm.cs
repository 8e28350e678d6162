/*
 * Hosts an ExceptionLogControl in a launcher module window that is built once and only hidden on a
 * user close, so the attachment made in the constructor lasts for the form's life.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    /// <summary>
    /// Launcher module that shows the errors ErrorHandling has collected (time, level, message)
    /// with the details of the selected one, and follows new ones as they come.
    /// </summary>
    [Description("Browse the errors reported in this session")]
    [DisplayName("Exception Browser")]
    public class ExceptionBrowserForm : Form, INexusModule
    {
        CaptionControl      captionControl;
        ExceptionLogControl exceptionLogControl;

        public ExceptionBrowserForm()
        {
            InitializeComponent();
            Button = new ModuleButton(this, GetType());
            // Attached at construction rather than on first show, so following starts before the
            // window is ever opened.
            exceptionLogControl.Attach();
        }

        // --------------------------------------------------------------------
        // INexusModule Members
        public void OnClickedModule()
        {
            // Opening does no refresh of its own; the attached control is left to keep itself
            // current.
            Show();
            WindowState = FormWindowState.Normal;
            Activate();
        }

        public ModuleButton   Button   { get; private set; }
        public INexusCategory Category { get; set; }

        // --------------------------------------------------------------------
        // A user close only hides the form; the log keeps being followed.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Hiding instead of closing keeps the form and its attached control alive for the next
            // click.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The caption is added after the log control so it docks at the top and the control fills
        /// the rest.
        /// </summary>
        void InitializeComponent()
        {
            captionControl      = new CaptionControl();
            exceptionLogControl = new ExceptionLogControl();
            SuspendLayout();

            captionControl.BackColor   = SystemColors.ControlDark;
            captionControl.Caption     = "Errors";
            captionControl.Dock        = DockStyle.Top;
            captionControl.Image       = Properties.Resources.version_task;
            captionControl.Size        = new Size(560, 27);
            captionControl.Transparent = Color.Magenta;

            exceptionLogControl.Dock = DockStyle.Fill;

            ClientSize    = new Size(560, 320);
            Controls.Add(exceptionLogControl);
            Controls.Add(captionControl);
            MinimumSize   = new Size(271, 180);
            Name          = "ExceptionBrowserForm";
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            Text          = "Exception Browser";
            ResumeLayout(false);
        }
    }
}
