using System.ComponentModel;
using Telterex.Framework;
using Telterex.Nexus.Launcher;
using Civ5NexusModes.Resources;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>The Assets tab button that opens a new Asset View.</summary>
	[DisplayName( "Asset View" ), ImageProvider( typeof( ResourceTag ), "assetview.png" ), Description( "View and modify asset descriptions (.fxsxml)" )]
	public class AssetViewModule : INexusModule
	{
		public AssetViewModule()
		{
			Button = new ModuleButton( this, GetType() );
		}

		/// <summary>Each click opens a new, empty Asset View.</summary>
		public void OnClickedModule()
		{
			new AssetViewForm().ShowIt();
		}

		public ModuleButton Button { get; private set; }
		public INexusCategory Category { get; set; }
	}
}
