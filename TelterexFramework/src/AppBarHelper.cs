using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Docks forms to an edge of a monitor's work area, as application bars: a bar is Size.Width
	/// wide at the left or right edge (full height) or Size.Height high at the top or bottom
	/// (full width), and is put back there when it is moved or resized.
	/// </summary>
	public class AppBarHelper
	{
		public enum AppDockStyle
		{
			Left,
			Top,
			Right,
			Bottom,
		}

		public class AppBar
		{
			internal AppBar( Form form, AppDockStyle dockStyle, Size size, int monitorIndex )
			{
				Form = form;
				DockStyle = dockStyle;
				Size = size;
				MonitorIndex = monitorIndex;
			}

			public Form Form { get; private set; }
			public AppDockStyle DockStyle { get; private set; }
			public Size Size { get; private set; }
			public int MonitorIndex { get; private set; }

			/// <summary>The bar's bounds at its edge of the monitor's work area.</summary>
			public Rectangle DockBounds
			{
				get
				{
					Screen[] screens = Screen.AllScreens;
					Rectangle area = screens[Math.Max( 0, Math.Min( MonitorIndex, screens.Length - 1 ) )].WorkingArea;
					int width = Math.Max( Size.Width, Form.MinimumSize.Width );
					int height = Math.Max( Size.Height, Form.MinimumSize.Height );
					switch ( DockStyle )
					{
						case AppDockStyle.Left: return new Rectangle( area.Left, area.Top, width, area.Height );
						case AppDockStyle.Right: return new Rectangle( area.Right - width, area.Top, width, area.Height );
						case AppDockStyle.Top: return new Rectangle( area.Left, area.Top, area.Width, height );
						default: return new Rectangle( area.Left, area.Bottom - height, area.Width, height );
					}
				}
			}

			bool updating;

			public void UpdatePosition()
			{
				if ( updating )
					return;
				updating = true;
				Form.Bounds = DockBounds;
				updating = false;
			}

			internal void OnFormMoved( object sender, EventArgs e )
			{
				if ( Form.WindowState == FormWindowState.Normal )
					UpdatePosition();
			}
		}

		readonly List<AppBar> bars = new List<AppBar>();

		public AppBar Add( Form form, AppDockStyle dockStyle, Size size, int monitorIndex )
		{
			Remove( form );
			AppBar bar = new AppBar( form, dockStyle, size, monitorIndex );
			bars.Add( bar );
			form.Move += bar.OnFormMoved;
			form.Resize += bar.OnFormMoved;
			return bar;
		}

		/// <summary>Undocks the form; nothing happens when it is not docked.</summary>
		public void Remove( Form form )
		{
			AppBar bar = Find( form );
			if ( bar == null )
				return;
			form.Move -= bar.OnFormMoved;
			form.Resize -= bar.OnFormMoved;
			bars.Remove( bar );
		}

		public AppBar Find( Form form )
		{
			return bars.Find( b => b.Form == form );
		}
	}
}
