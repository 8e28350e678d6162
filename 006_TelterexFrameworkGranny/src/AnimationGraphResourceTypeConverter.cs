/*
 * Offers a property grid drop-down of animation graph names taken from the IGrannyNameProvider
 * service; the name shows up through the context's services, and without it no list is offered and
 * GetStandardValues returns null.
 */
using System.ComponentModel;

namespace Telterex.Framework.Granny
{
	/// <summary>Offers the asset's animation graphs (from its IGrannyNameProvider) for a state's Asset.</summary>
	public class AnimationGraphResourceTypeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return context.GetService<IGrannyNameProvider>() != null;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// False keeps the field editable, so a name that is not in the list can still be
			// typed.
			return false;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			IGrannyNameProvider provider = context.GetService<IGrannyNameProvider>();
			return provider != null ? new StandardValuesCollection(provider.GetAssets(AssetResourceType.AnimationGraph)) : null;
		}
	}
}
