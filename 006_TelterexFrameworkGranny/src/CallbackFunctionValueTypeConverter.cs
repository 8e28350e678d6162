/*
 * Chooses the property-grid editor for a GrannyFlowNodeScalarCallback's value according to the
 * node's Function. PathOption gets a closed list of every PathOption enum member. EventCode gets
 * an open list of the name provider's event codes, so other text can still be typed. Any other
 * function, or an instance that is not such a node, gets a plain text box. IsDropDown and
 * IsDropDownExclusive answer the grid's two capability queries, and GetStandardValues builds the
 * matching list.
 */
using System;
using System.ComponentModel;
using Telterex.Framework.Granny.Flow.Nodes;
using Telterex.Framework.Granny.State;

namespace Telterex.Framework.Granny
{
    public class CallbackFunctionValueTypeConverter : StringConverter
    {
        public CallbackFunctionValueTypeConverter()
        {
        }

        private bool IsDropDown(ITypeDescriptorContext context)
        {
            GrannyFlowNodeScalarCallback node = context.Instance as GrannyFlowNodeScalarCallback;

            if (node != null)
            {
                if (node.Function == GrannyCallbackFunction.PathOption || node.Function == GrannyCallbackFunction.EventCode)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsDropDownExclusive(ITypeDescriptorContext context)
        {
            GrannyFlowNodeScalarCallback node = context.Instance as GrannyFlowNodeScalarCallback;

            if (node != null)
            {
                // Only PathOption restricts input to the list; EventCode falls through to false so
                // codes the provider does not know can still be entered.
                switch (node.Function)
                {
                    case GrannyCallbackFunction.PathOption:
                        return true;
                }
            }

            return false;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return IsDropDown(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return IsDropDownExclusive(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            GrannyFlowNodeScalarCallback node = context.Instance as GrannyFlowNodeScalarCallback;

            if (node != null)
            {
                switch (node.Function)
                {
                    case GrannyCallbackFunction.PathOption:
                        {
                            return new TypeConverter.StandardValuesCollection(Enum.GetValues(typeof(PathOption)));
                        }

                    case GrannyCallbackFunction.EventCode:
                        {
                            IGrannyNameProvider provider = context.GetService<IGrannyNameProvider>();

                            if (provider != null)
                            {
                                return new StandardValuesCollection(provider.EventCodes);
                            }
                        }
                        // When EventCode is selected but no provider is available, control breaks
                        // out here and the empty list below is returned.
                        break;
                }
            }

            // An empty collection rather than null, so every path through this method returns a
            // list even when no drop-down is in use.
            return new TypeConverter.StandardValuesCollection(new string[0]);
        }
    }
}
