using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telterex.Framework.Controls;
using Telterex.Framework.Scrollables;

namespace Telterex.Framework
{
	/// <summary>
	/// A timeline: a tool strip over the rows of a ScrollableTree on the left and, on the right, a
	/// TimeRulerControl over the key track (TimeTrack) with a horizontal scroll bar.
	/// </summary>
	public class TimeLineControl : UserControl
	{
		readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
		readonly HScrollBar timeScroll = new HScrollBar { Dock = DockStyle.Bottom, SmallChange = 1, LargeChange = 10 };
		bool scrolling;

		public TimeLineControl()
		{
			ToolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
			ScrollableTree = new ScrollableTree { Dock = DockStyle.Fill };
			TimeRuler = new TimeRulerControl { Dock = DockStyle.Top };
			TimeTrack = new TimeTrackControl( ScrollableTree, TimeRuler ) { Dock = DockStyle.Fill };

			split.Panel1.Controls.Add( ScrollableTree );
			split.Panel1.Controls.Add( new Panel { Dock = DockStyle.Top, Height = TimeRuler.Height } );
			split.Panel2.Controls.Add( TimeTrack );
			split.Panel2.Controls.Add( timeScroll );
			split.Panel2.Controls.Add( TimeRuler );
			Controls.Add( split );
			Controls.Add( ToolStrip );

			// The scroll bar counts tenths of a second from the ruler's left edge.
			TimeRuler.ViewChanged += delegate
			{
				if ( scrolling )
					return;
				int tenths = (int)( TimeRuler.StartTime * 10 );
				scrolling = true;
				timeScroll.Maximum = Math.Max( timeScroll.Maximum, tenths + (int)( TimeRuler.VisibleDuration * 10 ) + 100 );
				timeScroll.LargeChange = Math.Max( 1, (int)( TimeRuler.VisibleDuration * 10 ) );
				timeScroll.Value = Math.Min( tenths, timeScroll.Maximum );
				scrolling = false;
			};
			timeScroll.Maximum = 100;
			timeScroll.ValueChanged += delegate
			{
				if ( scrolling )
					return;
				scrolling = true;
				TimeRuler.StartTime = timeScroll.Value / 10f;
				scrolling = false;
			};
		}

		[Browsable( false )]
		public ToolStrip ToolStrip { get; private set; }
		[Browsable( false )]
		public ScrollableTree ScrollableTree { get; private set; }
		[Browsable( false )]
		public TimeRulerControl TimeRuler { get; private set; }
		[Browsable( false )]
		public TimeTrackControl TimeTrack { get; private set; }

		/// <summary>Keys may be moved.</summary>
		[DefaultValue( false )]
		public bool AllowEdit
		{
			get { return TimeTrack.AllowEdit; }
			set { TimeTrack.AllowEdit = value; }
		}

		/// <summary>Width of the rows' panel; 0 or less (no stored setting yet) keeps the current one.</summary>
		public int SplitterDistance
		{
			get { return split.SplitterDistance; }
			set { if ( value > 0 ) split.SplitterDistance = value; }
		}

		/// <summary>Keys are dragged in time only, so the constraints are recorded and nothing more.</summary>
		[DefaultValue( false )]
		public bool HorizontalConstraint { get; set; }

		[DefaultValue( false )]
		public bool VerticalConstraint { get; set; }
	}
}
