using System;
using System.Windows.Forms;

namespace Telterex.Framework.Controls
{
	/// <summary>
	/// A label, a file name box and a browse button; Value is the texture's file name. A change
	/// counts when Enter is pressed, the box is left or a file is picked.
	/// </summary>
	public class TextureParameterEditor : FlowLayoutPanel, IParameterEditor
	{
		readonly Label label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
		readonly TextBox file = new TextBox { Width = 180 };
		readonly Button browse = new Button { Text = "...", Width = 30 };
		string value = "";

		public event EventHandler ValueChanged;

		public TextureParameterEditor()
		{
			AutoSize = true;
			WrapContents = false;
			Controls.Add( label );
			Controls.Add( file );
			Controls.Add( browse );
			file.Leave += delegate { Commit(); };
			file.KeyDown += ( sender, e ) => { if ( e.KeyCode == Keys.Enter ) Commit(); };
			browse.Click += Browse_Click;
		}

		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; label.Text = value; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value as string ?? ""; file.Text = this.value; }
		}

		void Commit()
		{
			if ( file.Text == value )
				return;
			value = file.Text;
			if ( ValueChanged != null )
				ValueChanged( this, EventArgs.Empty );
		}

		void Browse_Click( object sender, EventArgs e )
		{
			using ( OpenFileDialog dialog = new OpenFileDialog { Filter = "Textures (*.dds;*.tga;*.png)|*.dds;*.tga;*.png|All files (*.*)|*.*", FileName = value } )
			{
				if ( dialog.ShowDialog( this ) != DialogResult.OK )
					return;
				file.Text = dialog.FileName;
			}
			Commit();
		}
	}
}
