/*
 * RefreshAssets walks every asset path once into the allItems cache and then calls ApplyFilter,
 * which rebuilds the visible list from that cache, so typing in the filter box never touches the
 * disk while Refresh and each module click rescan it. Activating a row passes the full path kept
 * in its Tag to the asset manager. The window's saved bounds are applied when it opens and stored
 * when it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    /// <summary>
    /// Launcher module that lists the files under the asset paths set by Available.Startup, with
    /// their source-control state, filters them by name and opens the chosen one through
    /// IAssetManager.LaunchAsset. Its bounds persist in NexusSettings.AssetBrowserLocation.
    /// </summary>
    [Description("Find and open asset files")]
    [DisplayName("Asset Browser")]
    public class AssetBrowserForm : Form, INexusModule
    {
        CaptionControl       captionControl;
        Panel                filterPanel;
        Label                lblFilter;
        TextBox              txtFilter;
        Button               btnRefresh;
        ListView             listView;
        StatusStrip          statusStrip;
        ToolStripStatusLabel lblStatus;

        /// <summary>
        /// Empty until the first refresh, so filtering before then shows nothing.
        /// </summary>
        ListViewItem[] allItems = new ListViewItem[0];

        public AssetBrowserForm()
        {
            InitializeComponent();
            // The module button takes its caption and tooltip from this class's DisplayName and
            // Description attributes.
            Button = new ModuleButton(this, GetType());
        }

        // --------------------------------------------------------------------
        // INexusModule Members
        public void OnClickedModule()
        {
            Show();
            // The window is brought back to normal before the saved bounds are applied; an empty
            // rectangle means nothing was saved, leaving the default position.
            WindowState = FormWindowState.Normal;
            Rectangle location = Context.Get<NexusSettings>().AssetBrowserLocation;
            if (!location.IsEmpty)
                Bounds = location;
            Activate();
            // Each opening rescans the disk, picking up files added while the window was hidden.
            RefreshAssets();
        }

        public ModuleButton   Button   { get; private set; }
        public INexusCategory Category { get; set; }

        // --------------------------------------------------------------------
        // Collects every file under the asset paths, then applies the filter.
        public void RefreshAssets()
        {
            var items = new System.Collections.Generic.List<ListViewItem>();
            foreach (string root in Available.AssetPaths)
            {
                // A missing or unreadable root makes GetFiles throw, and since allItems is
                // replaced only after the loops, the previous list stays.
                foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    // The folder column is relative to the root: root C:\Assets and file
                    // C:\Assets\chars\hero.gr2 give "\chars" after the substring, then "chars"
                    // after trimming; a file directly in the root gets an empty folder.
                    var item = new ListViewItem(new[] {
                        Path.GetFileName(file),
                        Path.GetDirectoryName(file).Substring(root.Length).TrimStart(Path.DirectorySeparatorChar),
                        new SourceControlFile(file).StatusText });
                    // The full path travels in Tag, because the visible columns hold only the name
                    // and relative folder.
                    item.Tag = file;
                    items.Add(item);
                }
            }
            allItems = items.ToArray();
            ApplyFilter();
        }

        // --------------------------------------------------------------------
        // Shows the files whose name holds the filter text, ignoring case.
        void ApplyFilter()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (var item in allItems)
                if (item.Text.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    listView.Items.Add(item);
            listView.EndUpdate();
            // For example "3 of 10 files in C:\A; D:\B".
            lblStatus.Text = Available.AssetPaths.Count == 0
                ? "No asset paths are set"
                : string.Format("{0} of {1} files in {2}", listView.Items.Count, allItems.Length, string.Join("; ", Available.AssetPaths.ToArray()));
        }

        // --------------------------------------------------------------------
        // Opens the selected file through the asset manager.
        public void LaunchSelectedAsset()
        {
            // MultiSelect is off, so the first selected item is the only one; with nothing
            // selected nothing happens.
            if (listView.SelectedItems.Count > 0)
                Context.Get<IAssetManager>().LaunchAsset((string)listView.SelectedItems[0].Tag);
        }

        // --------------------------------------------------------------------
        // A user close only hides the form. The bounds are kept while it is not minimized or maximized.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Minimized or maximized bounds are not saved, so reopening uses the last normal ones.
            if (WindowState == FormWindowState.Normal)
                Context.Get<NexusSettings>().AssetBrowserLocation = Bounds;
            // Only a user close becomes hiding; application exit or shutdown closes the form for
            // real.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Controls dock in reverse order of adding: captionControl, added last, takes the top edge
        /// first, filterPanel sits below it, statusStrip takes the bottom and listView fills the
        /// rest; in the filter panel lblFilter likewise gets the left edge before txtFilter fills.
        /// The list sorts ascending by item text, the Name column.
        /// </summary>
        void InitializeComponent()
        {
            captionControl = new CaptionControl();
            filterPanel    = new Panel();
            lblFilter      = new Label();
            txtFilter      = new TextBox();
            btnRefresh     = new Button();
            listView       = new ListView();
            statusStrip    = new StatusStrip();
            lblStatus      = new ToolStripStatusLabel();
            statusStrip.SuspendLayout();
            SuspendLayout();

            captionControl.BackColor   = SystemColors.ControlDark;
            captionControl.Caption     = "Assets";
            captionControl.Dock        = DockStyle.Top;
            captionControl.Image       = Properties.Resources.open_script;
            captionControl.Size        = new Size(560, 27);
            captionControl.Transparent = Color.Magenta;

            lblFilter.AutoSize      = true;
            lblFilter.Dock          = DockStyle.Left;
            lblFilter.Padding       = new Padding(0, 4, 0, 0);
            lblFilter.Text          = "Filter:";
            txtFilter.Dock          = DockStyle.Fill;
            txtFilter.Name          = "txtFilter";
            txtFilter.TextChanged  += (s, e) => ApplyFilter();
            btnRefresh.Dock         = DockStyle.Right;
            btnRefresh.Text         = "Refresh";
            btnRefresh.Width        = 70;
            btnRefresh.Click       += (s, e) => RefreshAssets();
            filterPanel.Dock        = DockStyle.Top;
            filterPanel.Height      = 24;
            filterPanel.Controls.Add(txtFilter);
            filterPanel.Controls.Add(btnRefresh);
            filterPanel.Controls.Add(lblFilter);

            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Folder", 180);
            listView.Columns.Add("Source Control", 150);
            listView.Dock             = DockStyle.Fill;
            listView.FullRowSelect    = true;
            listView.HideSelection    = false;
            listView.MultiSelect      = false;
            listView.Name             = "listView";
            listView.Sorting          = SortOrder.Ascending;
            listView.View             = View.Details;
            listView.ItemActivate    += (s, e) => LaunchSelectedAsset();

            statusStrip.Items.Add(lblStatus);

            ClientSize    = new Size(560, 360);
            Controls.Add(listView);
            Controls.Add(statusStrip);
            Controls.Add(filterPanel);
            Controls.Add(captionControl);
            MinimumSize   = new Size(271, 180);
            Name          = "AssetBrowserForm";
            StartPosition = FormStartPosition.WindowsDefaultLocation;
            Text          = "Asset Browser";
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
