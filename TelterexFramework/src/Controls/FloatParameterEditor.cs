/*
 * Edits a vector of floats as a row of number boxes after a label. ElementCount rebuilds the
 * boxes, Value reads them as a float[] and writes them with clamping, and ValueChanged fires only
 * for user edits because the setting flag mutes the boxes' events while Value is written.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Telterex.Framework.Controls
{
	/// <summary>A label and one number box per element; Value is a float[] of ElementCount (a null or short value reads as zeros).</summary>
	public class FloatParameterEditor : FlowLayoutPanel, IParameterEditor
	{
		readonly Label label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
		NumericUpDown[] boxes = new NumericUpDown[0];
		bool setting;

		public event EventHandler ValueChanged;

		public FloatParameterEditor()
		{
			AutoSize = true;
			WrapContents = false;
			Controls.Add( label );
			ElementCount = 1;
		}

		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; label.Text = value; }
		}

		public int ElementCount
		{
			get { return boxes.Length; }
			set
			{
				foreach ( NumericUpDown box in boxes )
					Controls.Remove( box );
				// Counts below 1 still get one box; the new boxes start at 0, so values set
				// earlier are lost.
				boxes = Enumerable.Range( 0, Math.Max( value, 1 ) ).Select( i => new NumericUpDown { Width = 60, DecimalPlaces = 3, Increment = 0.1m, Minimum = -100000, Maximum = 100000 } ).ToArray();
				foreach ( NumericUpDown box in boxes )
				{
					box.ValueChanged += Box_ValueChanged;
					Controls.Add( box );
				}
			}
		}

		public object Value
		{
			get { return boxes.Select( box => (float)box.Value ).ToArray(); }
			set
			{
				// A single float is taken as a one-element array; e.g. 2.5f into three boxes gives
				// 2.5, 0, 0.
				float[] values = value as float[] ?? ( value is float ? new[] { (float)value } : new float[0] );
				setting = true;
				for ( int i = 0; i < boxes.Length; i++ )
					boxes[i].Value = i < values.Length ? Math.Max( boxes[i].Minimum, Math.Min( boxes[i].Maximum, (decimal)values[i] ) ) : 0;
				setting = false;
			}
		}

		void Box_ValueChanged( object sender, EventArgs e )
		{
			if ( !setting && ValueChanged != null )
				ValueChanged( this, EventArgs.Empty );
		}
	}
}
