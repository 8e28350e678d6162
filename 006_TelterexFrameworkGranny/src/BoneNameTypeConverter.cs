/*
 * Gives a string property an editable drop-down of bone names, offered only when the descriptor
 * context supplies an IGrannyNameProvider; the list is the provider's BoneNames and, being
 * non-exclusive, names outside it can still be typed.
 */
using System.ComponentModel;

namespace Telterex.Framework.Granny
{
    public class BoneNameTypeConverter : StringConverter
    {
        public BoneNameTypeConverter()
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return context.GetService<IGrannyNameProvider>() != null;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IGrannyNameProvider provider = context.GetService<IGrannyNameProvider>();

            if (provider != null)
            {
                return new StandardValuesCollection(provider.BoneNames);
            }

            // Reached only when no provider is available, the same case in which
            // GetStandardValuesSupported reports false.
            return null;
        }
    }
}
