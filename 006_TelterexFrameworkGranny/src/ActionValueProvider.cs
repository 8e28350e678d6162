using System;
using System.Collections.Generic;
using System.Linq;
using Telterex.Framework.Granny.Trigger;

namespace Telterex.Framework.Granny
{
	/// <summary>The action values a state may stand for: the trigger action codes.</summary>
	public class ActionValueProvider
	{
		public ActionValueProvider()
		{
			ActionValues = Enum.GetValues(typeof(ActionCode)).Cast<ActionCode>().Select(a => new ActionValue(a.ToString(), (int)a)).ToList();
		}

		public IEnumerable<ActionValue> ActionValues { get; private set; }

		/// <summary>The action with that value, or null.</summary>
		public ActionValue FindAction(int value)
		{
			return ActionValues.FirstOrDefault(a => (int)a.Value == value);
		}

		public class ActionValue
		{
			public ActionValue(string name, float value)
			{
				Name = name;
				Value = value;
			}

			public string Name { get; private set; }
			public float Value { get; private set; }

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
