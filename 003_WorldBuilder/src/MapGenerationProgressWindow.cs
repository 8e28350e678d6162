/*
 * Collects text lines pushed by the game into a read-only log and offers a Keep Open check box
 * whose changes are relayed through KeepOpenChanged. Init must be called with the client so that
 * the NexusMessage handler is registered. ClearOutput empties the log between runs.
 */
using System;
using System.Windows.Forms;
using Telterex.Nexus;

namespace WorldBuilder
{
    /// <summary>
    /// Shows what the game's map script prints while it generates a map. The game sends each line
    /// as MapGenerationOutput. Closing only hides the window, which is reused for every run.
    /// </summary>
    public class MapGenerationProgressWindow : Form
    {
        private TextBox m_txtOutput = new TextBox();
        private CheckBox m_chkKeepOpen = new CheckBox();

        public event EventHandler KeepOpenChanged;

        public bool KeepOpen
        {
            get { return m_chkKeepOpen.Checked; }
            set { m_chkKeepOpen.Checked = value; }
        }

        public MapGenerationProgressWindow()
        {
            Text = "Map Generation";
            ClientSize = new System.Drawing.Size(480, 320);
            m_txtOutput.Multiline = true;
            m_txtOutput.ReadOnly = true;
            m_txtOutput.ScrollBars = ScrollBars.Vertical;
            m_txtOutput.Dock = DockStyle.Fill;
            m_chkKeepOpen.Text = "Keep this window open after the map is generated";
            m_chkKeepOpen.Dock = DockStyle.Bottom;
            // Re-raised with this form as sender, so listeners see the window rather than the
            // check box. Setting KeepOpen from code raises it too.
            m_chkKeepOpen.CheckedChanged += (sender, e) => { if (KeepOpenChanged != null) KeepOpenChanged(this, e); };
            Controls.Add(m_txtOutput);
            Controls.Add(m_chkKeepOpen);
            FormClosing += (sender, e) =>
            {
                // Only a close by the user is turned into a hide. Closes for other reasons, such
                // as the application exiting, go through normally.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        public void Init(INexusClient client)
        {
            client.RegisterMessages(this);
        }

        public void ClearOutput()
        {
            m_txtOutput.Clear();
        }

        [NexusMessage]
        void MapGenerationOutput(string sText)
        {
            // Each message becomes its own line. AppendText also moves the caret to the end, so
            // the box scrolls to the newest output.
            m_txtOutput.AppendText(sText + Environment.NewLine);
        }
    }
}
