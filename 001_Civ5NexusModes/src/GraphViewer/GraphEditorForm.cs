/*
 * Hosts a graph in a form with a tree on the left and a property grid on the right, and registers
 * the form with the launcher's asset manager as an open asset. A subclass creates, loads and saves
 * the graph and fills the branch under each node. This base class rebuilds the tree after every
 * edit and keeps the selected object selected. Clearing, loading and saving go through the Asset,
 * Modified and EnableEdit properties, which refresh the titles and raise the asset events. A
 * loaded file opens read-only and a new graph opens editable, and closing the form or the launcher
 * first asks to save a modified graph.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Layout;
using Telterex.Nexus.Launcher;

using Granny = Telterex.Framework.Granny;

namespace Civ5NexusModes.GraphViewer
{
    /// <summary>
    /// What both graph editors share: a tree of the graph's nodes with their sockets and links, the
    /// property grid, New/Open/Save, moving nodes and the asset-provider plumbing. A subclass loads,
    /// saves and creates its kind of graph and fills each node's branch of the tree.
    /// </summary>
    public abstract class GraphEditorForm : Form, IAssetProvider, IAssetTarget, IServiceProvider, ILayoutWindow
    {
        /// <summary>
        /// This is how far a node moves per Move command or Ctrl+arrow. For example, one Ctrl+Left
        /// takes a node at (200, 0) to (190, 0).
        /// </summary>
        const float MoveStep = 10f;

        /// <summary>
        /// Null while the graph is untitled, and Asset then reads as an empty string.
        /// </summary>
        SourceControlFile file;
        bool modified;
        /// <summary>
        /// Starts true, so buttons added before ClearAsset runs begin enabled.
        /// </summary>
        bool enableEdit = true;
        IAssetProvider parentAsset;
        IGraph graph;
        readonly string tool;
        /// <summary>
        /// The Ctrl+arrow shortcuts, checked in ProcessCmdKey before the form's normal key
        /// handling.
        /// </summary>
        readonly AccelKey[] accelKeys;
        readonly AssetProviderCaption captionControl = new AssetProviderCaption { Dock = DockStyle.Top, Height = 27, BackColor = System.Drawing.SystemColors.ControlDark };
        readonly ToolStripSourceControlFile stripSourceStatus = new ToolStripSourceControlFile { DoubleClickEnabled = true, IsLink = true, ToolTipText = "Dbl-Click to enable edit" };
        readonly OpenFileDialog openFileDialog = new OpenFileDialog();
        readonly ToolStripOpenButton buttonOpen = new ToolStripOpenButton { Text = "Open" };
        readonly ToolStripSaveButton buttonSave = new ToolStripSaveButton { Text = "Save", Image = Civ5NexusModes.Properties.Resources.Save };
        readonly ToolStripDropDownButton buttonMove = new ToolStripDropDownButton( "Move" );
        /// <summary>
        /// Every button added through AddEditItem, which EnableEdit enables and disables together.
        /// </summary>
        readonly System.Collections.Generic.List<ToolStripItem> editItems = new System.Collections.Generic.List<ToolStripItem>();

        protected readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        protected readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        protected readonly PropertyGridEx propertyGrid = new PropertyGridEx { Dock = DockStyle.Fill };

        public event EventHandler ModifiedChanged;
        public event EventHandler AssetChanged;
        public event EventHandler EnableEditChanged;
        public event EventHandler ParentAssetChanged;

        protected GraphEditorForm( string tool )
        {
            this.tool = tool;
            Size = new System.Drawing.Size( 820, 500 );
            // The attributes are read from the runtime type, so each subclass shows its own icon
            // and file filter.
            ImageProviderAttribute image = ReflectionHelper.GetAttribute<ImageProviderAttribute>( this );
            captionControl.Image = image != null ? image.Image : null;
            captionControl.AssetProvider = this;
            FilterAttribute filter = ReflectionHelper.GetAttribute<FilterAttribute>( this );
            // A subclass must carry a FilterAttribute, because its filter is read here without a
            // null check.
            openFileDialog.Filter = filter.Filter;

            buttonOpen.CommandNewPressed += buttonOpen_CommandNewPressed;
            buttonOpen.CommandOpenPressed += buttonOpen_CommandOpenPressed;
            buttonOpen.CommandOpenByFile += buttonOpen_CommandOpenByFile;
            buttonSave.CommandSavePressed += delegate { AssetProviderHelper.Save( this, "Save " + tool, SaveMethod.Save ); };
            buttonSave.CommandSaveAsPressed += delegate { AssetProviderHelper.Save( this, "Save " + tool, SaveMethod.SaveAs ); };
            // The same four handlers serve the Move menu and the accelerator keys, so both move a
            // node by MoveStep.
            EventHandler left = delegate { MoveSelected( -MoveStep, 0 ); }, right = delegate { MoveSelected( MoveStep, 0 ); };
            EventHandler up = delegate { MoveSelected( 0, -MoveStep ); }, down = delegate { MoveSelected( 0, MoveStep ); };
            buttonMove.DropDownItems.Add( "Left (Ctrl+Left)", null, left );
            buttonMove.DropDownItems.Add( "Right (Ctrl+Right)", null, right );
            buttonMove.DropDownItems.Add( "Up (Ctrl+Up)", null, up );
            buttonMove.DropDownItems.Add( "Down (Ctrl+Down)", null, down );
            accelKeys = new AccelKey[]
            {
                new AccelKey( Keys.Control | Keys.Left, left ),
                new AccelKey( Keys.Control | Keys.Right, right ),
                new AccelKey( Keys.Control | Keys.Up, up ),
                new AccelKey( Keys.Control | Keys.Down, down ),
            };
            // Open, Save and a separator come first. AddEditItem then appends Move, and later each
            // subclass's edit buttons.
            toolStrip.Items.AddRange( new ToolStripItem[] { buttonOpen, buttonSave, new ToolStripSeparator() } );
            AddEditItem( buttonMove );

            SplitterControl splitter = new SplitterControl { Dock = DockStyle.Fill, Size = new System.Drawing.Size( 820, 400 ), SplitterDistance = 420 };
            splitter.Panel1.Controls.Add( tree );
            splitter.Panel2.Controls.Add( propertyGrid );
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add( stripSourceStatus );
            // WinForms lays out docking from the last added control back. So the caption takes the
            // top edge, the tool strip sits under it, the status strip takes the bottom and the
            // splitter fills the rest.
            Controls.Add( splitter );
            Controls.Add( statusStrip );
            Controls.Add( toolStrip );
            Controls.Add( captionControl );

            // Selecting a tree item shows GridObject of its tag, so a subclass can show something
            // other than the tag itself.
            tree.AfterSelect += delegate { propertyGrid.SelectedObject = GridObject( tree.SelectedNode.Tag ); };
            // A value edited in the grid marks the graph modified and rebuilds the tree, since a
            // node's text or location may have changed.
            propertyGrid.PropertyValueChanged += delegate { Changed(); };
            FormClosing += GraphEditorForm_FormClosing;
            FormClosed += GraphEditorForm_FormClosed;

            // Registered as an open asset until closed; the launcher's closing asks to save too.
            Context.Get<IAssetManager>().Assets.Add( this );
            // The same closing handler is attached to the launcher, so quitting the launcher also
            // prompts to save this graph.
            Context.Get<INexusLauncher>().NexusLauncherClosing += GraphEditorForm_FormClosing;

            // ClearAsset calls the subclass's CreateGraph inside this constructor, before the
            // subclass constructor body runs. CreateGraph must not depend on anything that body
            // sets.
            ClearAsset();
        }

        #region The graph

        protected IGraph Graph
        {
            get { return graph; }
        }

        /// <summary>A new graph with what an empty one holds.</summary>
        protected abstract IGraph CreateGraph();

        /// <summary>The graph in the file; null or an exception when it does not load.</summary>
        protected abstract IGraph LoadGraph( string path );

        /// <summary>
        /// Writes Graph to the path. Save catches any exception thrown here and reports it.
        /// </summary>
        protected abstract void SaveGraph( string path );

        /// <summary>Adds the node's sockets and links under its tree item.</summary>
        protected abstract void AddBranch( TreeNode item, IGraphNode node );

        /// <summary>What the property grid shows for a tree item's tag.</summary>
        protected virtual object GridObject( object tag )
        {
            return tag;
        }

        /// <summary>
        /// An override may change dx or dy through the refs. Returning false cancels the move and
        /// leaves the graph unmodified.
        /// </summary>
        protected virtual bool CanMove( IGraphNode node, ref float dx, ref float dy )
        {
            return true;
        }

        /// <summary>The tag of the selected tree item, or null.</summary>
        protected object SelectedTag
        {
            get { return tree.SelectedNode != null ? tree.SelectedNode.Tag : null; }
        }

        /// <summary>The graph node of the selected tree item (or of its nearest parent), or null.</summary>
        protected IGraphNode SelectedNode
        {
            get
            {
                // Walks up from the selection, so an item deeper in a branch yields the node at
                // the top of that branch.
                for ( TreeNode item = tree.SelectedNode; item != null; item = item.Parent )
                    if ( item.Tag is IGraphNode )
                        return (IGraphNode)item.Tag;
                return null;
            }
        }

        protected static string NodeName( IGraphNode node )
        {
            // A node with text Blend and ID 3 is named "Blend (3)", and the ID keeps nodes with
            // equal text apart in the tree and menus.
            return string.Format( "{0} ({1})", node.Text, node.ID );
        }

        protected virtual string NodeText( IGraphNode node )
        {
            // This is the text of a top-level tree item: the node name, then " at " and the
            // location's text.
            return string.Format( "{0} at {1}", NodeName( node ), node.Location );
        }

        /// <summary>Adds a button that works only while editing is enabled.</summary>
        protected void AddEditItem( ToolStripItem item )
        {
            // The button takes the current edit state, so one added while editing is off starts
            // disabled.
            item.Enabled = enableEdit;
            editItems.Add( item );
            toolStrip.Items.Add( item );
        }

        /// <summary>An edit was made: the asset is modified and the tree shows the graph again.</summary>
        protected void Changed()
        {
            // Modified is set before the rebuild, so the caption shows "(Modified)" whether or not
            // the tree text changes.
            Modified = true;
            RebuildTree();
        }

        /// <summary>Fills the tree from the graph, keeping the selected item's tag selected.</summary>
        protected void RebuildTree()
        {
            // The tag is kept before the items are cleared. The item holding the same object is
            // then found by reference and reselected.
            object selected = SelectedTag;
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach ( IGraphNode node in graph.Nodes )
            {
                TreeNode item = tree.Nodes.Add( NodeText( node ) );
                item.Tag = node;
                AddBranch( item, node );
            }
            // Every branch is expanded, so sockets, transitions and conditions show without
            // clicking.
            tree.ExpandAll();
            tree.SelectedNode = Find( tree.Nodes, selected );
            tree.EndUpdate();
            // If the selected object is gone, nothing is selected and the grid is cleared rather
            // than left showing it.
            if ( tree.SelectedNode == null )
                propertyGrid.SelectedObject = null;
        }

        protected void Select( object tag )
        {
            // Called after Changed, once the rebuilt tree holds an item for the new object.
            tree.SelectedNode = Find( tree.Nodes, tag );
        }

        static TreeNode Find( TreeNodeCollection items, object tag )
        {
            foreach ( TreeNode item in items )
            {
                // Depth-first: the item itself is checked, then its children.
                TreeNode found = item.Tag == tag ? item : Find( item.Nodes, tag );
                // A null tag finds nothing, even where an item's tag is null.
                if ( found != null && tag != null )
                    return found;
            }
            return null;
        }

        void MoveSelected( float dx, float dy )
        {
            IGraphNode node = SelectedNode;
            // A move is refused while the graph is read-only or when no node is selected.
            if ( !EnableEdit || node == null || !CanMove( node, ref dx, ref dy ) )
                return;
            // dx and dy are applied as CanMove left them.
            node.Location = new Vec2( node.Location.X + dx, node.Location.Y + dy );
            Changed();
        }

        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            // The Ctrl+arrow keys are handled first, and other keys go on to the form's normal
            // processing.
            return KeyHelper.ProcessCmdKeys( this, EventArgs.Empty, keyData, accelKeys ) || base.ProcessCmdKey( ref msg, keyData );
        }

        #endregion

        #region IAssetProvider

        public Form LayoutForm
        {
            get { return this; }
        }

        public string TargetName
        {
            get { return Path.GetFileName( Asset ); }
        }

        public SourceControlFile FileAsset
        {
            get { return file; }
        }

        public object AssetContents
        {
            get { return graph; }
        }

        /// <summary>
        /// Null or empty starts a new graph. A path open in another provider brings that window
        /// forward and leaves this one as it is.
        /// </summary>
        public string Asset
        {
            // The full path of the file, or an empty string for an untitled graph.
            get { return file != null ? file.File.FullName : ""; }
            private set
            {
                if ( string.IsNullOrEmpty( value ) )
                {
                    ClearAsset();
                    return;
                }
                // The asset manager lists every open editor, this one included. A path already
                // open in one of them brings that window forward instead of being loaded a second
                // time.
                IAssetProvider provider = Context.Get<IAssetManager>().Assets.FindByAsset( value );
                if ( provider != null )
                    provider.ShowIt();
                else
                    LoadAsset( value );
            }
        }

        public IAssetProvider ParentAsset
        {
            get { return parentAsset; }
            set
            {
                // GetService reads names from the parent asset, so changing it changes the names
                // the graph's nodes see.
                parentAsset = value;
                if ( ParentAssetChanged != null )
                    ParentAssetChanged( this, EventArgs.Empty );
            }
        }

        public bool Modified
        {
            get { return modified; }
            set
            {
                // An unchanged value returns early, so ModifiedChanged and the title refresh
                // happen only on a real change.
                if ( modified == value )
                    return;
                modified = value;
                UpdateAssetTitles();
                if ( ModifiedChanged != null )
                    ModifiedChanged( this, EventArgs.Empty );
            }
        }

        public bool EnableEdit
        {
            get { return enableEdit; }
            set
            {
                // Unlike Modified, this raises its event on every set, even when the value is
                // unchanged.
                enableEdit = value;
                propertyGrid.ReadOnly = !value;
                foreach ( ToolStripItem item in editItems )
                    item.Enabled = value;
                if ( EnableEditChanged != null )
                    EnableEditChanged( this, EventArgs.Empty );
            }
        }

        public void SetAsset( string asset, IAssetProvider parentAsset )
        {
            // Asset goes first because ClearAsset clears ParentAsset. Setting the parent
            // afterwards keeps the one given here.
            Asset = asset;
            ParentAsset = parentAsset;
        }

        /// <summary>A new, untitled graph that may be edited.</summary>
        public void ClearAsset()
        {
            file = null;
            graph = CreateGraph();
            Modified = false;
            // A new graph is editable, unlike a loaded one.
            EnableEdit = true;
            ParentAsset = null;
            AfterLoad();
        }

        public void Reload()
        {
            // If the file no longer loads, an empty untitled graph replaces the old one.
            if ( !LoadAsset( Asset ) )
                ClearAsset();
        }

        /// <summary>On failure the error is logged and shown, and the graph stays modified.</summary>
        public void Save()
        {
            try
            {
                // Saves to the current file, whose path SaveAs sets beforehand.
                SaveGraph( Asset );
            }
            catch ( Exception e )
            {
                ExceptionLogger.Log( e );
                MessageBox.Show( "Error saving file. Check path name.", "Save " + tool );
                return;
            }
            // If Modified was already false, its setter skips the title refresh. This explicit
            // call still shows the new name after SaveAs.
            Modified = false;
            UpdateAssetTitles();
        }

        public void SaveAs( string file )
        {
            // The new path replaces the file even when the save then fails, so Asset names the new
            // path afterwards.
            this.file = new SourceControlFile( file );
            Save();
        }

        public void ShowIt()
        {
            Show();
            // A minimised window is restored before it is activated.
            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>A file that does not load is reported in the error log and changes nothing here.</summary>
        bool LoadAsset( string path )
        {
            IGraph loaded;
            try
            {
                loaded = LoadGraph( path );
            }
            catch ( Exception e )
            {
                // The error is reported with only the file name. Returning false leaves the graph,
                // the file and the edit state untouched.
                ErrorHandling.Error( e, string.Format( "Failed to load graph: {0}", Path.GetFileName( path ) ) );
                loaded = null;
            }
            if ( loaded == null )
                return false;

            graph = loaded;
            // The graph and the file change together, and only after loading has succeeded.
            file = new SourceControlFile( path );
            Modified = false;
            // A loaded file opens read-only, as in the other editors.
            EnableEdit = false;
            AfterLoad();
            return true;
        }

        void AfterLoad()
        {
            // Clearing the selection first stops RebuildTree from reselecting an object of the
            // previous graph.
            tree.SelectedNode = null;
            RebuildTree();
            UpdateAssetTitles();
            if ( AssetChanged != null )
                AssetChanged( this, EventArgs.Empty );
        }

        void UpdateAssetTitles()
        {
            // For a file walk.dge with unsaved edits the caption reads "walk (Modified)". An
            // untitled graph shows only " (Modified)" or nothing.
            captionControl.Caption = Path.GetFileNameWithoutExtension( Asset ) + ( Modified ? " (Modified)" : "" );
            Text = StringHelper.GetAssetTitle( Asset, tool );
            // Reassigned each time, so the status strip picks up the current file.
            stripSourceStatus.AssetProvider = this;
        }

        /// <summary>The names of the parent asset's contents, or none: what 006's nodes and converters look up.</summary>
        public object GetService( Type serviceType )
        {
            // The subclasses make this form the graph's ServiceProvider, so graph nodes look this
            // service up here.
            if ( serviceType == typeof( Granny.IGrannyNameProvider ) )
            {
                Granny.IGrannyFileProvider contents = parentAsset != null ? parentAsset.AssetContents as Granny.IGrannyFileProvider : null;
                // With no parent, or with contents that are not a Granny file provider, the empty
                // provider is returned instead of null.
                return contents != null ? contents.GrannyNameProvider : Granny.EmptyGrannyNameProvider.Empty;
            }
            // Any other service type goes to the form's own GetService.
            return base.GetService( serviceType );
        }

        #endregion

        #region Open/Save commands and closing

        void buttonOpen_CommandNewPressed( object sender, EventArgs e )
        {
            // A false result from SaveModified stops the command and keeps the current graph.
            if ( AssetProviderHelper.SaveModified( this, "Save " + tool ) )
                ClearAsset();
        }

        void buttonOpen_CommandOpenPressed( object sender, EventArgs e )
        {
            if ( !AssetProviderHelper.SaveModified( this, "Save " + tool ) )
                return;
            openFileDialog.FileName = Asset;
            // Picking the file that is already open does nothing.
            if ( openFileDialog.ShowDialog() == DialogResult.OK && Asset.CompareTo( openFileDialog.FileName ) != 0 )
                Asset = openFileDialog.FileName;
        }

        void buttonOpen_CommandOpenByFile( object sender, EventArgs e )
        {
            if ( !AssetProviderHelper.SaveModified( this, "Save " + tool ) )
                return;
            OpenVirtualFileForm form = new OpenVirtualFileForm();
            form.FileFilters = openFileDialog.Filter;
            // OpenFileDialog numbers its filters from 1, and the index is passed here one lower.
            form.FilterIndex = openFileDialog.FilterIndex - 1;
            if ( form.ShowDialog() != DialogResult.OK )
                return;
            foreach ( IVirtualItem item in form.SelectedItems )
            {
                // Only the first file among the selected items opens. Items that are not files,
                // and any further files, are ignored.
                if ( item is IVirtualFile )
                {
                    Asset = ( (IVirtualFile)item ).FullPath;
                    break;
                }
            }
        }

        /// <summary>Serves this form's closing and the launcher's: a refused save prompt cancels either.</summary>
        void GraphEditorForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Refusing the prompt cancels this form's closing, or the launcher's closing when the
            // call came from there.
            if ( !AssetProviderHelper.SaveModified( this, "Save " + tool ) )
                e.Cancel = true;
        }

        void GraphEditorForm_FormClosed( object sender, FormClosedEventArgs e )
        {
            // This undoes the constructor's registration. A closed form is then neither found as
            // an open asset nor prompted when the launcher closes.
            Context.Get<IAssetManager>().Assets.Remove( this );
            Context.Get<INexusLauncher>().NexusLauncherClosing -= GraphEditorForm_FormClosing;
        }

        #endregion
    }
}
