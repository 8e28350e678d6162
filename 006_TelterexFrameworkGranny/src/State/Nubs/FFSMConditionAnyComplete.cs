/*
 * Declares the Any Anim Complete condition, which adds nothing to the base nub, so its label comes
 * from the base ToString.
 */
using Telterex.Framework.Graph;
using System.ComponentModel;

namespace Telterex.Framework.Granny.State.Nubs
{
    [DisplayName("Any Anim Complete")]
    [Description("Condition will return true when any animation in the current state plays at least once")]
    class FFSMConditionAnyComplete : GrannyStateNub
    {
        public FFSMConditionAnyComplete(IGraphSocket owner)
            : base(owner)
        {
        }
    }
}
