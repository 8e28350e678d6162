/*
 * Holds the plug-in types that the launcher finds next to it when the tests start it. TestCategory
 * adds two modules, Zeta and then Alpha. DisabledCategory inherits them but is marked disabled.
 * TestAssetEditor handles .testasset files and records each path it is given in the static Opened
 * list, which the launcher and module tests check after opening an asset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Nexus;
using Telterex.Nexus.Launcher;

namespace Telterex.Tests.Launcher
{
	// Plug-ins found beside the launcher when the tests start it from tests/bin.

	[DisplayName( "Test Category" )]
	public class TestCategory : INexusCategory
	{
		public TestCategory()
		{
			ModuleFactory = new ModuleFactory();
			// Zeta is added before Alpha on purpose, so only the launcher's sort by text can put
			// Alpha first.
			ModuleFactory.Add( new NexusModuleMaker<ZetaModule>( this ) );
			ModuleFactory.Add( new NexusModuleMaker<AlphaModule>( this ) );
		}

		public void OnNexusAttach( NexusContextEventArgs e ) { }
		public void OnNexusDetach() { }
		public ModuleFactory ModuleFactory { get; private set; }
	}

	/// <summary>
	/// The only difference from TestCategory is the DisableCategory attribute, so any tab missing
	/// for it comes from that attribute alone.
	/// </summary>
	[DisplayName( "Disabled Category" ), DisableCategory( Disabled = true )]
	public class DisabledCategory : TestCategory
	{
	}

	[DisplayName( "Zeta" )]
	public class ZetaModule : INexusModule
	{
		/// <summary>
		/// GetType() returns the runtime type, so AlphaModule, which inherits this constructor,
		/// builds its button from AlphaModule and shows "Alpha".
		/// </summary>
		public ZetaModule() { Button = new ModuleButton( this, GetType() ); }
		public void OnClickedModule() { }
		public ModuleButton Button { get; private set; }
		public INexusCategory Category { get; set; }
	}

	[DisplayName( "Alpha" )]
	public class AlphaModule : ZetaModule
	{
	}

	/// <summary>An editor for *.testasset files that records what it was asked to open.</summary>
	[AssetType( ".testasset" )]
	public class TestAssetEditor : IAssetProvider
	{
		/// <summary>
		/// A static list shared by every test; the tests check it with Contains rather than exact
		/// contents, and SetAsset adds to it under a lock on the list itself.
		/// </summary>
		public static readonly List<string> Opened = new List<string>();

		/// <summary>
		/// Each call records the path before storing it as Asset, which TargetName also returns.
		/// </summary>
		public void SetAsset( string asset, IAssetProvider parentAsset ) { lock ( Opened ) Opened.Add( asset ); Asset = asset; }
		public string Asset { get; private set; }
		public string TargetName { get { return Asset; } }
		public SourceControlFile FileAsset { get { return null; } }
		public void ShowIt() { }
		public object AssetContents { get { return null; } }
		public bool Modified { get; set; }
		public bool EnableEdit { get; set; }
		public IAssetProvider ParentAsset { get; set; }
		public void ClearAsset() { }
		public void Reload() { }
		public void Save() { }
		public void SaveAs( string file ) { }
		public event EventHandler ModifiedChanged;
		public event EventHandler AssetChanged;
		public event EventHandler EnableEditChanged;
		public event EventHandler ParentAssetChanged;
	}
}
