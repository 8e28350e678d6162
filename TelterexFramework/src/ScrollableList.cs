/*
 * A control that paints a scrollable list of ScrollableItemText rows, each RowHeight pixels high,
 * beside a vertical scroll bar whose Value is the index of the top row. Callers fill Items between
 * BeginUpdate and EndUpdate. EndUpdate drops a selection that has left Items, then reruns the
 * resize logic, which sets the scroll range and shows the bar only when the rows overflow.
 * Painting, clicks and the wheel all turn y into a row index through scrollBar.Value and
 * RowHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework.Scrollables;

namespace Telterex.Framework
{
	/// <summary>A list of rows of equal height; a click selects a row.</summary>
	public class ScrollableList : Control
	{
		const int RowHeight = 20;
		/// <summary>
		/// With SmallChange and LargeChange at 1, Value counts rows, not pixels.
		/// </summary>
		readonly VScrollBar scrollBar = new VScrollBar { Dock = DockStyle.Right, SmallChange = 1, LargeChange = 1 };
		ScrollableItemText selectedItem;
		/// <summary>
		/// Depth of nested BeginUpdate calls; painting is skipped while it is above zero.
		/// </summary>
		int updating;

		public ScrollableList()
		{
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
			Items = new List<ScrollableItemText>();
			scrollBar.ValueChanged += delegate { Invalidate(); };
			Controls.Add( scrollBar );
		}

		[Browsable( false )]
		public List<ScrollableItemText> Items { get; private set; }

		[Browsable( false ), DefaultValue( null )]
		public ScrollableItemText SelectedItem
		{
			get { return selectedItem; }
			set { selectedItem = value; Invalidate(); }
		}

		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			if ( updating > 0 )
				updating--;
			if ( !Items.Contains( selectedItem ) )
				selectedItem = null;
			OnResize( EventArgs.Empty );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			if ( updating > 0 )
				return;
			// Stops at the last item, or at the first row that would start below the control. A
			// height of 50 with Value 3 paints rows 3, 4 and 5 at y 0, 20 and 40.
			for ( int i = scrollBar.Value; i < Items.Count && ( i - scrollBar.Value ) * RowHeight < Height; i++ )
			{
				Rectangle row = new Rectangle( 0, ( i - scrollBar.Value ) * RowHeight, ClientSize.Width - ( scrollBar.Visible ? scrollBar.Width : 0 ), RowHeight );
				if ( Items[i] == selectedItem )
					e.Graphics.FillRectangle( SystemBrushes.GradientInactiveCaption, row );
				Items[i].Draw( e.Graphics, row );
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			// With Value 4, a click at y 45 picks row 4 + 2 = 6. A click below the last item
			// clears the selection.
			int row = scrollBar.Value + e.Y / RowHeight;
			SelectedItem = row < Items.Count ? Items[row] : null;
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			// Only the sign of Delta counts, so each wheel event moves three rows, clamped to
			// 0..Maximum.
			scrollBar.Value = Math.Max( 0, Math.Min( scrollBar.Maximum, scrollBar.Value - Math.Sign( e.Delta ) * 3 ) );
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			// Maximum is the highest top row that still fills the view: 30 items in 200 pixels
			// give 30 - 10 = 20. At least one row counts as visible.
			scrollBar.Maximum = Math.Max( 0, Items.Count - Math.Max( 1, ClientSize.Height / RowHeight ) );
			scrollBar.Visible = scrollBar.Maximum > 0;
			Invalidate();
		}
	}
}
