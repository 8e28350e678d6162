/*
 * Edits a .fxsxml asset description held in an AssetDocument whose XML the tree and property grid
 * read and write. Each tree leaf carries an AssetEntry that reads and writes attributes of one
 * entry element and marks the form Modified. SetDocument is the single place where a document is
 * swapped: it disposes the old one, resets the file, modified state and parent, rebuilds the tree
 * and raises AssetChanged. The form registers itself with the asset manager for as long as it is
 * open, which is how SetAsset finds a file already open elsewhere and how OpenAsset links child
 * editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Telterex.Framework;
using Telterex.Framework.FirePlace;
using Telterex.Framework.Granny;
using Telterex.Framework.Layout;
using Telterex.Nexus.Launcher;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>
	/// The .fxsxml editor: the entries of the asset description in a tree by type, the selected one in a property
	/// grid. It adds and removes entries, opens an entry in its own editor linked to this one as its parent, shows
	/// the asset in the viewer (while the Viewer category runs), validates it with the registered validators and
	/// saves it. A loaded file opens read-only: double-click the status line to edit.
	/// </summary>
	[DisplayName( "Asset View" )]
	[AssetType( ".fxsxml" )]
	[LayoutWindow( "Asset View" )]
	[Filter( "Asset Files (*.fxsxml)|*.fxsxml|All Files (*.*)|*.*" )]
	public class AssetViewForm : Form, IAssetProvider, ILayoutWindow, ISelectAssetItem
	{
		/// <summary>The entry types an asset lists, in the order the tree and the Add menu show them.</summary>
		static readonly AssetResourceType[] entryTypes =
		{
			AssetResourceType.Mesh, AssetResourceType.Animation, AssetResourceType.AnimationGraph,
			AssetResourceType.StateMachine, AssetResourceType.AnimationTrigger, AssetResourceType.Texture
		};

		/// <summary>
		/// Always set through SetDocument, which disposes the document it replaces; the
		/// constructor's ClearAsset means it is never null while the form exists.
		/// </summary>
		AssetDocument document;
		/// <summary>
		/// Null for a new asset, and Asset is then the empty string, which keeps View disabled.
		/// </summary>
		SourceControlFile file;
		IAssetProvider parentAsset;
		/// <summary>
		/// SetDocument writes this field directly, without raising ModifiedChanged; the Modified
		/// setter raises that event only on a real change.
		/// </summary>
		bool modified;
		bool enableEdit;
		/// <summary>
		/// RefreshTree finds this entry again by its XmlNode, so setting it before a rebuild picks
		/// what is selected afterwards.
		/// </summary>
		AssetEntry selectedEntry;

		ToolStrip toolStrip;
		ToolStripOpenButton buttonOpen;
		ToolStripSaveButton buttonSave;
		ToolStripDropDownButton buttonAdd;
		ToolStripButton buttonRemove;
		ToolStripButton buttonOpenAsset;
		ToolStripButton buttonView;
		ToolStripButton buttonValidate;
		SplitterControl splitter;
		TreeView treeView;
		PropertyGridEx propertyGrid;
		StatusStrip statusStrip;
		ToolStripSourceControlFile stripSourceStatus;
		OpenFileDialog openFileDialog;
		ValidateForm validateForm;

		public event EventHandler ModifiedChanged;
		public event EventHandler AssetChanged;
		public event EventHandler EnableEditChanged;
		public event EventHandler ParentAssetChanged;

		public AssetViewForm()
		{
			InitializeComponent();

			validateForm = new ValidateForm();
			validateForm.ValidatorProvider = new ValidatorProvider();
			// The validator provider is named after this form's display name.
			validateForm.ValidatorProvider.Name = ReflectionHelper.GetDisplayName( this );
			validateForm.Text = "Validate Asset";
			validateForm.Sender = this;

			// Registered while open; removed in FormClosed, with the launcher's event.
			Context.Get<IAssetManager>().Assets.Add( this );
			// The launcher's closing event uses the same handler as FormClosing, so closing the
			// launcher also asks to save a modified asset and can be canceled.
			Context.Get<INexusLauncher>().NexusLauncherClosing += AssetViewForm_FormClosing;

			ClearAsset();
		}

		#region IAssetProvider Members

		/// <summary>The AssetDocument of the open file (an empty one for a new asset).</summary>
		public object AssetContents
		{
			get { return document; }
		}

		public SourceControlFile FileAsset
		{
			get { return file; }
		}

		public string Asset
		{
			get { return file == null ? "" : file.File.FullName; }
		}

		public string TargetName
		{
			get { return StringHelper.GetAssetTitle( Asset, "Asset View" ); }
		}

		public IAssetProvider ParentAsset
		{
			get { return parentAsset; }
			// The setter raises ParentAssetChanged on every assignment, even when the value is
			// unchanged.
			set
			{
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
				if ( modified != value )
				{
					modified = value;
					UpdateTitle();
					if ( ModifiedChanged != null )
						ModifiedChanged( this, EventArgs.Empty );
				}
			}
		}

		public bool EnableEdit
		{
			get { return enableEdit; }
			set
			{
				// Unlike Modified, this raises its event on every set; it also makes the grid
				// read-only and refreshes the buttons and the source-control status.
				enableEdit = value;
				propertyGrid.ReadOnly = !value;
				UpdateButtons();
				stripSourceStatus.AssetProvider = this;
				if ( EnableEditChanged != null )
					EnableEditChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>A file already open in another editor is brought forward instead.</summary>
		public void SetAsset( string asset, IAssetProvider parentAsset )
		{
			IAssetProvider open = Context.Get<IAssetManager>().Assets.FindByAsset( asset );
			// When another editor already has the file, it comes forward and this editor keeps its
			// own asset and parent unchanged.
			if ( open != null && open != this )
			{
				open.ShowIt();
				return;
			}
			if ( !LoadAsset( asset ) )
				ClearAsset();
			// The parent is set after loading because SetDocument resets it to null.
			ParentAsset = parentAsset;
		}

		/// <summary>A new, empty asset without a file. AssetChanged tells the editors linked to the old one.</summary>
		public void ClearAsset()
		{
			XmlDoc xml = new XmlDoc();
			xml.AddRoot( "Asset" );
			SetDocument( new AssetDocument( xml ), null );
			// EnableEdit is set after SetDocument, so a new asset is editable straight away.
			EnableEdit = true;
		}

		public void Reload()
		{
			if ( !LoadAsset( Asset ) )
				ClearAsset();
		}

		public void Save()
		{
			try
			{
				document.Document.Save( Asset );
			}
			catch ( Exception e )
			{
				ExceptionLogger.Log( e );
				MessageBox.Show( "Error saving file. Check path name.", "Save Asset" );
				return;
			}
			// Reached only when the write succeeded; a failed save leaves the asset marked
			// Modified.
			Modified = false;
		}

		public void SaveAs( string asset )
		{
			// The file is replaced before Save so that Save writes to the new path.
			file = new SourceControlFile( asset );
			Save();
			UpdateTitle();
			UpdateButtons();
		}

		public void ShowIt()
		{
			Show();
			WindowState = FormWindowState.Normal;
			Activate();
		}

		#endregion

		public Form LayoutForm
		{
			get { return this; }
		}

		/// <summary>Selects the entry of a file name, or of an entry node (of any document) by its type and file.</summary>
		public void SelectAssetItem( object item )
		{
			XmlNode node = item as XmlNode;
			// A node supplies its own file attribute and must also match by element name; a string
			// matches a file of any type. Files compare without case, and when nothing matches the
			// selection stays as it is.
			string name = node != null ? document.Document.GetAttrib( node, "file" ) : item as string;
			foreach ( TreeNode typeNode in treeView.Nodes )
			{
				foreach ( TreeNode entryNode in typeNode.Nodes )
				{
					XmlNode entry = ( (AssetEntry)entryNode.Tag ).Node;
					if ( ( node == null || node.Name == entry.Name ) && string.Compare( document.Document.GetAttrib( entry, "file" ), name, true ) == 0 )
					{
						treeView.SelectedNode = entryNode;
						entryNode.EnsureVisible();
						ShowIt();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Opens a listed file (found through the virtual space) in the editor registered for its type and links that
		/// editor to this asset as its parent. A file that is not there is reported; null then.
		/// </summary>
		public IAssetProvider OpenAsset( string name )
		{
			string path = Context.Get<IVirtualSpace>().FindFullPath( name );
			if ( path == null )
			{
				MessageBox.Show( name + " was not found under the asset paths.", "Open Asset", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return null;
			}
			IAssetProvider provider = Context.Get<IAssetManager>().LaunchAsset( path );
			// Only an editor without a parent, other than this one, is linked, so an existing link
			// is never overwritten.
			if ( provider != null && provider != this && provider.ParentAsset == null )
				provider.ParentAsset = this;
			return provider;
		}

		bool LoadAsset( string asset )
		{
			XmlDoc xml;
			try
			{
				xml = new XmlDoc( asset );
			}
			catch ( Exception e )
			{
				ExceptionLogger.Log( e, "Error loading asset file: " + asset );
				MessageBox.Show( "Error loading asset file, check the error log", "Open Asset", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return false;
			}
			// Listed files that cannot be loaded are logged by the document and stay listed.
			SetDocument( new AssetDocument( xml ), new SourceControlFile( asset ) );
			// A loaded file opens read-only; ClearAsset is the path that allows editing.
			EnableEdit = false;
			return true;
		}

		void SetDocument( AssetDocument newDocument, SourceControlFile newFile )
		{
			// The old document is disposed before any listener hears of the change.
			if ( document != null )
				document.Dispose();
			document = newDocument;
			file = newFile;
			modified = false;
			ParentAsset = null;
			RefreshTree();
			UpdateTitle();
			// AssetChanged is raised last, so handlers already see the new document, file and
			// title.
			if ( AssetChanged != null )
				AssetChanged( this, EventArgs.Empty );
		}

		#region Entries

		/// <summary>One entry of the asset as the property grid edits it: its attributes.</summary>
		public class AssetEntry
		{
			/// <summary>
			/// The form gives access to the document, the Modified flag and the tree.
			/// </summary>
			readonly AssetViewForm form;

			public AssetEntry( AssetViewForm form, XmlNode node )
			{
				this.form = form;
				Node = node;
			}

			[Browsable( false )]
			public XmlNode Node { get; private set; }

			[Category( "Asset" ), Description( "Kind of the entry" )]
			public string Type
			{
				get { return Node.Name; }
			}

			[Category( "Asset" ), Description( "File name, found under the asset paths" )]
			public string File
			{
				get { return Get( "file" ); }
				// Only the file name is stored: "C:\Art\walk.gr2" becomes "walk.gr2", because
				// files are found under the asset paths.
				set { Set( "file", Path.GetFileName( value ) ); }
			}

			[Category( "Animation" ), Description( "Name of the animation" )]
			public string Name
			{
				get { return Get( "name" ); }
				set { Set( "name", value ); }
			}

			[Category( "Animation" ), DisplayName( "Event Codes" ), Description( "Event codes of the animation, separated by commas" )]
			public string EventCodes
			{
				get { return Get( "ec" ); }
				set { Set( "ec", value ); }
			}

			[Category( "Asset" ), Description( "What wrote the entry" )]
			public string Source
			{
				get { return Get( "source" ); }
			}

			string Get( string attribute )
			{
				return form.document.Document.GetAttrib( Node, attribute );
			}

			void Set( string attribute, string value )
			{
				form.document.Document.SetAttrib( Node, attribute, value );
				form.Modified = true;
				// The tree text changes only when the selected node's Tag is this very wrapper;
				// other nodes show the new values after the next RefreshTree.
				TreeNode shown = form.treeView.SelectedNode;
				if ( shown != null && shown.Tag == this )
					shown.Text = ToString();
			}

			public override string ToString()
			{
				string name = Get( "name" );
				// With a name, the label is file plus name and event codes: "walk.gr2 (Walk, ec
				// 1000)"; without one, it is just "walk.gr2".
				return name.Length > 0 ? string.Format( "{0} ({1}, ec {2})", File, name, EventCodes ) : File;
			}
		}

		/// <summary>One node per entry type present, holding its entries; the selected entry stays selected.</summary>
		void RefreshTree()
		{
			// The XmlNode is kept because every AssetEntry wrapper is rebuilt below; the nodes
			// themselves survive.
			XmlNode selected = selectedEntry != null ? selectedEntry.Node : null;
			XmlDoc xml = document.Document;
			XmlNode asset = xml.Find( "Asset" );
			TreeNode reselect = null;

			treeView.BeginUpdate();
			treeView.Nodes.Clear();
			foreach ( AssetResourceType type in entryTypes )
			{
				string name = DataNameAttribute.GetDataName( type );
				TreeNode typeNode = null;
				for ( XmlNode node = xml.Child( asset, name ); node != null; node = xml.Sibling( node, name ) )
				{
					// A type node is created only when its first entry is found, so types with no
					// entries get no tree node.
					if ( typeNode == null )
						typeNode = treeView.Nodes.Add( ReflectionHelper.GetAttribute<FriendlyNameAttribute>( type ).Name );
					AssetEntry entry = new AssetEntry( this, node );
					TreeNode entryNode = typeNode.Nodes.Add( entry.ToString() );
					entryNode.Tag = entry;
					if ( node == selected )
						reselect = entryNode;
				}
			}
			treeView.ExpandAll();
			treeView.EndUpdate();
			treeView.SelectedNode = reselect;
			// SelectEntry is called directly so that the grid and buttons also follow when nothing
			// is reselected.
			SelectEntry( reselect != null ? (AssetEntry)reselect.Tag : null );
		}

		void SelectEntry( AssetEntry entry )
		{
			selectedEntry = entry;
			propertyGrid.SelectedObject = entry;
			UpdateButtons();
		}

		void UpdateButtons()
		{
			// Add and Remove need editing enabled, Open only a selection, so it also works
			// read-only, and View a file path.
			buttonAdd.Enabled = enableEdit;
			buttonRemove.Enabled = enableEdit && selectedEntry != null;
			buttonOpenAsset.Enabled = selectedEntry != null;
			buttonView.Enabled = Asset.Length > 0;
		}

		void UpdateTitle()
		{
			Text = TargetName + ( Modified ? " (Modified)" : "" );
			stripSourceStatus.AssetProvider = this;
		}

		/// <summary>
		/// Adds an entry for a file: an existing file as it is, a new one created empty (state machines, anim graphs
		/// and trigger files). A file already listed, or a second entry of a type the asset holds once, is refused.
		/// </summary>
		bool AddAsset( string name, AssetResourceType type )
		{
			string friendly = ReflectionHelper.GetAttribute<FriendlyNameAttribute>( type ).Name;
			// Types marked Unique are refused once the asset has one, before the duplicate-file
			// check.
			if ( ReflectionHelper.GetAttribute<UniqueAttribute>( type ) != null && document.HasAsset( type ) )
			{
				MessageBox.Show( "The asset already has a " + friendly + ".", "Add Asset", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			if ( document.HasAsset( name ) )
			{
				MessageBox.Show( Path.GetFileName( name ) + " is already listed.", "Add Asset", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}
			XmlNode node;
			// An existing file is added as it is; otherwise AddNewAsset creates it, and a false
			// result leaves the asset unchanged.
			if ( System.IO.File.Exists( name ) )
				node = document.AddAsset( name, type );
			else if ( document.AddNewAsset( name, type ) )
				node = document.Document.Child( document.Document.Find( "Asset" ), DataNameAttribute.GetDataName( type ) );
			else
				return false;

			// LastEntry moves on to the last sibling of the same type, taken to be the entry just
			// added. Setting selectedEntry before RefreshTree selects it in the rebuilt tree.
			selectedEntry = new AssetEntry( this, LastEntry( node ) );
			Modified = true;
			RefreshTree();
			return true;
		}

		XmlNode LastEntry( XmlNode node )
		{
			// Walks siblings with the same element name to the last one; a node with no such
			// sibling is returned as it is.
			for ( XmlNode next = document.Document.Sibling( node, node.Name ); next != null; next = document.Document.Sibling( next, node.Name ) )
				node = next;
			return node;
		}

		void buttonAddType_Click( object sender, EventArgs e )
		{
			// The Add menu items carry their resource type in Tag, set in InitializeComponent.
			AssetResourceType type = (AssetResourceType)( (ToolStripItem)sender ).Tag;
			FileExtensionAttribute extension = ReflectionHelper.GetAttribute<FileExtensionAttribute>( type );
			openFileDialog.Title = "Add " + ( (ToolStripItem)sender ).Text;
			openFileDialog.Filter = string.Format( "{0} (*{1})|*{1}|All Files (*.*)|*.*", ( (ToolStripItem)sender ).Text, extension.Extension );
			// A missing file is allowed, so typing a new name makes AddAsset create that file.
			openFileDialog.CheckFileExists = false;
			openFileDialog.FileName = "";
			if ( Asset.Length > 0 )
				openFileDialog.InitialDirectory = Path.GetDirectoryName( Asset );
			if ( openFileDialog.ShowDialog( this ) == DialogResult.OK )
				AddAsset( openFileDialog.FileName, type );
		}

		void buttonRemove_Click( object sender, EventArgs e )
		{
			if ( selectedEntry == null || MessageBox.Show( "Remove " + selectedEntry.File + " from the asset?", "Remove Asset", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
				return;
			document.RemoveItems( new List<XmlNode> { selectedEntry.Node } );
			// Cleared before the rebuild, so no entry is reselected and the grid empties.
			selectedEntry = null;
			Modified = true;
			RefreshTree();
		}

		void buttonOpenAsset_Click( object sender, EventArgs e )
		{
			if ( selectedEntry != null )
				OpenAsset( selectedEntry.File );
		}

		/// <summary>Loads the asset into the viewer and shows it there; the viewer asset belongs to the document.</summary>
		void buttonView_Click( object sender, EventArgs e )
		{
			IFireGraphics graphics = Context.GetService<IFireGraphics>();
			IAssetViewerManager viewers = Context.GetService<IAssetViewerManager>();
			if ( graphics == null || viewers == null || !graphics.Initalized )
			{
				MessageBox.Show( "The viewer is not running: start it from the Viewer tab.", "View Asset", MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}
			// The loaded viewer asset is stored on the document before the viewer is launched with
			// this form as its source.
			document.Asset = graphics.LoadAsset( Asset );
			viewers.LaunchViewer( document.Asset, this );
		}

		/// <summary>Runs every registered validator against this editor's asset.</summary>
		void buttonValidate_Click( object sender, EventArgs e )
		{
			ValidatorProvider validators = validateForm.ValidatorProvider;
			// The list is cleared and refilled from every registered provider on each click, so
			// clicking again never adds the same validators twice.
			validators.Validators.Clear();
			foreach ( ValidatorProvider provider in Context.Get<IValidatorRegistry>().Providers )
				foreach ( IValidator validator in provider.Validators )
					validators.Add( validator );
			if ( !validateForm.Visible )
				validateForm.Show( this );
			validateForm.Activate();
			validateForm.RunTests();
		}

		#endregion

		#region Open/Save Commands

		void buttonOpen_CommandNewPressed( object sender, EventArgs e )
		{
			// SaveModified returning false means the user canceled, and the current asset then
			// stays open.
			if ( AssetProviderHelper.SaveModified( this, "Save Asset" ) )
				ClearAsset();
		}

		void buttonOpen_CommandOpenPressed( object sender, EventArgs e )
		{
			if ( !AssetProviderHelper.SaveModified( this, "Save Asset" ) )
				return;
			openFileDialog.Title = "Open Asset";
			openFileDialog.Filter = ReflectionHelper.GetAttribute<FilterAttribute>( GetType() ).Filter;
			openFileDialog.CheckFileExists = true;
			openFileDialog.FileName = Asset;
			if ( openFileDialog.ShowDialog( this ) == DialogResult.OK )
				SetAsset( openFileDialog.FileName, null );
		}

		void buttonOpen_CommandOpenByFile( object sender, EventArgs e )
		{
			if ( !AssetProviderHelper.SaveModified( this, "Save Asset" ) )
				return;
			OpenVirtualFileForm form = new OpenVirtualFileForm();
			form.FileFilters = ReflectionHelper.GetAttribute<FilterAttribute>( GetType() ).Filter;
			if ( form.ShowDialog( this ) == DialogResult.OK )
			{
				// Only the first file among the selected items is opened; other items are skipped.
				foreach ( IVirtualItem item in form.SelectedItems )
				{
					IVirtualFile virtualFile = item as IVirtualFile;
					if ( virtualFile != null )
					{
						SetAsset( virtualFile.FullPath, null );
						break;
					}
				}
			}
		}

		#endregion

		void AssetViewForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Refusing to save, or a failed save, cancels the form's close and the launcher's
			// close alike.
			if ( !AssetProviderHelper.SaveModified( this, "Save Asset" ) )
				e.Cancel = true;
		}

		void AssetViewForm_FormClosed( object sender, FormClosedEventArgs e )
		{
			// Clearing first tells the linked editors that their parent is gone.
			ClearAsset();
			// The empty document made by ClearAsset is the one disposed here.
			document.Dispose();
			validateForm.Dispose();
			Context.Get<IAssetManager>().Assets.Remove( this );
			Context.Get<INexusLauncher>().NexusLauncherClosing -= AssetViewForm_FormClosing;
		}

		/// <summary>
		/// Creates the controls and wires their events. Each Add menu item is tagged with its
		/// resource type. Double-clicking a tree entry opens its file, as the Open button does. The
		/// Fill splitter is added before the tool strip and status strip, so docking gives those
		/// strips their edges first.
		/// </summary>
		void InitializeComponent()
		{
			toolStrip = new ToolStrip();
			buttonOpen = new ToolStripOpenButton();
			buttonSave = new ToolStripSaveButton();
			buttonAdd = new ToolStripDropDownButton( "Add" );
			buttonRemove = new ToolStripButton( "Remove" );
			buttonOpenAsset = new ToolStripButton( "Open" );
			buttonView = new ToolStripButton( "View" );
			buttonValidate = new ToolStripButton( "Validate" );
			splitter = new SplitterControl();
			treeView = new TreeView();
			propertyGrid = new PropertyGridEx();
			statusStrip = new StatusStrip();
			stripSourceStatus = new ToolStripSourceControlFile();
			openFileDialog = new OpenFileDialog();

			buttonOpen.Text = "Open";
			buttonOpen.ToolTipText = "New or open an asset file";
			buttonOpen.CommandNewPressed += buttonOpen_CommandNewPressed;
			buttonOpen.CommandOpenPressed += buttonOpen_CommandOpenPressed;
			buttonOpen.CommandOpenByFile += buttonOpen_CommandOpenByFile;
			buttonSave.Text = "Save";
			buttonSave.CommandSavePressed += delegate { AssetProviderHelper.Save( this, "Save Asset", SaveMethod.Save ); };
			buttonSave.CommandSaveAsPressed += delegate { AssetProviderHelper.Save( this, "Save Asset", SaveMethod.SaveAs ); };
			foreach ( AssetResourceType type in entryTypes )
				buttonAdd.DropDownItems.Add( ReflectionHelper.GetAttribute<FriendlyNameAttribute>( type ).Name, null, buttonAddType_Click ).Tag = type;
			buttonAdd.ToolTipText = "Add a file to the asset";
			buttonRemove.ToolTipText = "Remove the selected file from the asset";
			buttonRemove.Click += buttonRemove_Click;
			buttonOpenAsset.ToolTipText = "Open the selected file in its editor";
			buttonOpenAsset.Click += buttonOpenAsset_Click;
			buttonView.ToolTipText = "Show the asset in the viewer";
			buttonView.Click += buttonView_Click;
			buttonValidate.ToolTipText = "Validate the asset";
			buttonValidate.Click += buttonValidate_Click;
			toolStrip.Items.AddRange( new ToolStripItem[] { buttonOpen, buttonSave, new ToolStripSeparator(), buttonAdd, buttonRemove,
				new ToolStripSeparator(), buttonOpenAsset, buttonView, buttonValidate } );

			treeView.Dock = DockStyle.Fill;
			treeView.HideSelection = false;
			treeView.AfterSelect += ( sender, e ) => SelectEntry( e.Node.Tag as AssetEntry );
			treeView.NodeMouseDoubleClick += ( sender, e ) => buttonOpenAsset_Click( sender, e );
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.ToolbarVisible = false;
			splitter.Dock = DockStyle.Fill;
			splitter.Panel1.Controls.Add( treeView );
			splitter.Panel2.Controls.Add( propertyGrid );

			stripSourceStatus.Spring = true;
			stripSourceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			stripSourceStatus.DoubleClickEnabled = true;
			statusStrip.Items.Add( stripSourceStatus );

			ClientSize = new System.Drawing.Size( 640, 420 );
			Controls.Add( splitter );
			Controls.Add( toolStrip );
			Controls.Add( statusStrip );
			splitter.SplitterDistance = 300;
			FormClosing += AssetViewForm_FormClosing;
			FormClosed += AssetViewForm_FormClosed;
		}
	}
}
