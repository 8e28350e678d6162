/*
 * Declares the OR operator nub, marked with the Control nub type rather than Typed.
 */
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State.Nubs
{
    [DisplayName("OR operator")]
    [NubType(NubType.Control)]
    [Description("Evaluates conditions as and OR comparison")]
    class FFSMConditionOrOperator : GrannyStateNub
    {
        public FFSMConditionOrOperator(IGraphSocket owner)
            : base(owner)
        {
        }

        public override string ToString()
        {
            // Returns an empty label, so the nub shows no text.
            return "";
        }
    }
}
