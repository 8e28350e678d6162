using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	/// <summary>What kind of change an undo action makes, so listeners can react to its undo or redo.</summary>
	[Flags]
	public enum UndoActionStyle
	{
		None = 0,
		/// <summary>Changes values in place.</summary>
		Tick = 1,
		/// <summary>Removes or restores objects.</summary>
		Delete = 2,
	}

	/// <summary>A change that has been done and can be undone and redone.</summary>
	public abstract class UndoAction
	{
		protected UndoAction( UndoActionStyle style )
		{
			Style = style;
		}

		public UndoActionStyle Style { get; private set; }

		public abstract void Undo();
		public abstract void Redo();
	}

	public delegate void UndoEventHandler( object sender, UndoEventArgs e );

	public class UndoEventArgs : EventArgs
	{
		public UndoEventArgs( UndoActionStyle style )
		{
			Style = style;
		}

		/// <summary>The style of the action undone or redone.</summary>
		public UndoActionStyle Style { get; private set; }
	}

	/// <summary>An editor's undo and redo stacks.</summary>
	public class UndoCollection
	{
		readonly List<UndoAction> undo = new List<UndoAction>();
		readonly List<UndoAction> redo = new List<UndoAction>();

		/// <summary>Raised when either stack changes.</summary>
		public event EventHandler StackChanged;
		public event UndoEventHandler PerformedUndo;
		public event UndoEventHandler PerformedRedo;

		public bool CanUndo
		{
			get { return undo.Count > 0; }
		}

		public bool CanRedo
		{
			get { return redo.Count > 0; }
		}

		/// <summary>Records an action already done; the redo stack is dropped.</summary>
		public void Add( UndoAction action )
		{
			undo.Add( action );
			redo.Clear();
			StackChanged?.Invoke( this, EventArgs.Empty );
		}

		/// <summary>Undoes the last action; nothing when there is none.</summary>
		public void PerformUndo()
		{
			if ( Move( undo, redo, false ) is UndoAction action )
				PerformedUndo?.Invoke( this, new UndoEventArgs( action.Style ) );
		}

		/// <summary>Redoes the last undone action; nothing when there is none.</summary>
		public void PerformRedo()
		{
			if ( Move( redo, undo, true ) is UndoAction action )
				PerformedRedo?.Invoke( this, new UndoEventArgs( action.Style ) );
		}

		public void Clear()
		{
			undo.Clear();
			redo.Clear();
			StackChanged?.Invoke( this, EventArgs.Empty );
		}

		UndoAction Move( List<UndoAction> from, List<UndoAction> to, bool isRedo )
		{
			if ( from.Count == 0 )
				return null;
			UndoAction action = from[from.Count - 1];
			from.RemoveAt( from.Count - 1 );
			if ( isRedo )
				action.Redo();
			else
				action.Undo();
			to.Add( action );
			StackChanged?.Invoke( this, EventArgs.Empty );
			return action;
		}
	}
}
