/*
 * Provides a settings window that shows any object in an extended property grid. Objects
 * implementing IPropertyGridDescriptor set up the grid themselves and receive its change
 * notifications. Other objects are assigned to the grid directly. A user close only hides the
 * window. Its normal-state bounds are saved to NexusSettings.SettingsLocation on each close and
 * when the launcher closes.
 */
using System;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    public partial class NexusSettingsForm : Form
    {
        /// <summary>
        /// Kept so that later grid change events can be routed back to the object that was shown.
        /// </summary>
        private object passed = null;

        public NexusSettingsForm()
        {
            InitializeComponent();
            Context.Add(this);

            NexusSettings settings = Context.Get<NexusSettings>();
            this.Bounds = settings.SettingsLocation;

            captionControl.Caption = Application.ProductName + " v" + ApplicationHelper.ProductVersion;

            // The launcher's closing event also saves this window's bounds, which may be hidden at
            // that point.
            Context.Get<NexusLauncher>().NexusLauncherClosing += new FormClosingEventHandler(NexusSettingsForm_NexusLauncherClosing);
            exceptionLogControl.Attach();
        }

        public void SelectedObject(Object o)
        {
            passed = o;

            IPropertyGridDescriptor host = passed as IPropertyGridDescriptor;
            if (host != null)
            {
                host.OnEnterDescriptor(propertyGridEx);
            }
            else
            {
                propertyGridEx.SelectedObject = passed;
            }

            // Showing, restoring to Normal and activating brings up a hidden or minimized window
            // in front.
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private void NexusSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveFormBounds();
            // A user close is cancelled and the window hidden, so it can be reused. Any other
            // close reason lets it close and detaches the log control attached in the constructor.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
                exceptionLogControl.Detach();
        }

        private void propertyGridEx_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            IPropertyGridDescriptor host = passed as IPropertyGridDescriptor;
            if (host != null)
            {
                host.OnPropertyChanged(propertyGridEx, e);
            }             
        }

        private void NexusSettingsForm_NexusLauncherClosing(object sender, FormClosingEventArgs e)
        {
            SaveFormBounds();
        }

        /// <summary>
        /// Only Normal-state bounds are stored, so minimized or maximized bounds never become the
        /// saved position.
        /// </summary>
        private void SaveFormBounds()
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                Context.Get<NexusSettings>().SettingsLocation = this.Bounds;
            }
        }

        /// <summary>
        /// The button's checked state drives the error-log pane: checked shows it, unchecked
        /// collapses it.
        /// </summary>
        private void butShowErrorLog_Click(object sender, EventArgs e)
        {
            butShowErrorLog.Checked = !butShowErrorLog.Checked;
            splitterControl.Panel2Collapsed = !butShowErrorLog.Checked;
        }
    }
}
