/*
 * A control that shows a tree of TreeNodes, each wrapping an IScrollableItem, as a flat list of
 * 20-pixel rows, indented 14 pixels per level. Rows is rebuilt from Root on each access by walking
 * the expanded nodes. A vertical scroll bar's Value is the index of the top row. Add, ExpandNode,
 * Clear, EndUpdate, resizing and scrolling all end in Changed, which resets the scroll range,
 * repaints and raises LayoutChanged unless BeginUpdate calls are outstanding. Keys that leave a
 * ScrollableItemTree, and all keys on Clear, are reported through KeysRemoved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.Framework.Scrollables
{
	/// <summary>
	/// A tree of rows of equal height with one selected row; a click on the box left of a row with
	/// children expands or collapses it.
	/// </summary>
	public class ScrollableTree : Control
	{
		/// <summary>
		/// Row height in pixels; every y-to-row conversion divides by it.
		/// </summary>
		internal const int RowHeight = 20;
		const int Indent = 14;

		public delegate void TreeNodeEventHandler( object sender, TreeNodeEventArgs e );

		public class TreeNodeEventArgs : EventArgs
		{
			public TreeNodeEventArgs( TreeNode node )
			{
				Node = node;
			}

			public TreeNode Node { get; private set; }
		}

		public class TreeNodeCollection : List<TreeNode>
		{
		}

		public class TreeNode
		{
			/// <summary>
			/// Null until ExpandNode sets it. While it is null, Expanded falls back to Visible on a
			/// ScrollableItemTree item, and to false for any other item.
			/// </summary>
			internal bool? expanded;

			internal TreeNode( IScrollableItem item, TreeNode parent )
			{
				Item = item;
				Parent = parent;
				Children = new TreeNodeCollection();
			}

			public IScrollableItem Item { get; private set; }
			public TreeNode Parent { get; private set; }
			public TreeNodeCollection Children { get; private set; }

			internal bool Expanded
			{
				get { return expanded ?? ( Item is ScrollableItemTree && ( (ScrollableItemTree)Item ).Visible ); }
			}

			/// <summary>
			/// Walks up Parent on every call; a root node has depth 0.
			/// </summary>
			internal int Depth
			{
				get { return Parent == null ? 0 : Parent.Depth + 1; }
			}
		}

		/// <summary>
		/// With SmallChange and LargeChange at 1, Value counts rows.
		/// </summary>
		readonly VScrollBar scrollBar = new VScrollBar { Dock = DockStyle.Right, SmallChange = 1, LargeChange = 1 };
		int updating;

		public event TreeNodeEventHandler SelectedItemChanged;
		public event TreeNodeEventHandler ContextMenuItem;

		/// <summary>Rows, scrolling or expansion changed.</summary>
		internal event EventHandler LayoutChanged;

		/// <summary>Keys left a row, or the tree was cleared.</summary>
		internal event Action<IEnumerable<IKey>> KeysRemoved;

		public ScrollableTree()
		{
			SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
			BackColor = SystemColors.Window;
			Root = new TreeNodeCollection();
			SelectedNodes = new TreeNodeCollection();
			EnableExpandDoubleClick = true;
			// Scrolling also goes through Changed, so LayoutChanged fires whenever TopRow moves.
			scrollBar.ValueChanged += delegate { Changed(); };
			Controls.Add( scrollBar );
		}

		public TreeNodeCollection Root { get; private set; }
		public TreeNodeCollection SelectedNodes { get; private set; }

		/// <summary>A double-click on a row also expands or collapses it.</summary>
		public bool EnableExpandDoubleClick { get; set; }

		public TreeNode Add( IScrollableItem item )
		{
			return Add( null, item );
		}

		public TreeNode Add( TreeNode parent, IScrollableItem item )
		{
			TreeNode node = new TreeNode( item, parent );
			( parent == null ? Root : parent.Children ).Add( node );
			ScrollableItemTree tree = item as ScrollableItemTree;
			if ( tree != null )
				tree.Keys.RemovedItem += ( s, e ) => KeysRemoved?.Invoke( e.Collection ?? new[] { e.Item } );
			Changed();
			return node;
		}

		/// <summary>The first node, depth first, that matches; null when none does.</summary>
		public TreeNode FindNode( Predicate<TreeNode> match )
		{
			// AllNodes also visits the children of collapsed nodes, so a match may have no row in
			// Rows.
			foreach ( TreeNode node in AllNodes( Root ) )
				if ( match( node ) )
					return node;
			return null;
		}

		public void ExpandNode( TreeNode node, bool expand )
		{
			node.expanded = expand;
			Changed();
		}

		/// <summary>Scrolls so that the node's row is shown (its ancestors must be expanded).</summary>
		public void EnsureVisible( TreeNode node )
		{
			// IndexOf gives -1 for a node under a collapsed ancestor, so that node is left alone.
			// With TopRow 5 and 10 visible rows, row 17 sets TopRow to 8, making it the last row
			// shown.
			int row = Rows.IndexOf( node );
			if ( row < 0 )
				return;
			if ( row < TopRow )
				TopRow = row;
			else if ( row >= TopRow + VisibleRowCount )
				TopRow = row - VisibleRowCount + 1;
		}

		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			if ( updating > 0 )
				updating--;
			Changed();
		}

		public void Clear()
		{
			// The keys are gathered before Root is cleared, because the nodes cannot be reached
			// afterwards.
			List<IKey> keys = new List<IKey>();
			foreach ( TreeNode node in AllNodes( Root ) )
				if ( node.Item is ScrollableItemTree )
					keys.AddRange( ( (ScrollableItemTree)node.Item ).Keys );
			Root.Clear();
			SelectedNodes.Clear();
			TopRow = 0;
			KeysRemoved?.Invoke( keys );
			Changed();
		}

		/// <summary>The rows shown: every node whose ancestors are expanded, in order.</summary>
		internal List<TreeNode> Rows
		{
			get
			{
				List<TreeNode> rows = new List<TreeNode>();
				AddRows( Root, rows );
				return rows;
			}
		}

		internal int TopRow
		{
			get { return scrollBar.Value; }
			// Clamps into 0..Maximum, so callers such as the wheel handler may pass values out of
			// range. Setting Value raises ValueChanged, which runs Changed.
			set { scrollBar.Value = Math.Max( 0, Math.Min( value, scrollBar.Maximum ) ); }
		}

		internal int VisibleRowCount
		{
			// Counts only whole rows, and at least one: 95 pixels give 4.
			get { return Math.Max( 1, ClientSize.Height / RowHeight ); }
		}

		/// <summary>The node of the row at y (client coordinates), or null.</summary>
		internal TreeNode NodeAt( int y )
		{
			List<TreeNode> rows = Rows;
			int row = TopRow + y / RowHeight;
			// The y >= 0 test is needed because integer division truncates toward zero: y = -5
			// would otherwise give row TopRow.
			return y >= 0 && row < rows.Count ? rows[row] : null;
		}

		internal void Select( TreeNode node )
		{
			// Reselecting the only selected node raises nothing. A null node clears the selection
			// and raises SelectedItemChanged with a null Node.
			if ( SelectedNodes.Count == 1 && SelectedNodes[0] == node )
				return;
			SelectedNodes.Clear();
			if ( node != null )
				SelectedNodes.Add( node );
			Invalidate();
			SelectedItemChanged?.Invoke( this, new TreeNodeEventArgs( node ) );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			List<TreeNode> rows = Rows;
			for ( int i = TopRow; i < rows.Count && ( i - TopRow ) * RowHeight < ClientSize.Height; i++ )
			{
				TreeNode node = rows[i];
				Rectangle row = new Rectangle( 0, ( i - TopRow ) * RowHeight, ClientSize.Width - ( scrollBar.Visible ? scrollBar.Width : 0 ), RowHeight );
				if ( SelectedNodes.Contains( node ) )
					e.Graphics.FillRectangle( SystemBrushes.GradientInactiveCaption, row );
				e.Graphics.DrawLine( SystemPens.Control, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1 );
				// x is this depth's indent. The expand box spans x+2 to x+10, and the item is
				// drawn from x + Indent.
				int x = node.Depth * Indent;
				if ( node.Children.Count > 0 )
				{
					// The 8x8 box sits (20 - 9) / 2 = 5 pixels below the row top. The minus stroke
					// is always drawn; collapsed nodes add the vertical stroke to make a plus.
					Rectangle box = new Rectangle( x + 2, row.Top + ( RowHeight - 9 ) / 2, 8, 8 );
					e.Graphics.DrawRectangle( SystemPens.ControlDark, box );
					e.Graphics.DrawLine( SystemPens.WindowText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4 );
					if ( !node.Expanded )
						e.Graphics.DrawLine( SystemPens.WindowText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2 );
				}
				node.Item.Draw( e.Graphics, new Rectangle( x + Indent, row.Top, row.Width - x - Indent, RowHeight ) );
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			Focus();
			TreeNode node = NodeAt( e.Y );
			// A left click left of depth * Indent + Indent toggles the node and does not select
			// it. At depth 2 that means x < 42.
			if ( node != null && e.Button == MouseButtons.Left && node.Children.Count > 0 && e.X < node.Depth * Indent + Indent )
			{
				ExpandNode( node, !node.Expanded );
				return;
			}
			// A click below the last row selects null, clearing the selection. A right click
			// selects the node before ContextMenuItem is raised.
			Select( node );
			if ( node != null && e.Button == MouseButtons.Right )
				ContextMenuItem?.Invoke( this, new TreeNodeEventArgs( node ) );
		}

		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
			TreeNode node = NodeAt( e.Y );
			// The node is toggled before the base class raises DoubleClick.
			if ( EnableExpandDoubleClick && node != null && node.Children.Count > 0 )
				ExpandNode( node, !node.Expanded );
			base.OnMouseDoubleClick( e );
		}

		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );
			TopRow -= Math.Sign( e.Delta ) * 3;
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			Changed();
		}

		void Changed()
		{
			if ( updating > 0 )
				return;
			// 25 rows in 200 pixels give Maximum 15; the bar is hidden when every row fits.
			scrollBar.Maximum = Math.Max( 0, Rows.Count - VisibleRowCount );
			scrollBar.Visible = scrollBar.Maximum > 0;
			Invalidate();
			LayoutChanged?.Invoke( this, EventArgs.Empty );
		}

		static void AddRows( TreeNodeCollection nodes, List<TreeNode> rows )
		{
			foreach ( TreeNode node in nodes )
			{
				rows.Add( node );
				// A collapsed node gets a row, but its subtree is skipped.
				if ( node.Expanded )
					AddRows( node.Children, rows );
			}
		}

		/// <summary>
		/// Yields pre-order, parent before its children, whether or not nodes are expanded.
		/// </summary>
		static IEnumerable<TreeNode> AllNodes( TreeNodeCollection nodes )
		{
			foreach ( TreeNode node in nodes )
			{
				yield return node;
				foreach ( TreeNode child in AllNodes( node.Children ) )
					yield return child;
			}
		}
	}
}
