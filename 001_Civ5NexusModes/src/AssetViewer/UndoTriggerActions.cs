using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Telterex.Framework;
using Telterex.Framework.Trigger;

using Granny = Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer
{
	/// <summary>Undoes a trigger's creation by taking it out of its trigger system.</summary>
	public class UndoTriggerCreate : UndoAction
	{
		readonly ITrigger trigger;

		public UndoTriggerCreate( ITrigger trigger ) : base( UndoActionStyle.Delete )
		{
			this.trigger = trigger;
		}

		public override void Undo()
		{
			UndoTriggerDelete.Triggers( trigger ).Remove( trigger );
		}

		public override void Redo()
		{
			UndoTriggerDelete.Triggers( trigger ).Add( trigger );
		}
	}

	/// <summary>Undoes a trigger's deletion by putting it back in its trigger system.</summary>
	public class UndoTriggerDelete : UndoAction
	{
		readonly ITrigger trigger;

		public UndoTriggerDelete( ITrigger trigger ) : base( UndoActionStyle.Delete )
		{
			this.trigger = trigger;
		}

		public override void Undo()
		{
			Triggers( trigger ).Add( trigger );
		}

		public override void Redo()
		{
			Triggers( trigger ).Remove( trigger );
		}

		internal static TriggerCollection Triggers( ITrigger trigger )
		{
			return ( (Granny.Trigger.GrannyTriggerBase)trigger ).Owner.Triggers;
		}
	}

	/// <summary>
	/// Holds the values a property of some triggers had before a change; undo and redo each swap
	/// them with the current ones.
	/// </summary>
	public class UndoTriggerFields : UndoAction
	{
		readonly List<ITrigger> triggers;
		readonly string property;
		readonly List<object> values;

		/// <summary>values[i] is the old value of triggers[i].</summary>
		public UndoTriggerFields( List<ITrigger> triggers, string property, List<object> values ) : base( UndoActionStyle.Tick )
		{
			this.triggers = triggers;
			this.property = property;
			this.values = values;
		}

		/// <summary>Every trigger had the same old value.</summary>
		public UndoTriggerFields( List<ITrigger> triggers, string property, object value )
			: this( triggers, property, triggers.Select( t => value ).ToList() )
		{
		}

		public override void Undo()
		{
			for ( int i = 0; i < triggers.Count; i++ )
			{
				PropertyDescriptor descriptor = TypeDescriptor.GetProperties( triggers[i] )[property];
				object current = descriptor.GetValue( triggers[i] );
				descriptor.SetValue( triggers[i], values[i] );
				values[i] = current;
			}
		}

		public override void Redo()
		{
			Undo();
		}
	}
}
