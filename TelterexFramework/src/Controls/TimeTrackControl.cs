/*
 * Draws and edits keys beside the rows of a ScrollableTree, using the TimeRulerControl's
 * time-to-pixel mapping so marks line up with the ruler; ruler view changes, tree layout changes
 * and selection count changes all repaint it. A press selects the row and updates SelectedKeys
 * from the key under the mouse; a left press on a key while AllowEdit is set records each selected
 * key's starting time, moves shift them all by the same time offset from those starts, and the
 * release ends the drag. Keys the tree reports as removed leave the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telterex.Framework.Scrollables;

namespace Telterex.Framework.Controls
{
	/// <summary>
	/// The key track of a TimeLineControl: beside each row of its tree, the row's keys as marks at
	/// their times (a collapsed row also shows its children's keys). A click selects a key (Ctrl adds
	/// to the selection), a drag moves the selected keys in time while editing is allowed.
	/// </summary>
	public class TimeTrackControl : Control
	{
		/// <summary>
		/// Half the width of a key's diamond in pixels, also the hit tolerance in KeyAt.
		/// </summary>
		const int KeyHalfWidth = 5;
		static readonly Pen selectedPen = new Pen( Color.Black, 2 );

		public delegate void ContextMenuKeyHandler( object sender, ScrollableTree.TreeNode node, EventArgs e );

		readonly ScrollableTree tree;
		readonly TimeRulerControl ruler;
		/// <summary>
		/// Non-null only from a left press that starts a drag until the release; holds each dragged
		/// key's time at the press.
		/// </summary>
		Dictionary<IKey, float> dragTimes;
		int dragX;
		/// <summary>
		/// Whether this drag has changed any time yet, so MovingKey is raised once and
		/// ModifiedAction only after a real move.
		/// </summary>
		bool moved;

		/// <summary>The selected keys are about to move (raised once per drag, before any change).</summary>
		public event EventHandler MovingKey;
		/// <summary>A press on the keys ended.</summary>
		public event EventHandler MovingKeyEnd;
		/// <summary>Keys were moved.</summary>
		public event EventHandler ModifiedAction;
		/// <summary>A right-click on a row (node null below the last row) after selecting the key under the mouse, if any.</summary>
		public event ContextMenuKeyHandler ContextMenuKey;

		internal TimeTrackControl( ScrollableTree tree, TimeRulerControl ruler )
		{
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
			BackColor = SystemColors.Window;
			this.tree = tree;
			this.ruler = ruler;
			SelectedKeys = new ListEvent<IKey>();
			SelectedKeys.ItemCountChanged += delegate { Invalidate(); };
			tree.LayoutChanged += delegate { Invalidate(); };
			// Keeps keys the tree has removed out of the selection, so a later drag or highlight
			// doesn't touch them.
			tree.KeysRemoved += keys => { foreach ( IKey key in keys ) SelectedKeys.Remove( key ); };
			ruler.ViewChanged += delegate { Invalidate(); };
		}

		public ListEvent<IKey> SelectedKeys { get; private set; }

		internal bool AllowEdit { get; set; }

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			Graphics g = e.Graphics;
			if ( ruler.TrackRangeVisible )
			{
				int left = ruler.TimeToX( ruler.RangeStart );
				using ( Brush brush = new SolidBrush( Color.FromArgb( 40, Color.SteelBlue ) ) )
					g.FillRectangle( brush, left, 0, ruler.TimeToX( ruler.RangeStart + ruler.RangeDuration ) - left, Height );
			}
			List<ScrollableTree.TreeNode> rows = tree.Rows;
			// Only rows from TopRow down that start within the control's height are drawn, each
			// RowHeight tall from the top.
			for ( int i = tree.TopRow; i < rows.Count && ( i - tree.TopRow ) * ScrollableTree.RowHeight < Height; i++ )
			{
				int top = ( i - tree.TopRow ) * ScrollableTree.RowHeight;
				g.DrawLine( SystemPens.Control, 0, top + ScrollableTree.RowHeight - 1, Width, top + ScrollableTree.RowHeight - 1 );
				ScrollableItemTree item = rows[i].Item as ScrollableItemTree;
				if ( item != null && item.ShowMarkTime )
				{
					int x = ruler.TimeToX( item.MarkTime );
					g.DrawLine( Pens.Blue, x, top, x, top + ScrollableTree.RowHeight );
				}
				foreach ( IKey key in RowKeys( rows[i] ) )
				{
					int x = ruler.TimeToX( key.Time );
					int middle = top + ScrollableTree.RowHeight / 2;
					// A diamond 10 pixels wide and 12 tall, centred on the key's time in the
					// middle of the row.
					Point[] mark = { new Point( x, middle - KeyHalfWidth - 1 ), new Point( x + KeyHalfWidth, middle ), new Point( x, middle + KeyHalfWidth + 1 ), new Point( x - KeyHalfWidth, middle ) };
					using ( Brush brush = new SolidBrush( key.Color ) )
						g.FillPolygon( brush, mark );
					g.DrawPolygon( SelectedKeys.Contains( key ) ? selectedPen : Pens.DimGray, mark );
				}
			}
			int now = ruler.TimeToX( ruler.CurrentTime );
			g.DrawLine( Pens.Red, now, 0, now, Height );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			Focus();
			ScrollableTree.TreeNode node = tree.NodeAt( e.Y );
			// The row is selected in the tree even when the press misses every key.
			tree.Select( node );
			IKey key = node == null ? null : KeyAt( node, e.X );
			bool control = ( ModifierKeys & Keys.Control ) != 0;
			// Empty space clears the selection unless Ctrl is held; Ctrl with the left button
			// toggles the key; any other press on an unselected key makes it the only selection,
			// while pressing an already selected key keeps the group so it drags together.
			if ( key == null )
			{
				if ( !control )
					SelectedKeys.Clear();
			}
			else if ( control && e.Button == MouseButtons.Left )
			{
				if ( !SelectedKeys.Remove( key ) )
					SelectedKeys.Add( key );
			}
			else if ( !SelectedKeys.Contains( key ) )
			{
				SelectedKeys.Clear();
				SelectedKeys.Add( key );
			}

			if ( e.Button == MouseButtons.Right )
			{
				ContextMenuKey?.Invoke( this, node, EventArgs.Empty );
			}
			else if ( e.Button == MouseButtons.Left && key != null && AllowEdit )
			{
				// Start times are taken from every selected key, not only the one pressed, so the
				// whole selection moves by one offset.
				dragTimes = new Dictionary<IKey, float>();
				foreach ( IKey selected in SelectedKeys )
					dragTimes[selected] = selected.Time;
				dragX = e.X;
				moved = false;
			}
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			// A move at the press's x changes nothing, so a plain click never raises MovingKey or
			// ModifiedAction.
			if ( dragTimes == null || e.X == dragX )
				return;
			if ( !moved )
			{
				moved = true;
				MovingKey?.Invoke( this, EventArgs.Empty );
			}
			// The offset is measured from the press, not the last move, and added to the saved
			// start times, so rounding doesn't build up; e.g. at 200 px/s a 50-pixel drag adds
			// 0.25 s. Each key is clamped at 0 on its own.
			float delta = ruler.XToTime( e.X ) - ruler.XToTime( dragX );
			foreach ( KeyValuePair<IKey, float> drag in dragTimes )
				drag.Key.Time = Math.Max( 0f, drag.Value + delta );
			Invalidate();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			if ( dragTimes == null )
				return;
			dragTimes = null;
			if ( moved )
				ModifiedAction?.Invoke( this, EventArgs.Empty );
			MovingKeyEnd?.Invoke( this, EventArgs.Empty );
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			// Each wheel event scrolls three rows whatever the size of its Delta; a positive Delta
			// scrolls up.
			tree.TopRow -= Math.Sign( e.Delta ) * 3;
		}

		IKey KeyAt( ScrollableTree.TreeNode node, int x )
		{
			// Later keys overwrite earlier hits, so where marks overlap the last one found, which
			// OnPaint draws on top, is picked.
			IKey found = null;
			foreach ( IKey key in RowKeys( node ) )
				if ( Math.Abs( ruler.TimeToX( key.Time ) - x ) <= KeyHalfWidth )
					found = key;
			return found;
		}

		static IEnumerable<IKey> RowKeys( ScrollableTree.TreeNode node )
		{
			ScrollableItemTree item = node.Item as ScrollableItemTree;
			if ( item != null )
				foreach ( IKey key in item.Keys )
					yield return key;
			// A collapsed row gathers its descendants' keys recursively because their rows aren't
			// shown; an expanded row yields only its own.
			if ( !node.Expanded )
				foreach ( ScrollableTree.TreeNode child in node.Children )
					foreach ( IKey key in RowKeys( child ) )
						yield return key;
		}
	}
}
