/*
 * Provides the built-in launcher category. Its constructor fills a module factory with makers for
 * three browser forms. When its settings are shown in a property grid, the grid edits the
 * NexusSettings object shared through Context, and each property change reapplies those settings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
	[DisplayName( "Nexus" )]
	[Description( "Common Nexus modules for all categories" )]
	class NexusCategoryMain : INexusCategory, IPropertyGridDescriptor
	{
		#region IPropertyGridDescriptor

		public void OnEnterDescriptor( PropertyGrid propertyGrid )
		{
			propertyGrid.SelectedObject = Context.Get<NexusSettings>();
		}

		public void OnPropertyChanged( PropertyGrid propertyGrid, PropertyValueChangedEventArgs e )
		{
			NexusSettings settings = Context.Get<NexusSettings>();
			// When docked, the launcher's current bounds are stored as its location before
			// ApplySettings runs; otherwise the location is left as edited in the grid.
			if ( settings.DockToWorkspace )
			{
				settings.LauncherLocation = Context.Get<NexusLauncher>().Bounds;
			}

			settings.ApplySettings();
		}

		#endregion

		#region	=============== Construction ===============

		public NexusCategoryMain()
		{
			this.ModuleFactory = new ModuleFactory();
			// Each maker hands this category to the module it makes, so every module built from
			// this factory reports this object as its Category.
			this.ModuleFactory.Add( new NexusModuleMaker<AssetBrowserForm>( this ) );
			this.ModuleFactory.Add( new NexusModuleMaker<ExceptionBrowserForm>( this ) );

			this.ModuleFactory.Add( new NexusModuleMaker<ScriptBrowserForm>( this ) );
		}

		#endregion

		#region	=== ICategory Implementations ===

		public void OnNexusAttach( NexusContextEventArgs e )
		{
		}

		public void OnNexusDetach()
		{
		}

		public ModuleFactory ModuleFactory { get; private set; }

		#endregion
	}
}
