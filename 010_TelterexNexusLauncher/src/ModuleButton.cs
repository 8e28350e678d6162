using System;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
	/// <summary>
	/// A module's button on its category tab: text from the described type's [DisplayName], image
	/// from its [ImageProvider], tooltip from its [Description]. A click calls the module's
	/// OnClickedModule.
	/// </summary>
	public class ModuleButton : Button
	{
		readonly ToolTip toolTip = new ToolTip();

		public ModuleButton( INexusModule owner, Type describedType )
		{
			Module = owner;
			Text = describedType.GetDisplayName();
			ImageProviderAttribute image = ReflectionHelper.GetAttribute<ImageProviderAttribute>( describedType );
			if ( image != null )
				Image = image.Image;
			toolTip.SetToolTip( this, describedType.GetDescription() );

			Size = new Size( 100, 64 );
			TextImageRelation = TextImageRelation.ImageAboveText;
			FlatStyle = FlatStyle.Flat;
			BackColor = Color.FromArgb( 48, 48, 48 );
			ForeColor = Color.White;
		}

		public INexusModule Module { get; private set; }

		protected override void OnClick( EventArgs e )
		{
			base.OnClick( e );
			Module.OnClickedModule();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				toolTip.Dispose();
			base.Dispose( disposing );
		}
	}
}
