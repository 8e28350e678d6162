/*
 * Saves the visible windows under a key of HKEY_CURRENT_USER and reopens them later. Save writes
 * one string value per window, named by its position "0", "1", "2" and so on, holding the layout
 * name, the bounds and the asset joined by '|'. Restore reads the values in numeric name order and
 * makes each window through the maker whose type has that layout name. It then sets the asset,
 * shows the window and applies the bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Telterex.Framework.Layout
{
	/// <summary>
	/// Keeps the open windows of the types in LayoutFactory: Save stores each one's layout name,
	/// bounds and asset under a registry key, Restore opens them again with those.
	/// </summary>
	public class LayoutManager : ILayoutManager
	{
		public LayoutManager()
		{
			LayoutFactory = new List<IMaker>();
		}

		public List<IMaker> LayoutFactory { get; private set; }

		public void Save( string keyPath )
		{
			// The old subtree is deleted first, so a save with fewer windows leaves no stale
			// entries behind; false means a missing key is not an error.
			Registry.CurrentUser.DeleteSubKeyTree( keyPath, false );
			using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( keyPath ) )
			{
				int index = 0;
				// Only visible forms whose exact type has a maker are saved, because Restore can
				// recreate only those.
				foreach ( ILayoutWindow window in Application.OpenForms.OfType<ILayoutWindow>().Where( w => w.LayoutForm.Visible && LayoutFactory.Any( m => m.Type == w.GetType() ) ).ToArray() )
				{
					IAssetProvider provider = window as IAssetProvider;
					// Example value: "Editor|10, 20, 800, 600|a.xml". A window without
					// IAssetProvider stores an empty asset.
					key.SetValue( ( index++ ).ToString(), string.Join( "|", Name( window.GetType() ),
						TypeDescriptor.GetConverter( typeof( Rectangle ) ).ConvertToInvariantString( window.LayoutForm.Bounds ), provider != null ? provider.Asset : "" ) );
				}
			}
		}

		/// <summary>A window whose type or asset is gone is reported and skipped.</summary>
		public void Restore( string keyPath )
		{
			using ( RegistryKey key = Registry.CurrentUser.OpenSubKey( keyPath ) )
			{
				if ( key == null )
					return;
				// Names are sorted as numbers, so "10" comes after "9" and the windows reopen in
				// the order they were saved.
				foreach ( string name in key.GetValueNames().OrderBy( n => int.Parse( n ) ) )
				{
					// Splitting into at most three parts keeps an asset path that contains '|'
					// whole in entry[2].
					string[] entry = ( (string)key.GetValue( name ) ).Split( new[] { '|' }, 3 );
					try
					{
						// First throws when no maker has that name; the catch below reports the
						// entry and goes on to the next.
						ILayoutWindow window = (ILayoutWindow)LayoutFactory.First( m => Name( m.Type ) == entry[0] ).Make();
						IAssetProvider provider = window as IAssetProvider;
						if ( provider != null && entry[2].Length > 0 )
							provider.SetAsset( entry[2], null );
						if ( provider != null )
							provider.ShowIt();
						else
							window.LayoutForm.Show();
						window.LayoutForm.Bounds = (Rectangle)TypeDescriptor.GetConverter( typeof( Rectangle ) ).ConvertFromInvariantString( entry[1] );
					}
					catch ( Exception e )
					{
						ErrorHandling.Error( e, "Cannot restore the window " + entry[0] + " " + entry[2], ErrorLevel.Warning );
					}
				}
			}
		}

		/// <summary>
		/// Save and Restore both match on this name: the [LayoutWindow] name if the type has one,
		/// else the plain type name.
		/// </summary>
		static string Name( Type type )
		{
			LayoutWindowAttribute attribute = (LayoutWindowAttribute)Attribute.GetCustomAttribute( type, typeof( LayoutWindowAttribute ) );
			return attribute != null ? attribute.Name : type.Name;
		}
	}
}
