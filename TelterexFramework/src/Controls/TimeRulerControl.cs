/*
 * Maps time to pixels with two values, the time at the left edge and pixelsPerSecond, which
 * XToTime and TimeToX invert for each other. Every change of the current time, range or view goes
 * through Changed, which repaints and raises ViewChanged so a companion control such as the key
 * track can repaint in step. Painting picks a label step from the zoom, draws labelled marks with
 * nine minor ticks between them, then the current-time line. Mouse presses and drags set
 * CurrentTime.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework.Controls
{
	/// <summary>
	/// A ruler of seconds with the current time as a red line; a click or drag sets the current
	/// time, the wheel zooms. The range [RangeStart, RangeStart + RangeDuration] is shaded while
	/// TrackRangeVisible is set.
	/// </summary>
	public class TimeRulerControl : Control
	{
		public class TimeRulerEventArgs : EventArgs
		{
			public TimeRulerEventArgs( float time )
			{
				Time = time;
			}

			public float Time { get; private set; }
		}

		float currentTime;
		float rangeStart;
		float rangeDuration;
		bool trackRangeVisible;
		float startTime;
		/// <summary>
		/// Starts at 200 pixels per second; the wheel keeps it within 10 to 2000.
		/// </summary>
		float pixelsPerSecond = 200f;

		public event EventHandler<TimeRulerEventArgs> CurrentTimeChanged;

		/// <summary>The time shown, its left edge or its scale changed.</summary>
		internal event EventHandler ViewChanged;

		public TimeRulerControl()
		{
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
			BackColor = SystemColors.Control;
			Height = 24;
		}

		/// <summary>The current time in seconds, never below 0.</summary>
		public float CurrentTime
		{
			get { return currentTime; }
			set
			{
				value = Math.Max( 0f, value );
				// Equal values return early, so setting the same time neither repaints nor raises
				// CurrentTimeChanged.
				if ( value == currentTime )
					return;
				currentTime = value;
				Changed();
				CurrentTimeChanged?.Invoke( this, new TimeRulerEventArgs( currentTime ) );
			}
		}

		public float RangeStart
		{
			get { return rangeStart; }
			set { rangeStart = value; Changed(); }
		}

		public float RangeDuration
		{
			get { return rangeDuration; }
			set { rangeDuration = value; Changed(); }
		}

		public bool TrackRangeVisible
		{
			get { return trackRangeVisible; }
			set { trackRangeVisible = value; Changed(); }
		}

		/// <summary>The time at the left edge.</summary>
		internal float StartTime
		{
			get { return startTime; }
			set { startTime = Math.Max( 0f, value ); Changed(); }
		}

		internal float VisibleDuration
		{
			get { return Width / pixelsPerSecond; }
		}

		/// <summary>Scrolls so that the current time is shown.</summary>
		public void EnsureVisible()
		{
			if ( currentTime < startTime || currentTime > startTime + VisibleDuration )
				StartTime = currentTime - VisibleDuration / 4;
		}

		public float XToTime( int x )
		{
			return startTime + x / pixelsPerSecond;
		}

		internal int TimeToX( float time )
		{
			// Rounds to the nearest pixel; times before the left edge give negative x, off the
			// control.
			return (int)Math.Round( ( time - startTime ) * pixelsPerSecond );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			Graphics g = e.Graphics;
			if ( trackRangeVisible )
				g.FillRectangle( Brushes.LightSteelBlue, TimeToX( rangeStart ), 0, TimeToX( rangeStart + rangeDuration ) - TimeToX( rangeStart ), Height );
			// Labels every 0.1 s from 400 px/s, every second from 40, else every 10 s, so labels
			// stay at least 40 pixels apart.
			float step = pixelsPerSecond >= 400 ? 0.1f : pixelsPerSecond >= 40 ? 1f : 10f;
			// Starts at the step at or before the left edge and runs past the right edge; e.g. a
			// left edge of 2.35 with step 1 starts the labels at 2.
			for ( int i = (int)( startTime / step ); XToTime( 0 ) + VisibleDuration >= i * step; i++ )
			{
				int x = TimeToX( i * step );
				g.DrawLine( SystemPens.ControlDark, x, Height / 2, x, Height );
				TextRenderer.DrawText( g, ( i * step ).ToString( "0.#" ), Font, new Point( x + 2, 0 ), SystemColors.ControlText );
				for ( int j = 1; j < 10; j++ )
				{
					int tick = TimeToX( i * step + j * step / 10 );
					g.DrawLine( SystemPens.ControlDark, tick, Height - 4, tick, Height );
				}
			}
			int now = TimeToX( currentTime );
			g.DrawLine( Pens.Red, now, 0, now, Height );
			g.DrawLine( SystemPens.ControlDark, 0, Height - 1, Width, Height - 1 );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			if ( e.Button == MouseButtons.Left )
				CurrentTime = XToTime( e.X );
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			if ( e.Button == MouseButtons.Left )
				CurrentTime = XToTime( Math.Max( 0, e.X ) );
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			// The time under the mouse is read before the scale changes, then StartTime is solved
			// so it stays under the mouse unless that goes below 0; e.g. x 100 at 200 px/s from
			// start 1 is time 1.5, and zooming to 250 px/s moves the start to 1.1.
			float time = XToTime( e.X );
			pixelsPerSecond = Math.Max( 10f, Math.Min( 2000f, pixelsPerSecond * ( e.Delta > 0 ? 1.25f : 0.8f ) ) );
			StartTime = time - e.X / pixelsPerSecond;
		}

		void Changed()
		{
			Invalidate();
			ViewChanged?.Invoke( this, EventArgs.Empty );
		}
	}
}
