using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telterex.Framework;
using Telterex.Framework.Layout;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>The .fxsxml editor: lists the assets of one asset description.</summary>
	[DisplayName( "Asset View" )]
	[AssetType( ".fxsxml" )]
	[LayoutWindow( "Asset View" )]
	[Filter( "Asset Files (*.fxsxml)|*.fxsxml|All Files (*.*)|*.*" )]
	public class AssetViewForm : Form, IAssetProvider, ILayoutWindow
	{
		AssetDocument document;
		SourceControlFile file;
		IAssetProvider parentAsset;
		bool modified;
		bool enableEdit;

		public event EventHandler ModifiedChanged;
		public event EventHandler AssetChanged;
		public event EventHandler EnableEditChanged;
		public event EventHandler ParentAssetChanged;

		public object AssetContents { get { return document; } }
		public SourceControlFile FileAsset { get { return file; } }
		public string Asset { get { return file == null ? "" : file.File.FullName; } }
		public string TargetName { get { return Text; } }
		public Form LayoutForm { get { return this; } }

		public IAssetProvider ParentAsset
		{
			get { return parentAsset; }
			set { parentAsset = value; ParentAssetChanged?.Invoke( this, EventArgs.Empty ); }
		}

		public bool Modified
		{
			get { return modified; }
			set { modified = value; ModifiedChanged?.Invoke( this, EventArgs.Empty ); }
		}

		public bool EnableEdit
		{
			get { return enableEdit; }
			set { enableEdit = value; EnableEditChanged?.Invoke( this, EventArgs.Empty ); }
		}

		public void SetAsset( string asset, IAssetProvider parentAsset )
		{
			file = new SourceControlFile( asset );
			document = new AssetDocument( new XmlDoc( asset ) );
			ParentAsset = parentAsset;
			AssetChanged?.Invoke( this, EventArgs.Empty );
		}

		public void ClearAsset()
		{
		}

		public void Reload()
		{
		}

		public void Save()
		{
		}

		public void SaveAs( string file )
		{
		}

		public void ShowIt()
		{
			Show();
		}
	}
}
