/*
 * Debounces resizing: each Resize restarts a WinForms timer, and ResizeComplete fires once, only
 * after a tick with no further resize.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace Telterex.Nexus
{
    public partial class NexusView : UserControl
    {
        public NexusView()
        {
            InitializeComponent();
        }

        public event EventHandler ResizeComplete;

        private void NexusView_Resize(object sender, EventArgs e)
        {
            // Disabling and re-enabling restarts the countdown; the designer sets no interval, so
            // the default 100 ms applies.
            m_ResizeNotificationTimer.Enabled = false;
            m_ResizeNotificationTimer.Enabled = true;
            
        }

        private void m_ResizeNotificationTimer_Tick(object sender, EventArgs e)
        {
            m_ResizeNotificationTimer.Enabled = false;

            if (ResizeComplete != null)
            {
                ResizeComplete(this, e);
            }
        }
    }
}
