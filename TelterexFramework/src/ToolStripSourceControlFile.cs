using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A status strip label showing the source control state of an asset provider's file; a
	/// double-click enables editing the asset (checking the file out or clearing its read-only flag).
	/// </summary>
	public class ToolStripSourceControlFile : ToolStripStatusLabel
	{
		IAssetProvider provider;

		public IAssetProvider AssetProvider
		{
			set
			{
				provider = value;
				UpdateStatus();
			}
		}

		/// <summary>
		/// Makes the provider's file writable (asking first) and sets EnableEdit; false when the
		/// user refuses or the file cannot be made writable.
		/// </summary>
		public static bool EnableEdit( IAssetProvider provider )
		{
			SourceControlFile file = provider.FileAsset;
			if ( !provider.EnableEdit && file != null )
			{
				file.Refresh();
				if ( file.Controlled && !file.Owner )
				{
					if ( MessageBox.Show( "The file is under source control but is not checked out. Would you like to check out the file?", "Enable Edit", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.No )
						return false;
					try
					{
						file.Checkout();
					}
					catch ( Exception e )
					{
						ErrorHandling.Error( e, ErrorLevel.Severe );
						return false;
					}
				}
				else if ( file.File.Exists && file.File.IsReadOnly )
				{
					if ( MessageBox.Show( "The file is marked as read-only. Would you still like to edit the file?", "Enable Edit", MessageBoxButtons.YesNo, MessageBoxIcon.Information ) == DialogResult.No )
						return false;
					try
					{
						file.File.IsReadOnly = false;
					}
					catch ( Exception e )
					{
						ErrorHandling.Error( e, ErrorLevel.Moderate );
						return false;
					}
				}
			}
			provider.EnableEdit = true;
			return true;
		}

		protected override void OnDoubleClick( EventArgs e )
		{
			base.OnDoubleClick( e );
			if ( provider != null && provider.FileAsset != null && EnableEdit( provider ) )
				UpdateStatus();
		}

		void UpdateStatus()
		{
			SourceControlFile file = provider == null ? null : provider.FileAsset;
			Text = file == null ? "Ready" : file.StatusText + ( provider.EnableEdit ? " (Editing)" : "" );
		}
	}
}
