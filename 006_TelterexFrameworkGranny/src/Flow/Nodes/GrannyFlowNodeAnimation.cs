/*
 * Flow-graph node for an animation source. It mirrors Speed, Offset, ContinueOffset, LoopCount and
 * an event code held on an IGrannyNodeAnimation, and draws a summary inside the node.
 * AcquireValues and ApplyValues move these values between the editor node and the animation graph
 * node by string key. The integer EventCode is the stored value, while EventCodeType wraps it
 * through the owner's IGrannyNameProvider so the property grid can show names.
 */
using Telterex.Framework.Graph;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Telterex.Framework.Granny.Flow.Nodes
{
    [DataName("TypeMarker_NodeDataPoseAnimSource")]
    [DisplayName("Animation")]
    [Description("Holds a reference to a granny .gr2 animation file and event code")]
    [ColorProvider(131, 170, 233)]
    public class GrannyFlowNodeAnimation : GrannyFlowNode, IFlowGraphCustomValue, IGrannyEventCodeProvider
    {
        #region Constructors

        public GrannyFlowNodeAnimation(IGraph owner)
            : base(owner)
        {
            // Playback rate starts at 1, matching the DefaultValue attribute on Speed.
            Speed = 1.0f;
        }

        #endregion

        public override void AcquireValues(IGrannyAnimGraphNode node)
        {
            Speed = node.GetValue<float>("Speed");
            Offset = node.GetValue<float>("Offset");
            // Stored as an int; only 1 reads as true, and ApplyValues writes back 1 or 0.
            ContinueOffset = node.GetValue<int>("ContinueOffset") == 1;
            LoopCount = node.GetValue<int>("LoopCount");
            // The event code is not a keyed value; it is read through a cast to
            // IGrannyNodeAnimation, so the node passed in must implement that interface or the
            // cast throws.
            EventCode = ((IGrannyNodeAnimation)node).EventCode;
        }

        public override void ApplyValues(IGrannyAnimGraphNode node)
        {
            node.SetValue<float>("Speed", Speed);
            node.SetValue<float>("Offset", Offset);
            node.SetValue<int>("ContinueOffset", ContinueOffset ? 1 : 0);
            node.SetValue<int>("LoopCount", LoopCount);
            ((IGrannyNodeAnimation)node).EventCode = EventCode;
        }

        #region Properties

        [DefaultValue(1.0f)]
        [Category("Behavior")]
        [Description("Animation playback rate")]
        public float Speed { get; set; }

        [Description("Animation initial play position (in seconds)")]
        [DefaultValue(0f)]
        [Category("Behavior")]
        public float Offset { get; set; }

        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Set to true for this animation to continue play its position from the previous state")]
        public bool ContinueOffset { get; set; }

        [Category("Behavior")]
        [Description("Number of times to loop the animation, (0 = forever)")]
        [DefaultValue(0)]
        public int LoopCount { get; set; }

        /// <summary>
        /// Hidden from the grid and edited through EventCodeType, which is displayed under the name
        /// EventCode.
        /// </summary>
        [Browsable(false)]
        public int EventCode { get; set; }

        [Description("Animation event code to associate with this node")]
        [DisplayName("EventCode")]
        [TypeConverter(typeof(EventCodeTypeConverter))]
        [Category("Behavior")]
        public EventCodeType EventCodeType
        {
            get
            {
                IGrannyNameProvider provider = Owner.GetService<IGrannyNameProvider>();

                return provider.FindEventCodeType(EventCode);
            }

            set
            {
                // A null selection stores code 0.
                EventCode = value != null ? value.Code : 0;
            }
        }

        #endregion

        #region IFlowGraph Custom Value

        public void PaintCustomValue(System.Drawing.Graphics g, System.Drawing.RectangleF bounds, System.Drawing.Font font, System.Drawing.StringFormat sf)
        {
            string displayValue = null;

            IGrannyNameProvider provider = Owner.GetService<IGrannyNameProvider>();
            if (provider != null)
            {
                displayValue = provider.GetEventCodeName(EventCode);
            }

            // Falls back to text such as "EC = 7" when there is no provider or it has no name for
            // the code.
            if (string.IsNullOrEmpty(displayValue))
            {
                displayValue = string.Format("EC = {0}", EventCode);
            }

            // Running x offset: it starts at 4 and grows by each drawn icon's width, so with both
            // icons 16 wide it would reach 36; the text rectangle is then shifted right and
            // narrowed by that amount.
            float ox = 4f;

            if (LoopCount == 0)
            {
                // Icons are centered vertically: bounds Y 10, height 20 and a 16-high image give Y
                // = 10 + 10 - 8 = 12.
                DrawingHelper.DrawImage(g, Properties.Resources.loop, bounds.X + ox, bounds.Y + bounds.Height * 0.5f - Properties.Resources.loop.Height * 0.5f);
                ox += Properties.Resources.loop.Width;
            }

            if (ContinueOffset)
            {
                DrawingHelper.DrawImage(g, Properties.Resources._continue, bounds.X + ox, bounds.Y + bounds.Height * 0.5f - Properties.Resources._continue.Height * 0.5f);
                ox += Properties.Resources._continue.Width;

            }

            bounds.X += ox;
            bounds.Width -= ox;

            g.DrawString(displayValue, font, Brushes.Black, bounds, sf);
        }

        [Browsable(false)]
        public int[] GetEventCodes
        {
            get
            {
                // A single-element array, since this node carries one event code.
                return new int[] { EventCode };
            }
        }

        #endregion
    }
}
