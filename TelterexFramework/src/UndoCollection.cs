using System;
using System.Collections.Generic;

namespace Telterex.Framework
{
	public delegate void UndoEventHandler( object sender, UndoEventArgs e );

	public class UndoEventArgs : EventArgs
	{
	}

	/// <summary>An editor's undo and redo stacks.</summary>
	public class UndoCollection
	{
		readonly List<object> undo = new List<object>();
		readonly List<object> redo = new List<object>();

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

		public void Clear()
		{
			undo.Clear();
			redo.Clear();
			StackChanged?.Invoke( this, EventArgs.Empty );
		}
	}
}
