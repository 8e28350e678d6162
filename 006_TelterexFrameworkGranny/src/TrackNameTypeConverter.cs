/*
 * Offers track names from the IGrannyNameProvider service as drop-down choices for a string
 * property, while still accepting typed text.
 */
namespace Telterex.Framework.Granny
{
    using System.Collections;

    public class TrackNameTypeConverter : System.ComponentModel.StringConverter
    {
        public TrackNameTypeConverter()
        {
        }

        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The list is offered only when the context can supply a name provider.
            return (context.GetService<IGrannyNameProvider>() != null);
        }
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Returning false lets the user enter names that are not in the list.
            return false;
        }
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
        {
            var np = context.GetService<IGrannyNameProvider>();
            if (np != null)
            {
                // TrackNames is cast to ICollection, so the provider's collection has to implement
                // that interface.
                return new System.ComponentModel.TypeConverter.StandardValuesCollection((ICollection)np.TrackNames);
            }
            return null;
        }
    }
}
