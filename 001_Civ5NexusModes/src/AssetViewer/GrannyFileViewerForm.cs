/*
 * Shows a model file read-only: SetAsset loads it through the registered IGrannyFileLoader, and
 * Fill rebuilds a tree of its meshes, models, each model's skeleton with its bones, animations and
 * materials, where every item node carries its item as Tag. Selecting a node puts that Tag in the
 * property grid, so caption nodes, which have no Tag, empty it. The form is in the asset manager's
 * list from construction until it closes. Every load, clear or reload ends in Fill, which retitles
 * the window and raises AssetChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>
	/// The model-file (.gr2) viewer: the meshes, models, skeleton bones, animations and materials of the file as the
	/// animation library loads it, in a tree, the selected one in a read-only property grid.
	/// </summary>
	[DisplayName( "Model File Viewer" )]
	[AssetType( ".gr2" )]
	[Filter( "Model Files (*.gr2)|*.gr2|All Files (*.*)|*.*" )]
	public class GrannyFileViewerForm : Form, IAssetProvider
	{
		IGrannyFile grannyFile;
		SourceControlFile file;
		IAssetProvider parentAsset;

		SplitterControl splitter;
		TreeView treeView;
		PropertyGridEx propertyGrid;

		public event EventHandler AssetChanged;
		public event EventHandler ParentAssetChanged;

		/// <summary>Never raised: the viewer neither modifies nor edits the file.</summary>
		public event EventHandler ModifiedChanged { add { } remove { } }
		public event EventHandler EnableEditChanged { add { } remove { } }

		public GrannyFileViewerForm()
		{
			splitter = new SplitterControl();
			treeView = new TreeView();
			propertyGrid = new PropertyGridEx();
			treeView.Dock = DockStyle.Fill;
			// Keeps the selected node highlighted while focus is in the property grid.
			treeView.HideSelection = false;
			treeView.AfterSelect += ( sender, e ) => propertyGrid.SelectedObject = e.Node.Tag;
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.ToolbarVisible = false;
			propertyGrid.ReadOnly = true;
			splitter.Dock = DockStyle.Fill;
			splitter.Panel1.Controls.Add( treeView );
			splitter.Panel2.Controls.Add( propertyGrid );
			ClientSize = new System.Drawing.Size( 600, 420 );
			Controls.Add( splitter );
			splitter.SplitterDistance = 300;
			Text = TargetName;

			// Registered while open.
			Context.Get<IAssetManager>().Assets.Add( this );
			// Clears before unregistering, so the loaded file is disposed and ParentAssetChanged
			// and AssetChanged fire while the form is still listed.
			FormClosed += delegate
			{
				ClearAsset();
				Context.Get<IAssetManager>().Assets.Remove( this );
			};
		}

		/// <summary>The loaded IGrannyFile, or null.</summary>
		public object AssetContents
		{
			get { return grannyFile; }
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
			get { return StringHelper.GetAssetTitle( Asset, "Model File Viewer" ); }
		}

		public IAssetProvider ParentAsset
		{
			get { return parentAsset; }
			set
			{
				parentAsset = value;
				if ( ParentAssetChanged != null )
					ParentAssetChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>The viewer changes nothing, so the file is never modified.</summary>
		public bool Modified
		{
			get { return false; }
			set { }
		}

		public bool EnableEdit
		{
			get { return false; }
			set { }
		}

		/// <summary>A file that cannot be loaded is reported and leaves the viewer empty.</summary>
		public void SetAsset( string asset, IAssetProvider parentAsset )
		{
			// ClearAsset already runs Fill, so AssetChanged listeners see the empty viewer once
			// before the new file's contents.
			ClearAsset();
			try
			{
				grannyFile = Context.Get<IGrannyFileLoader>().LoadGrannyFile( asset );
				file = new SourceControlFile( asset );
			}
			catch ( Exception e )
			{
				ExceptionLogger.Log( e, "Error loading model file: " + asset );
				MessageBox.Show( "Error loading model file, check the error log", "Open Model File", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			// Set even when loading failed, so the viewer stays linked to its parent while showing
			// an empty tree.
			ParentAsset = parentAsset;
			Fill();
		}

		public void ClearAsset()
		{
			if ( grannyFile != null )
				grannyFile.Dispose();
			grannyFile = null;
			file = null;
			ParentAsset = null;
			Fill();
		}

		public void Reload()
		{
			// The arguments are read before SetAsset clears file and parentAsset, so the same path
			// and parent are loaded again.
			SetAsset( Asset, ParentAsset );
		}

		public void Save()
		{
			grannyFile.Save();
		}

		public void SaveAs( string asset )
		{
			// The new name goes on the loaded file before Save, and file is replaced so Asset and
			// the title name the new path.
			grannyFile.Filename = asset;
			file = new SourceControlFile( asset );
			Save();
			Text = TargetName;
		}

		public void ShowIt()
		{
			Show();
			WindowState = FormWindowState.Normal;
			Activate();
		}

		void Fill()
		{
			treeView.BeginUpdate();
			treeView.Nodes.Clear();
			// Cleared before the rebuild so the grid does not keep showing an item of the previous
			// file.
			propertyGrid.SelectedObject = null;
			if ( grannyFile != null )
			{
				Add( "Meshes", grannyFile.Meshes, mesh => ( (IGrannyMesh)mesh ).Name );
				Add( "Models", grannyFile.Models, model => ( (IGrannyModel)model ).Name );
				TreeNode bones = treeView.Nodes.Add( "Skeleton Bones" );
				// Models without a skeleton add nothing under Skeleton Bones; each skeleton node
				// carries the skeleton, and its children carry the bones.
				foreach ( IGrannyModel model in grannyFile.Models )
				{
					if ( model.Skeleton == null )
						continue;
					TreeNode skeleton = bones.Nodes.Add( model.Skeleton.Name );
					skeleton.Tag = model.Skeleton;
					foreach ( IGrannyBone bone in model.Skeleton.Bones )
						skeleton.Nodes.Add( bone.Name ).Tag = bone;
				}
				Add( "Animations", grannyFile.Animations, animation => ( (IGrannyAnimation)animation ).Name );
				Add( "Materials", grannyFile.Materials, material => ( (IGrannyMaterial)material ).Name );
				treeView.ExpandAll();
			}
			treeView.EndUpdate();
			Text = TargetName;
			if ( AssetChanged != null )
				AssetChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// One caption node per group, with a child for each item captioned by name(item) and
		/// tagged with the item; an empty collection leaves the caption childless.
		/// </summary>
		void Add( string caption, IEnumerable items, Func<object, string> name )
		{
			TreeNode group = treeView.Nodes.Add( caption );
			foreach ( object item in items )
				group.Nodes.Add( name( item ) ).Tag = item;
		}
	}
}
