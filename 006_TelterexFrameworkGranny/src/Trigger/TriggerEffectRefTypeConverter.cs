/*
 * Lets a property grid edit an int that holds another trigger's ID. The drop-down lists the IDs of
 * every effect trigger in the owning trigger system. Each shows as "(id) event", and text in that
 * form is read back to the ID between the parentheses.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telterex.Framework.Granny.Trigger
{
	/// <summary>Shows a transfer's RefID as the referenced effect trigger and offers every effect of the system.</summary>
	public class TriggerEffectRefTypeConverter : Int32Converter
	{
		/// <summary>
		/// The edited object must be a GrannyTriggerBase. Otherwise, or with no context, no list is
		/// offered and conversion falls back to plain Int32 behaviour.
		/// </summary>
		static GrannyTriggerBase Owner(ITypeDescriptorContext context)
		{
			return context != null ? context.Instance as GrannyTriggerBase : null;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return Owner(context) != null;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive, so only the listed effect IDs can be picked.
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			var owner = Owner(context);
			return owner != null ? new StandardValuesCollection(owner.Owner.Triggers.Where(t => t is ITriggerEffect).Select(t => t.ID).ToArray()) : null;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
		{
			var owner = Owner(context);
			if (destinationType == typeof(string) && owner != null && value is int)
			{
				// An ID that names no effect trigger falls through and is shown as the bare number
				// by the base converter.
				var effect = owner.Owner.Triggers.Find((int)value) as ITriggerEffect;
				if (effect != null)
					return string.Format("({0}) {1}", value, effect.Event);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var text = value as string;
			// For "(12) Spark", the text between "(" and the first ")" is "12", which goes to
			// Transpose.FromString. Plain text such as "12" goes to the base Int32 parse.
			if (text != null && text.StartsWith("(") && text.IndexOf(')') > 0)
				return Transpose.FromString<int>(text.Substring(1, text.IndexOf(')') - 1));
			return base.ConvertFrom(context, culture, value);
		}
	}
}
