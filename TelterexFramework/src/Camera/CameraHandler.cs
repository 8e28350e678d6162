using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework.Camera
{
	/// <summary>
	/// Drives a CameraState from the mouse over a view: left drag orbits, right or middle drag pans,
	/// the wheel zooms; resizing the view sets the aspect.
	/// </summary>
	public class CameraHandler
	{
		readonly Control view;
		readonly CameraState state;
		Point last;
		MouseButtons dragging;

		public CameraHandler( Control view, CameraState state )
		{
			this.view = view;
			this.state = state;
			view.MouseDown += ( s, e ) => { dragging = e.Button; last = e.Location; view.Focus(); };
			view.MouseUp += ( s, e ) => dragging = MouseButtons.None;
			view.MouseMove += OnMouseMove;
			view.MouseWheel += ( s, e ) => state.Zoom( e.Delta > 0 ? 0.9f : 1 / 0.9f );
			view.Resize += ( s, e ) => state.SetViewport( view.ClientSize.Width, view.ClientSize.Height );
			state.SetViewport( view.ClientSize.Width, view.ClientSize.Height );
		}

		void OnMouseMove( object sender, MouseEventArgs e )
		{
			float dx = e.X - last.X, dy = e.Y - last.Y;
			last = e.Location;
			if ( dragging == MouseButtons.Left )
				state.Orbit( -dx * 0.01f, dy * 0.01f );
			else if ( dragging == MouseButtons.Right || dragging == MouseButtons.Middle )
				state.Pan( -dx * 0.002f, dy * 0.002f );
		}
	}
}
