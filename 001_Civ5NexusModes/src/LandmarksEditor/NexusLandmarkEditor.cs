/*
 * Shows landmark entries from an XML file as rows in a list and edits the selected ones in a
 * property grid. Loading a path goes through the Asset setter and LoadAsset, which build a
 * LandmarkResource and then fill the list with RebuildList. Each row's Tag holds its
 * ILandmarkInfo, and highlighting, grid editing, refreshing and removal all work through that
 * link. Grid edits, adds and removes set Modified, which shows in the caption, and Save writes the
 * document back to the current path. A successful load turns editing off, and EnableEdit controls
 * whether the grid, Add, Remove and the Delete key can change anything. The editor owns a
 * validation window, registers itself with the asset manager and the launcher's closing event, and
 * removes both registrations in FormClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Nexus.Launcher;


namespace Civ5NexusModes.LandmarksEditor
{
    [DisplayName("Landmark Editor")]
    [Description("View and modify Landmarks")]
    [ImageProvider(typeof(Civ5NexusModes.Resources.ResourceTag), "landmarks.png")]
    [Filter("Landmark File (*.xml)|*.xml|All Files (*.*)|*.*")]
    [AssetType(".xml")]
	public class NexusLandmarkEditor : System.Windows.Forms.Form, INexusModule, IAssetProvider, IAssetTarget
        {
            /// <summary>
            /// Backing field for Modified. Change it only through the setter, so titles refresh and
            /// ModifiedChanged fires.
            /// </summary>
            private bool modified = false;
            /// <summary>
            /// Starts false. This matches the grid being set read-only in the constructor and Add
            /// and Remove starting disabled in InitializeComponent.
            /// </summary>
            private bool enableEdit = false;
            /// <summary>
            /// CheckFirstRun sets this once the default landmark file has been requested. While
            /// file is still null, a later module click requests it again.
            /// </summary>
            private bool firstRun = false;
            /// <summary>
            /// Provider this asset was opened from. The ParentAsset setter moves the AssetChanged
            /// subscription whenever this changes.
            /// </summary>
            private IAssetProvider parentAsset = null;
            private UndoCollection undoStack = null;
            /// <summary>
            /// Current file. While it is null, Asset returns an empty string and nothing counts as
            /// loaded.
            /// </summary>
            private SourceControlFile file = null;
            /// <summary>
            /// Data behind the list. It is replaced only by a load that succeeds, and Save, Add and
            /// Goto read it directly.
            /// </summary>
            private LandmarkResource document;
            /// <summary>
            /// Column index passed to ListViewItemComparer. A repeat click on the same column flips
            /// sortAscend instead.
            /// </summary>
            private int sortCol = 0;
            private bool sortAscend = true;
            private ValidateForm validateForm = null;
            /// <summary>
            /// Relative path that CheckFirstRun resolves through IVirtualSpace to find the default
            /// file.
            /// </summary>
            private static readonly string landmarkResource = "Buildings\\Civ5ArtDefines_Landmarks.xml";

            /// <summary>
            /// Shortcut table that ProcessCmdKey checks before normal key handling. Ctrl+G runs the
            /// same handler as the Goto button.
            /// </summary>
            private AccelKey[] accelKeys;

            private System.ComponentModel.IContainer components = null;
            private CaptionControl captionControl;
            private System.Windows.Forms.ToolStrip toolStrip;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            private System.Windows.Forms.ToolStripButton buttonSave;
            private System.Windows.Forms.ToolStripButton buttonUndo;
            private System.Windows.Forms.ToolStripButton buttonRedo;
            private System.Windows.Forms.StatusStrip statusStrip;
            private ToolStripSourceControlFile stripSourceStatus;
            private SplitterControl splitterControl1;
            private System.Windows.Forms.ListView listView;
            private System.Windows.Forms.ColumnHeader columnHeader1;
            private System.Windows.Forms.ColumnHeader columnHeader2;
            private System.Windows.Forms.ColumnHeader columnHeader3;
            private System.Windows.Forms.ColumnHeader columnHeader4;
            private PropertyGridEx propertyGrid;
            private System.Windows.Forms.ColumnHeader columnHeader5;
            private System.Windows.Forms.ImageList imageList;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            private System.Windows.Forms.ToolStripButton buttonValidate;
            private System.Windows.Forms.ToolStripButton buttonAddItem;
            private System.Windows.Forms.ToolStripButton buttonRemoveItem;
            private System.Windows.Forms.ColumnHeader columnHeader6;
            private System.Windows.Forms.ColumnHeader columnHeader7;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            private System.Windows.Forms.ToolStripButton btnGoto;

            public event EventHandler ModifiedChanged = null;
            public event EventHandler AssetChanged = null;
            public event EventHandler EnableEditChanged = null;
            public event EventHandler ParentAssetChanged = null;

            /// <summary>
            /// The validation window is built before InitializeComponent, and the undo wiring comes
            /// after it, because the StackChanged handler sets buttons that InitializeComponent
            /// creates.
            /// </summary>
            public NexusLandmarkEditor()
            {
                this.Button = new ModuleButton(this, this.GetType());
                this.validateForm = new ValidateForm();
                // The provider keeps a reference to this editor, so RunTests hands the editor to
                // every validator added in AddValidators.
                this.validateForm.ValidatorProvider = new LandmarkValidatorProvider(this);
                this.validateForm.Text = "Validate Landmark";
                this.validateForm.FormClosing += new FormClosingEventHandler(this.validateForm_FormClosing);
                this.validateForm.Owner = this;
                this.validateForm.Sender = this;
                AddValidators();

                this.accelKeys = new AccelKey[] { new AccelKey(Keys.Control | Keys.G, new EventHandler(btnGoto_Click)) };

                InitializeComponent();

                // Overrides the grid's ReadOnly = false from InitializeComponent so the grid
                // agrees with enableEdit starting false.
                this.propertyGrid.ReadOnly = true;
                this.undoStack = new UndoCollection();
                this.undoStack.StackChanged += new EventHandler(undoStack_StackChanged);
                this.undoStack.PerformedRedo += new UndoEventHandler(undoStack_PerformedAction);
                this.undoStack.PerformedUndo += new UndoEventHandler(undoStack_PerformedAction);

                // The launcher's closing event goes to the same handler as this form's own
                // FormClosing. The sender argument tells the two cases apart.
                Context.Get<INexusLauncher>().NexusLauncherClosing += new FormClosingEventHandler(NexusLandmarkEditor_FormClosing);
                Context.Get<IAssetManager>().Assets.Add(this);
            }

            /// <summary>
            /// A user close of the validation window only hides it and cancels the close. Validate
            /// can then show the same instance again.
            /// </summary>
            private void validateForm_FormClosing(object sender, FormClosingEventArgs e)
            {
            	if(e.CloseReason == CloseReason.UserClosing)
            	{
            		e.Cancel = true;
            		this.validateForm.Hide();
            	}
            }

            public ModuleButton Button { get; private set; }
            public INexusCategory Category { get; set; }

            /// <summary>
            /// Finds a row by reference equality on Tag with a linear scan. Returns null when the
            /// entry has no row.
            /// </summary>
            private ListViewItem FindItem(ILandmarkInfo li)
            {
                foreach (ListViewItem item in this.listView.Items)
                {
                   if (item.Tag == li)
                   {
                        return item;
                   }
                }

                return null;
            }

            /// <summary>
            /// Accelerator keys are checked first. Returning true stops the key from going on to
            /// the base handling.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (KeyHelper.ProcessCmdKeys(this, EventArgs.Empty, keyData,
                        this.accelKeys))
                {
                    return true;
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }

            /// <summary>
            /// Clears the selection even when the entry has no row. Changing the selection raises
            /// SelectedIndexChanged, which loads the grid. EnsureVisible runs after EndUpdate, and
            /// only if a row was found.
            /// </summary>
            internal void HighlightItem(ILandmarkInfo li)
            {
                ListViewItem item = FindItem(li);

                this.listView.BeginUpdate();
                this.listView.SelectedItems.Clear();
                if (item != null)
                {
                    item.Selected = true;
                }
                this.listView.EndUpdate();

                if (item != null)
                {
                    this.listView.EnsureVisible(listView.Items.IndexOf(item));
                }
                this.listView.Focus();
            }

            /// <summary>
            /// Restores the window from minimized and brings it to the front. The Asset setter also
            /// calls this on another provider that already holds a path.
            /// </summary>
            public void ShowIt()
            {
                Show();
                WindowState = System.Windows.Forms.FormWindowState.Normal;
                Activate();
            }

            /// <summary>
            /// File name only. For example, a full path ending in Civ5ArtDefines_Landmarks.xml
            /// gives Civ5ArtDefines_Landmarks.xml.
            /// </summary>
            public string TargetName
            {
                get { return Path.GetFileName(this.Asset); }
            }

            public SourceControlFile FileAsset
            {
                get { return this.file; }
            }

            /// <summary>
            /// Unsubscribes from the old parent before swapping. A new delegate instance still
            /// removes the old subscription, because delegate equality compares target and method.
            /// Titles refresh and ParentAssetChanged fires even when the value is the same.
            /// </summary>
            public IAssetProvider ParentAsset
            {
                get { return this.parentAsset; }
                set
                {
                    if (this.parentAsset != null)
                    {
                        this.parentAsset.AssetChanged -= new EventHandler(parentAsset_AssetChanged);
                    }
                    this.parentAsset = value;
                    UpdateAssetTitles();
                    if (this.parentAsset != null)
                    {
                        this.parentAsset.AssetChanged += new EventHandler(parentAsset_AssetChanged);
                    }
                    OnParentAssetChanged(EventArgs.Empty);
                }
            }

            protected virtual void OnParentAssetChanged(EventArgs e)
            {
                if (this.ParentAssetChanged != null)
                {
                    this.ParentAssetChanged(this, e);
                }
            }

            public object AssetContents
            {
                get { return this.document; }
            }

            /// <summary>
            /// The getter gives the full path of the current file. The setter first asks the asset
            /// manager for a provider already registered for that path and shows it instead,
            /// leaving this editor as it was. Otherwise it loads the path. An empty or null value
            /// clears the asset.
            /// </summary>
            public string Asset
            {
                get { return (this.file != null) ? this.file.File.FullName : ""; }
                private set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        IAssetProvider provider = Context.Get<IAssetManager>().Assets.FindByAsset(value);
                        if (provider != null)
                        {
                            provider.ShowIt();
                        }
                        else
                        {
                            LoadAsset(value);
                        }
                    }
                    else
                    {
                    ClearAsset();
                    }
                }
            }

            /// <summary>
            /// Titles refresh and ModifiedChanged fires only on a real change.
            /// </summary>
            public bool Modified
            {
                get { return this.modified; }
                set
                {
                    if (this.modified != value)
                    {
                        this.modified = value;
                        UpdateAssetTitles();
                        if (ModifiedChanged != null)
                        {
                            ModifiedChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }

            /// <summary>
            /// Remove needs both edit mode and at least one selected row.
            /// listView_SelectedIndexChanged applies the same rule when the selection changes.
            /// </summary>
            public bool EnableEdit
            {
                get { return this.enableEdit; }
                set
                {
                    if (this.enableEdit != value)
                    {
                        this.enableEdit = value;
                        this.propertyGrid.ReadOnly = !this.enableEdit;

                        this.buttonAddItem.Enabled = this.enableEdit;
                        this.buttonRemoveItem.Enabled = this.EnableEdit &&
                            this.listView.SelectedItems.Count > 0 ;

                        if (EnableEditChanged != null)
                        {
                            EnableEditChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }

            /// <summary>
            /// Entry point from the module button. It loads the default file if needed, then brings
            /// the window forward.
            /// </summary>
            public void OnClickedModule()
            {
                CheckFirstRun();
                ShowIt();
            }

            /// <summary>
            /// Runs on the first click, and again whenever no file is loaded. For example, after a
            /// failed load leaves file null, the next click tries the default path again.
            /// </summary>
            private void CheckFirstRun()
            {
                if (!this.firstRun || this.file == null)
                {
                    this.firstRun = true;
                    this.Asset = Context.Get<IVirtualSpace>().FindFullPath(landmarkResource);
                }
            }

            /// <summary>
            /// Sets the parent before the path, so titles built during the load already see the new
            /// parent. After a successful load, listeners get AssetChanged from LoadAsset and again
            /// here.
            /// </summary>
            public void SetAsset(string asset, IAssetProvider parentAsset)
            {
                this.ParentAsset = parentAsset;
                this.Asset = asset;
                if (AssetChanged != null)
                {
                    AssetChanged(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Resets the file, parent, modified flag and undo history, and turns editing on.
            /// </summary>
            public void ClearAsset()
            {
                this.file = null;
                this.ParentAsset = null;
                this.Modified = false;
                this.EnableEdit = true;

                this.undoStack.Clear();
                UpdateAssetTitles();
                if (AssetChanged != null)
                {
                    AssetChanged(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Rereads the current path. If the read fails, the editor clears to no asset.
            /// </summary>
            public void Reload()
            {
                if (!LoadAsset(this.Asset))
                {
                    ClearAsset();
                }
            }

            /// <summary>
            /// On an exception it logs, tells the user and returns with Modified still set, so the
            /// user can try again. Undo history is cleared only after a successful write.
            /// </summary>
            public void Save()
            {
                try
                {
                    document.Save(this.Asset);
                }
                catch (Exception ex)
                {
                    // save log and info to the user
                    ExceptionLogger.Log(ex);
                    MessageBox.Show("Error saving file. Check path name.", 
                        "Save Landmarks");
                    return;
                }
                this.Modified = false;
                this.undoStack.Clear();
                UpdateAssetTitles();
            }

            /// <summary>
            /// Points the editor at the new path before saving. That path stays current whether or
            /// not the write succeeds.
            /// </summary>
            public void SaveAs(string file)
            {
                this.file = new SourceControlFile(file);
                Save();
            }

            /// <summary>
            /// The new resource replaces document and file only if Load does not throw, so a failed
            /// load keeps the previous document and path. A successful load is followed by
            /// read-only mode, cleared undo history, fresh titles and a full list rebuild. Reload
            /// uses the false result.
            /// </summary>
            private bool LoadAsset(string pending_asset)
            {
                LandmarkResource lm;

                try
                {
                    lm = new LandmarkResource();
                    lm.Load(pending_asset);
                    this.document = lm;
                    this.file = new SourceControlFile(pending_asset);
                }
                catch (Exception ex)
                {
                    // save log and info to the user
                    ExceptionLogger.Log(ex);
                    MessageBox.Show("Error loading file. Check path name.", 
                        "Save Landmark file");
                    return false;
                }
                this.Modified = false;
                this.EnableEdit = false;

                this.undoStack.Clear();
                UpdateAssetTitles();
                RebuildList();
                if (AssetChanged != null)
                {
                    AssetChanged(this, EventArgs.Empty);
                }
                return true;
            }

            /// <summary>
            /// Keeps the Undo and Redo buttons in step with what the undo collection reports.
            /// </summary>
            void undoStack_StackChanged(object sender, EventArgs e)
            {
                this.buttonRedo.Enabled = this.undoStack.CanRedo;
                this.buttonUndo.Enabled = this.undoStack.CanUndo;
            }

            void undoStack_PerformedAction(object sender, UndoEventArgs e)
            {
            }

            void parentAsset_AssetChanged(object sender, EventArgs e)
            {
                // Discard the parent for now
                this.ParentAsset = null;
            }

            /// <summary>
            /// Handles both this form closing and the launcher closing. If SaveModified returns
            /// false, the close is cancelled, including the launcher's. Otherwise the asset is
            /// cleared. Only a user close of this form is turned into a hide, which also hides the
            /// validation window.
            /// </summary>
            private void NexusLandmarkEditor_FormClosing(object sender, FormClosingEventArgs e)
            {
                if (!AssetProviderHelper.SaveModified(this, "Save Landmarks"))
                {
                    e.Cancel = true;
                    return;
                }
                ClearAsset();
                if (sender == this && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                    this.validateForm.Hide();
                }
                
            }

            /// <summary>
            /// Caption is the file name without its extension, plus a marker when modified. For
            /// example, Civ5ArtDefines_Landmarks.xml with unsaved changes shows as
            /// "Civ5ArtDefines_Landmarks (Modified)".
            /// </summary>
            private void UpdateAssetTitles()
            {
                string caption = Path.GetFileNameWithoutExtension(this.Asset);
                if (this.Modified)
                {
                    caption += " (Modified)";
                }
                this.captionControl.Caption = caption;
                this.Text = StringHelper.GetAssetTitle(this.Asset, 
                    "Landmark Editor");

                this.stripSourceStatus.AssetProvider = this;
            }

            /// <summary>
            /// Rows appear in document order. No sort is applied here, so a previous column sort is
            /// not reapplied after a load.
            /// </summary>
            private void RebuildList()
            {
                this.listView.BeginUpdate();
                this.listView.Items.Clear();

                foreach(ILandmarkInfo li in document.Landmarks)
                {
                    AddLandmarkInfo(li);
                }
                this.listView.EndUpdate();
            }

            /// <summary>
            /// Column order must match the header order and the indexes 0 to 6 in
            /// RefreshSelectedItems. Scale is shown with two decimals, so 1.5 appears as "1.50".
            /// Tag links the row back to its entry.
            /// </summary>
            private ListViewItem AddLandmarkInfo(ILandmarkInfo li)
            {
                ListViewItem item = this.listView.Items.Add(li.ImprovementType, 0);
                item.SubItems.Add(li.ResourceType);
                item.SubItems.Add(li.State.ToString());
                item.SubItems.Add(li.LayoutHandler);
                item.SubItems.Add(li.Resource);
                item.SubItems.Add(li.Era.ToString());
                item.SubItems.Add(string.Format("{0:F2}", li.Scale));
                item.Tag = li;


                return item;
            }

            /// <summary>
            /// Only selected rows are rewritten, because the grid only edits the selection.
            /// SubItems[0] is the row's own text, which holds ImprovementType.
            /// </summary>
            private void RefreshSelectedItems()
            {
                this.listView.BeginUpdate();
                foreach (ListViewItem item in this.listView.SelectedItems)
                {
                ILandmarkInfo li = item.Tag as ILandmarkInfo;
                    item.SubItems[0].Text = li.ImprovementType;
                    item.SubItems[1].Text = li.ResourceType;
                    item.SubItems[2].Text = li.State.ToString();
                    item.SubItems[3].Text = li.LayoutHandler;
                    item.SubItems[4].Text = li.Resource;
                    item.SubItems[5].Text = li.Era.ToString();
                    item.SubItems[6].Text = String.Format("{0:F2}", li.Scale);
               }
                this.listView.EndUpdate();
            }

            /// <summary>
            /// Hands every selected entry to the grid together, so one edit applies to all of them.
            /// The Remove button state is updated here as well.
            /// </summary>
            private void listView_SelectedIndexChanged(object sender, EventArgs e)
            {
                List<object> selection = new List<object>();
                foreach (ListViewItem item in this.listView.SelectedItems)
                {
                    selection.Add(item.Tag);
                }

                this.propertyGrid.SelectedObjects = selection.ToArray();
                this.buttonRemoveItem.Enabled = this.EnableEdit &&
                    this.listView.SelectedItems.Count > 0;
            }

            /// <summary>
            /// Any grid edit marks the document modified, then updates the selected rows' text to
            /// the new values.
            /// </summary>
            void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
            {
                this.Modified = true;
                UpdateAssetTitles();
                this.RefreshSelectedItems();
            }

            /// <summary>
            /// Final teardown. It closes the validation window and reverses the launcher and asset
            /// manager registrations made in the constructor.
            /// </summary>
            private void NexusLandmarkEditor_FormClosed(object sender, FormClosedEventArgs e)
            {
                validateForm.Close();
                ClearAsset();
                // This needs to be done since the launcher may be persistent
                Context.Get<INexusLauncher>().NexusLauncherClosing -= new FormClosingEventHandler(NexusLandmarkEditor_FormClosing);
                Context.Get<IAssetManager>().Assets.Remove(this);
            }

            /// <summary>
            /// AssetProviderHelper handles the save, using this editor as the asset provider.
            /// </summary>
            private void buttonSave_Click(object sender, EventArgs e)
            {
                AssetProviderHelper.Save(this, "Save Landmarks", SaveMethod.Save);
            }

            /// <summary>
            /// For example, clicking column 2 sorts it ascending, clicking it again sorts
            /// descending, and then clicking column 3 sorts that ascending.
            /// </summary>
            private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
            {
                if (this.sortCol == e.Column)
                {
                    this.sortAscend = !this.sortAscend;
                }
                else
                {
                    this.sortCol = e.Column;
                    this.sortAscend = true;
                }
                SortList();
            }

            private void SortList()
            {
                ListViewItemComparer.Sort(this.listView, this.sortCol, 
                    this.sortAscend);
            }

            /// <summary>
            /// Brings the validation window forward and runs the tests again on every click.
            /// </summary>
            private void buttonValidate_Click(object sender, EventArgs e)
            {
                validateForm.Show();
                validateForm.WindowState = FormWindowState.Normal;
                validateForm.Activate();
                this.validateForm.RunTests();
            }



            /// <summary>
            /// Asks the document for a new entry, appends its row at the end of the list, scrolls
            /// to it and makes it the only selection. The selection change loads the new entry into
            /// the grid.
            /// </summary>
            private void buttonAddItem_Click(object sender, EventArgs e)
            {
                ILandmarkInfo li = this.document.Add();
                this.listView.BeginUpdate();
                ListViewItem item = AddLandmarkInfo(li);
                this.listView.EnsureVisible(listView.Items.IndexOf(item));
                this.listView.SelectedItems.Clear();
                item.Selected = true;
                this.listView.EndUpdate();
                this.Modified = true;
            }

            private void buttonRemoveItem_Click(object sender, EventArgs e)
            {
                RemoveSelectedItems();
            }

            /// <summary>
            /// The confirmation defaults to No. Rows are gathered into a list first because
            /// SelectedItems changes as rows are removed. Entries leave the document inside the
            /// loop, and their rows leave the list afterwards.
            /// </summary>
            private void RemoveSelectedItems()
            {
                DialogResult result;

                result = MessageBox.Show("Remove selected items?", "Remove Items",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    return;
                }

                List<ListViewItem> removedItems = new List<ListViewItem>();

                foreach (ListViewItem item in this.listView.SelectedItems)
                {
                    removedItems.Add(item);
                    this.document.Remove(item.Tag as ILandmarkInfo);
                }

                this.listView.BeginUpdate();
                foreach (ListViewItem item in removedItems)
                {
                    this.listView.Items.Remove(item);
                }
                this.listView.EndUpdate();

                this.Modified = true;
            }

            /// <summary>
            /// Delete and Backspace only remove rows in edit mode, and the confirmation dialog
            /// still applies.
            /// </summary>
            private void listView_KeyDown(object sender, KeyEventArgs e)
            {
                if (this.EnableEdit)
                {
                    if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                    {
                        RemoveSelectedItems();
                    }
                }
            }

            /// <summary>
            /// The provider is named from this editor's display name, and the three validators are
            /// registered on it.
            /// </summary>
            private void AddValidators()
            {
                this.validateForm.ValidatorProvider.Name = ReflectionHelper.GetDisplayName(this);
                this.validateForm.ValidatorProvider.Add(new ValidateFxsxml());
                this.validateForm.ValidatorProvider.Add(new ValidateResourceType());
                this.validateForm.ValidatorProvider.Add(new ValidateAnimatedEntry());
            }

            /// <summary>
            /// Connects the parameterless RunTests to the base call that takes the editor to
            /// validate.
            /// </summary>
            private class LandmarkValidatorProvider : ValidatorProvider
            {
                private NexusLandmarkEditor editor = null;

                public LandmarkValidatorProvider(NexusLandmarkEditor editor)
                {
                    this.editor = editor;
                }

                public override void RunTests()
                {
                    base.RunTests(this.editor);
                }

            }
            
            /// <summary>
            /// The dialog's index is a zero-based position in document.Landmarks, and any
            /// out-of-range value is ignored. For example, with five entries, index 5 does nothing.
            /// </summary>
            private void btnGoto_Click(object sender, EventArgs e)
            {
                GotoLandmarkForm form = new GotoLandmarkForm();
                if(form.ShowDialog(this) == DialogResult.OK)
                {
                    int index = form.Index;
                    if(index >= 0 && 
                       index < this.document.Landmarks.Count)
                    {
                         HighlightItem(this.document.Landmarks[index]);
                    }
                }
            }

            /// <summary>
            /// Disposes the component container when disposing managed resources, then calls the
            /// base Dispose.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Windows Form Designer generated code

            /// <summary>
            /// The list sits in the splitter's left panel and the grid in the right. Column headers
            /// follow the order AddLandmarkInfo fills. Undo, Redo, Add and Remove start disabled.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NexusLandmarkEditor));
                this.toolStrip = new System.Windows.Forms.ToolStrip();
                this.buttonSave = new System.Windows.Forms.ToolStripButton();
                this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
                this.buttonUndo = new System.Windows.Forms.ToolStripButton();
                this.buttonRedo = new System.Windows.Forms.ToolStripButton();
                this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
                this.buttonAddItem = new System.Windows.Forms.ToolStripButton();
                this.buttonRemoveItem = new System.Windows.Forms.ToolStripButton();
                this.buttonValidate = new System.Windows.Forms.ToolStripButton();
                this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
                this.btnGoto = new System.Windows.Forms.ToolStripButton();
                this.statusStrip = new System.Windows.Forms.StatusStrip();
                this.stripSourceStatus = new Telterex.Framework.ToolStripSourceControlFile();
                this.imageList = new System.Windows.Forms.ImageList(this.components);
                this.splitterControl1 = new Telterex.Framework.SplitterControl();
                this.listView = new System.Windows.Forms.ListView();
                this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
                this.propertyGrid = new Telterex.Framework.PropertyGridEx();
                this.captionControl = new Telterex.Framework.CaptionControl();
                this.toolStrip.SuspendLayout();
                this.statusStrip.SuspendLayout();
                this.splitterControl1.Panel1.SuspendLayout();
                this.splitterControl1.Panel2.SuspendLayout();
                this.splitterControl1.SuspendLayout();
                this.SuspendLayout();
                // 
                // toolStrip
                // 
                this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
                this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.buttonSave,
                    this.toolStripSeparator1,
                    this.buttonUndo,
                    this.buttonRedo,
                    this.toolStripSeparator2,
                    this.buttonAddItem,
                    this.buttonRemoveItem,
                    this.buttonValidate,
                    this.toolStripSeparator3,
                    this.btnGoto});
                this.toolStrip.Location = new System.Drawing.Point(0, 27);
                this.toolStrip.Name = "toolStrip";
                this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
                this.toolStrip.Size = new System.Drawing.Size(730, 25);
                this.toolStrip.TabIndex = 1;
                this.toolStrip.Text = "toolStrip1";
                // 
                // buttonSave
                // 
                this.buttonSave.Image = Civ5NexusModes.Properties.Resources.Save;
                this.buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonSave.Name = "buttonSave";
                this.buttonSave.Size = new System.Drawing.Size(51, 22);
                this.buttonSave.Text = "Save";
                this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
                // 
                // toolStripSeparator1
                // 
                this.toolStripSeparator1.Name = "toolStripSeparator1";
                this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
                // 
                // buttonUndo
                // 
                this.buttonUndo.Enabled = false;
                this.buttonUndo.Image = Civ5NexusModes.Properties.Resources.undo_edit;
                this.buttonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonUndo.Name = "buttonUndo";
                this.buttonUndo.Size = new System.Drawing.Size(56, 22);
                this.buttonUndo.Text = "Undo";
                // 
                // buttonRedo
                // 
                this.buttonRedo.Enabled = false;
                this.buttonRedo.Image = Civ5NexusModes.Properties.Resources.redo_edit;
                this.buttonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonRedo.Name = "buttonRedo";
                this.buttonRedo.Size = new System.Drawing.Size(54, 22);
                this.buttonRedo.Text = "Redo";
                // 
                // toolStripSeparator2
                // 
                this.toolStripSeparator2.Name = "toolStripSeparator2";
                this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
                // 
                // buttonAddItem
                // 
                this.buttonAddItem.Enabled = false;
                this.buttonAddItem.Image = Civ5NexusModes.Properties.Resources.imageset_add_24;
                this.buttonAddItem.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonAddItem.Name = "buttonAddItem";
                this.buttonAddItem.Size = new System.Drawing.Size(49, 22);
                this.buttonAddItem.Text = "Add";
                this.buttonAddItem.ToolTipText = "Add new item";
                this.buttonAddItem.Click += new System.EventHandler(this.buttonAddItem_Click);
                // 
                // buttonRemoveItem
                // 
                this.buttonRemoveItem.Enabled = false;
                this.buttonRemoveItem.Image = Civ5NexusModes.Properties.Resources.imageset_remove_24;
                this.buttonRemoveItem.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonRemoveItem.Name = "buttonRemoveItem";
                this.buttonRemoveItem.Size = new System.Drawing.Size(70, 22);
                this.buttonRemoveItem.Text = "Remove";
                this.buttonRemoveItem.ToolTipText = "Remove selected items";
                this.buttonRemoveItem.Click += new System.EventHandler(this.buttonRemoveItem_Click);
                // 
                // buttonValidate
                // 
                this.buttonValidate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
                this.buttonValidate.Image = Civ5NexusModes.Properties.Resources.OK;
                this.buttonValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.buttonValidate.Name = "buttonValidate";
                this.buttonValidate.Size = new System.Drawing.Size(69, 22);
                this.buttonValidate.Text = "Validate";
                this.buttonValidate.Click += new System.EventHandler(this.buttonValidate_Click);
                // 
                // toolStripSeparator3
                // 
                this.toolStripSeparator3.Name = "toolStripSeparator3";
                this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
                // 
                // btnGoto
                // 
                this.btnGoto.Image = Civ5NexusModes.Properties.Resources.GotoShortcuts;
                this.btnGoto.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.btnGoto.Name = "btnGoto";
                this.btnGoto.Size = new System.Drawing.Size(53, 22);
                this.btnGoto.Text = "Goto";
                this.btnGoto.ToolTipText = "Goto (Ctrl+G)";
                this.btnGoto.Click += new System.EventHandler(this.btnGoto_Click);
                // 
                // statusStrip
                // 
                this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.stripSourceStatus});
                this.statusStrip.Location = new System.Drawing.Point(0, 307);
                this.statusStrip.Name = "statusStrip";
                this.statusStrip.Size = new System.Drawing.Size(730, 22);
                this.statusStrip.TabIndex = 2;
                this.statusStrip.Text = "statusStrip1";
                // 
                // stripSourceStatus
                // 
                this.stripSourceStatus.AssetProvider = null;
                this.stripSourceStatus.DoubleClickEnabled = true;
                this.stripSourceStatus.Image = ((System.Drawing.Image)(resources.GetObject("stripSourceStatus.Image")));
                this.stripSourceStatus.IsLink = true;
                this.stripSourceStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
                this.stripSourceStatus.Name = "stripSourceStatus";
                this.stripSourceStatus.Size = new System.Drawing.Size(55, 17);
                this.stripSourceStatus.Text = "Ready";
                this.stripSourceStatus.ToolTipText = "Dbl-Click to enable edit or Right-Click for options";
                // 
                // imageList
                // 
                this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
                this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
                this.imageList.Images.SetKeyName(0, "ThumbnailLoading.bmp");
                // 
                // splitterControl1
                // 
                this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.splitterControl1.Location = new System.Drawing.Point(0, 52);
                this.splitterControl1.Name = "splitterControl1";
                // 
                // splitterControl1.Panel1
                // 
                this.splitterControl1.Panel1.Controls.Add(this.listView);
                // 
                // splitterControl1.Panel2
                // 
                this.splitterControl1.Panel2.Controls.Add(this.propertyGrid);
                this.splitterControl1.Size = new System.Drawing.Size(730, 255);
                this.splitterControl1.SplitterDistance = 489;
                this.splitterControl1.TabIndex = 3;
                // 
                // listView
                // 
                this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                    this.columnHeader1,
                    this.columnHeader2,
                    this.columnHeader3,
                    this.columnHeader4,
                    this.columnHeader5,
                    this.columnHeader6,
                    this.columnHeader7});
                this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
                this.listView.FullRowSelect = true;
                this.listView.GridLines = true;
                this.listView.HideSelection = false;
                this.listView.Location = new System.Drawing.Point(0, 0);
                this.listView.Name = "listView";
                this.listView.Size = new System.Drawing.Size(489, 255);
                this.listView.SmallImageList = this.imageList;
                this.listView.TabIndex = 0;
                this.listView.UseCompatibleStateImageBehavior = false;
                this.listView.View = System.Windows.Forms.View.Details;
                this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
                this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
                this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
                // 
                // columnHeader1
                // 
                this.columnHeader1.Text = "Improvement";
                this.columnHeader1.Width = 100;
                // 
                // columnHeader2
                // 
                this.columnHeader2.Text = "Resource";
                this.columnHeader2.Width = 100;
                // 
                // columnHeader3
                // 
                this.columnHeader3.Text = "State";
                // 
                // columnHeader4
                // 
                this.columnHeader4.Text = "Handler";
                this.columnHeader4.Width = 80;
                // 
                // columnHeader5
                // 
                this.columnHeader5.Text = "Asset";
                this.columnHeader5.Width = 120;
                // 
                // columnHeader6
                // 
                this.columnHeader6.Text = "Era";
                // 
                // columnHeader7
                // 
                this.columnHeader7.Text = "Scale";
                // 
                // propertyGrid
                // 
                this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
                this.propertyGrid.Filter = "";
                this.propertyGrid.LineColor = System.Drawing.SystemColors.Control;
                this.propertyGrid.Location = new System.Drawing.Point(0, 0);
                this.propertyGrid.Name = "propertyGrid";
                this.propertyGrid.ReadOnly = false;
                this.propertyGrid.Size = new System.Drawing.Size(237, 255);
                this.propertyGrid.TabIndex = 0;
                this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
                // 
                // captionControl
                // 
                this.captionControl.BackColor = System.Drawing.SystemColors.ControlDark;
                this.captionControl.Caption = "";
                this.captionControl.Dock = System.Windows.Forms.DockStyle.Top;
                this.captionControl.Image = Civ5NexusModes.Properties.Resources.InsertPhotos1;
                this.captionControl.Location = new System.Drawing.Point(0, 0);
                this.captionControl.Name = "captionControl";
                this.captionControl.Size = new System.Drawing.Size(730, 27);
                this.captionControl.TabIndex = 0;
                this.captionControl.Transparent = System.Drawing.Color.Magenta;
                // 
                // NexusLandmarkEditor
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(730, 329);
                this.Controls.Add(this.splitterControl1);
                this.Controls.Add(this.statusStrip);
                this.Controls.Add(this.toolStrip);
                this.Controls.Add(this.captionControl);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.MinimumSize = new System.Drawing.Size(247, 185);
                this.Name = "NexusLandmarkEditor";
                this.Text = "Landmark Editor";
                this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NexusLandmarkEditor_FormClosed);
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NexusLandmarkEditor_FormClosing);
                this.toolStrip.ResumeLayout(false);
                this.toolStrip.PerformLayout();
                this.statusStrip.ResumeLayout(false);
                this.statusStrip.PerformLayout();
                this.splitterControl1.Panel1.ResumeLayout(false);
                this.splitterControl1.Panel2.ResumeLayout(false);
                this.splitterControl1.ResumeLayout(false);
                this.ResumeLayout(false);
                this.PerformLayout();
            }

            #endregion
        
        }
}
