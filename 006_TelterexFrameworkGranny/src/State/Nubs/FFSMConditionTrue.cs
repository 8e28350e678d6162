/*
 * Declares the True condition, whose label is the fixed text "True".
 */
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State.Nubs
{
    [DisplayName("True")]
    [Description("Condition will always return a true value")]
    class FFSMConditionTrue : GrannyStateNub
    {
        public FFSMConditionTrue(IGraphSocket owner)
            : base(owner)
        {
        }

        public override string ToString()
        {
            return "True";
        }
    }
}
