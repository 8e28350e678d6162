/*
 * Shows a dialog that lists, for each file, the entries gathered for it as a two-level tree. The
 * file name is the parent node and each entry's text is a child node. Double-clicking a node
 * passes its tag to an optional validator. Fix and Cancel close the dialog with OK or Cancel, and
 * the caller decides what to do with the result.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Telterex.Framework;

namespace FireGraphics.Scripts
{
    public partial class ResultsForm : Form
    {
        /// <summary>
        /// Optional; when it is null, double-clicking a node does nothing.
        /// </summary>
        private IValidator validator;

        public ResultsForm(Dictionary<string, FileEntry> fileEntries) :
            this(fileEntries, null)
        {
        }

        /// <summary>
        /// Adds one top-level node per dictionary key, showing only the file name but tagged with
        /// the full path. Under it goes one child per item in that entry's Entries list, tagged
        /// with the item itself.
        /// </summary>
        public ResultsForm(Dictionary<string, FileEntry> fileEntries, IValidator validator)
        {
            this.validator = validator;

            InitializeComponent();
    
            // Repainting is suspended until EndUpdate, so the tree redraws once after all nodes
            // are added.
            treeView1.BeginUpdate();

            TreeNode item;
            TreeNode child;
            foreach (KeyValuePair<string, FileEntry> pair in fileEntries) 
            {
                item = treeView1.Nodes.Add(Path.GetFileName(pair.Key));
                // File nodes keep the tree's default selected image 0, while children set both
                // indexes to 1 so they keep the second image when selected.
                item.ImageIndex = 0;
                item.Tag = pair.Key;
                foreach (object entry in pair.Value.Entries) 
                {
                    child = item.Nodes.Add(entry.ToString());
                    child.ImageIndex = 1;
                    child.SelectedImageIndex = 1;
                    child.Tag = entry;
                }
                // Each file node starts expanded so its entries are visible at once.
                item.Expand();
            }

            treeView1.EndUpdate();
        }

        #region Properies

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableFixButton
        {
            get { return this.btnFix.Enabled; }
            set { this.btnFix.Enabled = value; }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CaptionText
        {
            get { return this.captionControl1.Caption; }
            set 
            {
                this.captionControl1.Caption = value;
                // Invalidate followed by Update repaints the caption immediately rather than
                // waiting for the message loop.
                this.captionControl1.Invalidate();
                this.captionControl1.Update();
            }
        }

        #endregion

        #region Events

        private void treeView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (validator != null && treeView1.SelectedNode != null)
            {
                // File nodes pass their full path string and child nodes pass the entry object;
                // the first argument is always null.
                validator.Inspect(null, treeView1.SelectedNode.Tag);
            }
        }

        #endregion
    }
}
