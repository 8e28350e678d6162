using System.Windows.Forms;

namespace Telterex.Framework
{
	public enum SaveMethod
	{
		Save,
		SaveAs,
	}

	/// <summary>The save prompts shared by the asset editors.</summary>
	public static class AssetProviderHelper
	{
		/// <summary>
		/// Offers to save a modified asset (Yes/No/Cancel). False when the user cancels or the save
		/// leaves the asset modified, so the caller keeps it open.
		/// </summary>
		public static bool SaveModified( IAssetProvider provider, string caption )
		{
			if ( !provider.Modified )
				return true;
			DialogResult result = MessageBox.Show( provider.TargetName + " has been modified. Save changes?", caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
			if ( result == DialogResult.Cancel )
				return false;
			if ( result == DialogResult.Yes )
				Save( provider, caption, SaveMethod.Save );
			return result == DialogResult.No || !provider.Modified;
		}

		/// <summary>Saves every open asset that is modified (see Save).</summary>
		public static void SaveAll( object sender, string caption )
		{
			foreach ( IAssetProvider provider in Context.Get<IAssetManager>().Assets.ToArray() )
				if ( provider.Modified )
					Save( provider, caption, SaveMethod.Save );
		}

		/// <summary>Saves to the asset's file; SaveAs, or an asset without a file, asks for a path first (filter from the provider's [Filter]).</summary>
		public static void Save( IAssetProvider provider, string caption, SaveMethod method )
		{
			if ( method == SaveMethod.Save && !string.IsNullOrEmpty( provider.Asset ) )
			{
				provider.Save();
				return;
			}
			using ( SaveFileDialog dialog = new SaveFileDialog() )
			{
				FilterAttribute filter = ReflectionHelper.GetAttribute<FilterAttribute>( provider.GetType() );
				dialog.Title = caption;
				dialog.Filter = filter != null ? filter.Filter : "All Files (*.*)|*.*";
				dialog.FileName = provider.Asset;
				if ( dialog.ShowDialog() == DialogResult.OK )
					provider.SaveAs( dialog.FileName );
			}
		}
	}
}
