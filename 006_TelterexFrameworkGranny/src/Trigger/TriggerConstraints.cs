/*
 * Defines the trigger types that the trigger system's factory creates. Each type carries a
 * DataName, which the factory maker uses as its name, along with a display name and a color. Each
 * reads its own attributes in Load after base.Load and writes them in Save after base.Save. The
 * transfer trigger holds a nested tangent struct with a string converter, and the stop-sound
 * trigger reuses the sound trigger's settings and persistence unchanged.
 */
namespace Telterex.Framework.Granny.Trigger
{
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// Stores a single ActionCode, which defaults to None.
    /// </summary>
    [DataName("FTimedTriggerAction")]
    [ColorProvider(0xF0, 0x2F, 0)]
    [DisplayName("Action")]
    public class GrannyTriggerAction : GrannyTriggerBase, ITriggerAction
    {
        public GrannyTriggerAction(Telterex.Framework.Trigger.ITriggerSystem owner) : base(owner)
        {
            ActionCode = ActionCode.None;
        }

        [Category("Behavior")]
        public ActionCode ActionCode { get; set; }

        /// <summary>
        /// Exposes the same integer that Save writes under "action".
        /// </summary>
        public int ActionCodeValue => (int)ActionCode;

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            ActionCode = ReflectionHelper.EnumType<ActionCode>(doc.GetAttrib(node, "action"));
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<int>(node, "action", (int)ActionCode);
        }
    }

    /// <summary>
    /// Holds a referenced effect id, a transfer speed and a tangent; the tangent is hidden from the
    /// property grid.
    /// </summary>
    [DisplayName("Transfer"), DataName("FTimedTriggerTransfer"), ColorProvider(0xFF, 0, 0)]
    class GrannyTriggerTransfer : GrannyTriggerBase, ITransferTrigger
    {
        public GrannyTriggerTransfer(Telterex.Framework.Trigger.ITriggerSystem owner) : base(owner)
        {
        }

        [Description("Effect to transfer"), DisplayName("Effect"), Category("Behavior")]
        [TypeConverter(typeof(TriggerEffectRefTypeConverter))]
        public int RefID { get; set; }
        [Category("Behavior"), Description("Transfer rate")]
        public float Speed { get; set; }
        [Browsable(false)]
        public AttachTangent Tangent { get; set; }


        [TypeConverter(typeof(AttachTangentTypeConverter))]
        public struct AttachTangent
        {
            /// <summary>
            /// All components are zero, and because this is a struct, Empty hands out a copy each
            /// time.
            /// </summary>
            static AttachTangent _empty = new AttachTangent(0, 0, 0);

            public float X;
            public float Y;
            public float Z;

            public AttachTangent(float x, float y, float z)
            {
                X = x;
                Y = y;
                Z = z;
                // Only the constructor normalizes. It takes the squared length and leaves vectors
                // below 0.005 as they are, so (0.05,0,0) with l = 0.0025 stays unchanged.
                // Otherwise it divides by the root, so (3,0,4) gives l = 25, r = 5 and
                // (0.6,0,0.8). Field writes and the indexer skip this step.
                var l = x * x + y * y + z * z;
                if (l < 0.005f)
                {
                    return;
                }
                
                var r = (float)System.Math.Sqrt(l);
                X = x / r;
                Y = y / r;
                Z = z / r;
            }

            public static AttachTangent Empty
            {
                get
                {
                    return _empty;
                }
            }

            /// <summary>
            /// Index 0, 1 and 2 map to X, Y and Z, and any other index throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public float this[int index]
            {
                get
                {
                    if ((index < 0) || (index >= 3))
                    {
                        throw new System.ArgumentOutOfRangeException("index");
                    }
                    switch (index)
                    {
                        case 0:
                            return X;
                        case 1:
                            return Y;
                        case 2:
                            return Z;
                    }
                    return X;                 
                }
                set
                {
                    if ((index < 0) || (index >= 3))
                    {
                        throw new System.ArgumentOutOfRangeException("index");
                    }
                    switch (index)
                    {
                        case 0:
                            X = value;
                            return;
                        case 1:
                            Y = value;
                            return;
                        case 2:
                            Z = value;
                            return;
                    }
                }
            }

            public override string ToString()
            {
                return string.Format("{0}, {1}, {2}", X, Y, Z);
            }
        }

        public class AttachTangentTypeConverter : System.ComponentModel.StringConverter
        {
            /// <summary>
            /// Splits the text on the culture's list separator, using the current culture when none
            /// is given. It fills at most three components starting from Empty, so with "," as
            /// separator "1,2" gives (1,2,0) and extra items are ignored. Values set here are not
            /// normalized.
            /// </summary>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                var s = value as string;
                if (s != null)
                {
                    if (culture == null)
                    {
                        culture = System.Globalization.CultureInfo.CurrentCulture;
                    }
                    char[] chArray = culture.TextInfo.ListSeparator.ToCharArray();
                    string[] items = s.Split(chArray);
                    AttachTangent tangent = AttachTangent.Empty;
                    for (int i = 0; i < System.Math.Min(items.Length, 3); i++)
                    {
                        tangent[i] = Transpose.FromString<float>(items[i]);
                    }
                    return (tangent);
                }
                return base.ConvertFrom(context, culture, value);

            }
            /// <summary>
            /// Converting to a string uses the struct's "X, Y, Z" text, and a null value gives an
            /// empty string.
            /// </summary>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
            {
                if ((destinationType == typeof(string)) )
                {
                    if (value == null)
                    {
                        return "";
                    }
                    return value.ToString();
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// The tangent components are read into the fields directly, so a loaded tangent is kept
        /// exactly as stored.
        /// </summary>
        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            RefID = doc.GetAttrib<int>(node, "refid");
            Speed = doc.GetAttrib<float>(node, "speed");
            AttachTangent t = AttachTangent.Empty;
            t.X = doc.GetAttrib<float>(node, "tangent.x");
            t.Y = doc.GetAttrib<float>(node, "tangent.y");
            t.Z = doc.GetAttrib<float>(node, "tangent.z");
            Tangent = t;
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<int>(node, "refid", RefID);
            doc.SetAttrib<float>(node, "speed", Speed);
            // Writes each tangent component as its own attribute, matching the names Load reads.
            doc.SetAttrib<float>(node, "tangent.x", Tangent.X);
            doc.SetAttrib<float>(node, "tangent.y", Tangent.Y);
            doc.SetAttrib<float>(node, "tangent.z", Tangent.Z);
        }
    }

    /// <summary>
    /// Stores an effect id string and a bone name. Event starts empty, while Bone stays null until
    /// it is set or loaded.
    /// </summary>
    [DataName("FTimedTriggerEffect")]
    [DisplayName("Effect")]
    [ColorProvider(32, 0xFF, 0)]
    class GrannyTriggerEffect : GrannyTriggerBase, ITriggerEffect, IBoneProvider
    {
        public GrannyTriggerEffect(Telterex.Framework.Trigger.ITriggerSystem owner) : base(owner)
        {
            Event = "";
        }

        [Description("Effect ID to associate with this trigger")]
        [Category("Behavior")]
        public string Event { get; set; }
        [TypeConverter(typeof(BoneNameTypeConverter))]
        [Category("Behavior"), Description("Name of the bone on the model to attach the effect")]
        public string Bone { get; set; }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Event = doc.GetAttrib(node, "event");
            Bone = doc.GetAttrib(node, "bone");
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib(node, "event", Event);
            doc.SetAttrib(node, "bone", Bone);
        }
    }

    /// <summary>
    /// Stores a sound script id, a bone name and a sound tier; the tier is saved as an integer.
    /// </summary>
    [DataName("FTimedTriggerSound")]
    [DisplayName("Sound")]
    [ColorProvider(0, 0, 0xFF)]
    public class GrannyTriggerSound : GrannyTriggerBase, ITriggerSound
    {
        public GrannyTriggerSound(Telterex.Framework.Trigger.ITriggerSystem owner)
            : base(owner)
        {
            Event = "";
        }

        [Category("Behavior"), Description("Sound Script ID to associate with this trigger"), Editor(typeof(SoundEventTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Event { get; set; }

        [Category("Behavior"), Description("Name of the bone on the model to attach the sound location"), TypeConverter(typeof(BoneNameTypeConverter))]
        public string Bone { get; set; }

        [Category("Behavior"), Description("Tier level the associated sound will play")]
        public SoundTier SoundTier { get; set; }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Event = doc.GetAttrib(node, "event");
            Bone = doc.GetAttrib(node, "bone");
            // A missing tier loads as SoundTier.None (-1), and Save writes it back as -1.
            SoundTier = (SoundTier)doc.GetAttrib<int>(node, "tier", (int)SoundTier.None);
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib(node, "event", Event);
            doc.SetAttrib(node, "bone", Bone);
            doc.SetAttrib<int>(node, "tier", (int)SoundTier);
        }
    }

    /// <summary>
    /// Inherits every property and all of Load and Save from the sound trigger. It differs only in
    /// its DataName and display name, and it uses the same color.
    /// </summary>
    [DataName("FTimedTriggerStopSound")]
    [DisplayName("Stop Sound")]
    [ColorProvider(0, 0, 0xFF)]
    public class GrannyTriggerStopSound : GrannyTriggerSound
    {
        public GrannyTriggerStopSound(Telterex.Framework.Trigger.ITriggerSystem owner)
            : base(owner)
        {
        }
    }
}
