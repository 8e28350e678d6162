using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A slider that pops up at a screen point to pick a value between a minimum and a maximum in a
	/// number of steps; CurrentValueChanged follows the slider, and the popup closes when it loses focus.
	/// </summary>
	public class PopupSlider
	{
		public delegate void PopupSliderHandler( object sender, PopupSliderEventArgs e );

		public class PopupSliderEventArgs : EventArgs
		{
			public PopupSliderEventArgs( float current )
			{
				Current = current;
			}

			public float Current { get; private set; }
		}

		public event PopupSliderHandler CurrentValueChanged;

		public void ShowPopup( int x, int y, float min, float max, float value, int steps )
		{
			Form popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, TopMost = true };
			TrackBar bar = new TrackBar { Dock = DockStyle.Fill, Minimum = 0, Maximum = steps, TickStyle = TickStyle.None };
			bar.Value = Math.Max( 0, Math.Min( steps, (int)Math.Round( ( value - min ) / ( max - min ) * steps ) ) );
			bar.ValueChanged += ( s, e ) =>
			{
				if ( CurrentValueChanged != null )
					CurrentValueChanged( this, new PopupSliderEventArgs( min + ( max - min ) * bar.Value / steps ) );
			};
			popup.Controls.Add( bar );
			popup.Deactivate += ( s, e ) => popup.Close();
			popup.Bounds = new Rectangle( x, y, 160, 45 );
			popup.Show();
			popup.Activate();
		}
	}
}
