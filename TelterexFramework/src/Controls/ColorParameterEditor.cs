using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework.Controls
{
	/// <summary>
	/// A label and a swatch that opens a colour dialog; Value is a float[] of red, green, blue and
	/// alpha from 0 to 1 (alpha is kept as it was given; a null value reads as opaque white).
	/// </summary>
	public class ColorParameterEditor : FlowLayoutPanel, IParameterEditor
	{
		readonly Label label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
		readonly Button swatch = new Button { Width = 60, FlatStyle = FlatStyle.Flat };
		float[] color = { 1, 1, 1, 1 };

		public event EventHandler ValueChanged;

		public ColorParameterEditor()
		{
			AutoSize = true;
			WrapContents = false;
			Controls.Add( label );
			Controls.Add( swatch );
			swatch.Click += Swatch_Click;
			Value = null;
		}

		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; label.Text = value; }
		}

		public object Value
		{
			get { return (float[])color.Clone(); }
			set
			{
				float[] values = value as float[];
				color = new float[] { 1, 1, 1, 1 };
				if ( values != null )
					Array.Copy( values, color, Math.Min( values.Length, 4 ) );
				swatch.BackColor = Color.FromArgb( Channel( color[0] ), Channel( color[1] ), Channel( color[2] ) );
			}
		}

		static int Channel( float value )
		{
			return (int)Math.Round( Math.Max( 0, Math.Min( 1, value ) ) * 255 );
		}

		void Swatch_Click( object sender, EventArgs e )
		{
			using ( ColorDialog dialog = new ColorDialog { Color = swatch.BackColor, FullOpen = true } )
			{
				if ( dialog.ShowDialog( this ) != DialogResult.OK )
					return;
				Value = new float[] { dialog.Color.R / 255f, dialog.Color.G / 255f, dialog.Color.B / 255f, color[3] };
			}
			if ( ValueChanged != null )
				ValueChanged( this, EventArgs.Empty );
		}
	}
}
