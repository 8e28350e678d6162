/*
 * Declares the False condition, whose label is the fixed text "False".
 */
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State.Nubs
{
    [DisplayName("False")]
    [Description("Condition will always return a false value")]
    class FFSMConditionFalse : GrannyStateNub
    {
        public FFSMConditionFalse(IGraphSocket owner)
            : base(owner)
        {
        }

        public override string ToString()
        {
            return "False";
        }
    }
}
