// Stand-in for the map engine and renderer of the game's world builder: the undo/redo manager
// each map owns. Every change to a map is a command done through it.
using System;
using System.Collections.Generic;
using System.Linq;
using WorldBuilderEngine.Commands;

namespace WorldBuilderEngine
{
	public class CommandManager
	{
		public delegate void CommandRunListener(CommandManager sender);
		/// <summary>Raised after every Do, Undo, Redo and EndContinuousCommand.</summary>
		public event CommandRunListener CommandRun;

		readonly Map m_Map;
		readonly List<Command> m_Undo = new List<Command>(), m_Redo = new List<Command>();
		/// <summary>Undo-stack size at the last save; -1 once that state can no longer be reached.</summary>
		int m_iCleanSize;

		internal CommandManager(Map map)
		{
			m_Map = map;
		}

		public uint UndoStackSize { get { return (uint)m_Undo.Count; } }
		public uint RedoStackSize { get { return (uint)m_Redo.Count; } }
		/// <summary>True while the map is as it was last loaded or saved.</summary>
		public bool Clean { get { return m_iCleanSize == m_Undo.Count; } }

		/// <summary>Most recent first.</summary>
		public IEnumerable<string> DescribeUndoStack() { return Enumerable.Reverse(m_Undo).Select(c => c.Description).ToList(); }
		public IEnumerable<string> DescribeRedoStack() { return Enumerable.Reverse(m_Redo).Select(c => c.Description).ToList(); }

		public void Do(Command command)
		{
			command.Execute(m_Map);
			Push(command);
			OnCommandRun();
		}

		void Push(Command command)
		{
			if (m_iCleanSize > m_Undo.Count)
				m_iCleanSize = -1;
			m_Undo.Add(command);
			m_Redo.Clear();
		}

		public void Undo() { Undo(1); }
		public void Undo(uint count)
		{
			for (; count > 0 && m_Undo.Count > 0; --count)
			{
				Command command = m_Undo[m_Undo.Count - 1];
				m_Undo.RemoveAt(m_Undo.Count - 1);
				command.Undo(m_Map);
				m_Redo.Add(command);
			}
			OnCommandRun();
		}

		public void Redo() { Redo(1); }
		public void Redo(uint count)
		{
			for (; count > 0 && m_Redo.Count > 0; --count)
			{
				Command command = m_Redo[m_Redo.Count - 1];
				m_Redo.RemoveAt(m_Redo.Count - 1);
				command.Execute(m_Map);
				m_Undo.Add(command);
			}
			OnCommandRun();
		}

		/// <summary>Starts a stroke: the command's Paint calls change the map until EndContinuousCommand makes it one undo step.</summary>
		public void BeginContinuousCommand(PaintCommand command)
		{
			if (command != null)
				command.Begin(m_Map);
		}

		public void EndContinuousCommand(PaintCommand command)
		{
			if (command != null && command.Changed)
				Push(command);
			OnCommandRun();
		}

		/// <summary>Forget the history; the map counts as clean (after load, save and new maps).</summary>
		internal void Reset()
		{
			m_Undo.Clear();
			m_Redo.Clear();
			m_iCleanSize = 0;
		}

		internal void MarkClean()
		{
			m_iCleanSize = m_Undo.Count;
		}

		void OnCommandRun()
		{
			CommandRun?.Invoke(this);
		}
	}
}
