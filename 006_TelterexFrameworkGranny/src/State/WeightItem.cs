/*
 * Holds one numeric result paired with the weight that sets its chance of being randomly picked.
 */
using System.ComponentModel;

namespace Telterex.Framework.Granny.State
{
    [DisplayName("Weighted Item")]
    [Description("Numeric value to randomly select")]
    public class WeightItem
    {
        public WeightItem()
        {
            Value = 0.0f;
            // A new item starts with a weight of 0.33.
            Weight = 0.33f;
        }

        public WeightItem(float v, float w)
        {
            Value = v;
            Weight = w;
        }

        [Description("Result to apply when this weight value is selected")]
        [Category("Properties")]
        public float Value { get; set; }

        [Category("Properties")]
        [Description("Numeric percent chance to select this weight (0.0 ... 1.0)")]
        public float Weight { get; set; }

        public override string ToString()
        {
            // Formats with the current culture, so under a culture using '.' for decimals,
            // WeightItem(1f, 0.5f) gives "1, 0.5".
            return string.Format("{0}, {1}", Value, Weight);
        }
    }
}
