/*
 * Holds the settings of state-machine condition and event nubs, each built on a graph socket
 * through GrannyStateNub. Each class keeps its settings in properties and reads them in Load after
 * base.Load has read the same node. It writes them in Save after base.Save, and ToString turns
 * them into a short summary text. Enum settings are saved as integers and read back from the
 * attribute text through ReflectionHelper.EnumType. The random path option extends the set path
 * option and keeps a list of weight pairs as child nodes. The variable comparison classes inherit
 * all their data and persistence from FFSMConditionVariable and differ only in type and display
 * attributes.
 */
namespace Telterex.Framework.Granny.State.Nubs
{
    using Telterex.Framework.Graph;
    using System;
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// Stores a comparison method and a threshold in seconds. The constructor defaults are
    /// GreaterThanOrEqualTo and 0.0.
    /// </summary>
    [DisplayName("Check State Time"), Description("Condition will return true based on a comparision to the current state's time")]
    public class FFSMConditionCheckStateTime : GrannyStateNub
    {
        public FFSMConditionCheckStateTime(IGraphSocket owner)
            : base(owner)
        {
            Method = CompareMethod.GreaterThanOrEqualTo;
            Value = 0.0f;
        }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Value = doc.GetAttrib<float>(node, "value");
            // Save writes the method as its integer value, so the "method" attribute that reaches
            // EnumType holds that number as text.
            Method = ReflectionHelper.EnumType<CompareMethod>(doc.GetAttrib(node, "method"));
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<int>(node, "method", (int)Method);
            doc.SetAttrib<float>(node, "value", Value);
        }

        public override string ToString()
        {
            // The value is rounded to two decimals: with Value 1.5 this gives "state time " plus
            // the method symbol plus " 1.50".
            return string.Format("state time {0} {1:f2}", CompareValues.GetMethodSymbol(Method), Value);
        }

        [Category("Behavior"), Description("The time in seconds to compare with the state's current local time")]
        public float Value { get; set; }

        [Category("Behavior"), Description("The comparison method to use")]
        public CompareMethod Method { get; set; }
    }

    /// <summary>
    /// Only the integer EventCode is loaded and saved. EventCodeType is a view over that integer.
    /// </summary>
    [DisplayName("EventCode Complete"), Description("Condition will return true when EventCode in the current state completes")]
    public class FFSMConditionECComplete : GrannyStateNub
    {
        public FFSMConditionECComplete(IGraphSocket owner) : base(owner)
        {
            EventCode = 0;
        }

        [Browsable(false)]
        public int EventCode { get; set; }

        /// <summary>
        /// Marked NoSerialize, so nothing about this property is persisted. The getter resolves the
        /// stored code through the IGrannyNameProvider service on every read.
        /// </summary>
        [NoSerialize, Category("Behavior"), DisplayName("EventCode")]
        [TypeConverter(typeof(EventCodeTypeConverter)), Description("Animation event code to associate with this node")]
        public EventCodeType EventCodeType
        {
            get
            {
                var nameProvider = GetService<IGrannyNameProvider>();
                return nameProvider.FindEventCodeType(EventCode);
            }
            set
            {
                // A null selection clears the code to 0, the same value the constructor sets.
                EventCode = (value != null) ? value.Code : 0;
            }
        }

        public override string ToString()
        {
            return string.Format("Complete: EC({0})", EventCode);
        }
        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            EventCode = doc.GetAttrib<int>(node, "ec");
        }
        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<int>(node, "ec", EventCode);
        }
    }

    /// <summary>
    /// An event-kind nub (NubType.Event) that pairs a path option with a float value. The defaults
    /// are Alpha and 0.0.
    /// </summary>
    [NubType(NubType.Event), DisplayName("Set Path Option"), Description("Sets a specific value to a path")]
    public class FFSMConditionEventSetPathOption : GrannyStateNub
    {
        public FFSMConditionEventSetPathOption(IGraphSocket owner) : base(owner)
        {
            Option = PathOption.Alpha;
            Value = 0.0f;
        }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Value = doc.GetAttrib<float>(node, "value");
            // The option is saved under "path" as its integer value and read back through
            // EnumType.
            Option = ReflectionHelper.EnumType<PathOption>(doc.GetAttrib(node, "path"));
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<int>(node, "path", (int)Option);
            doc.SetAttrib<float>(node, "value", Value);
        }
        public override string ToString()
        {
            // With Value 0.25 and Option Alpha this gives "set 0.2500 -> Alpha".
            return string.Format("set {0:f4} -> {1}", Value, Option.ToString());
        }

        [Category("Behavior"), Description("The value to apply to the specified path option")]
        public float Value { get; set; }

        [Category("Behavior"), Description("The path option to apply")]
        public PathOption Option { get; set; }
    }

    /// <summary>
    /// Inherits Value and Option from the set path option and adds a weight switch and a list of
    /// weights.
    /// </summary>
    [DisplayName("Random Path Option"), Description("Sets a random value to a path")]
    class FFSMConditionEventRandomPathOption : FFSMConditionEventSetPathOption, IConditionRandomPath
    {
        public FFSMConditionEventRandomPathOption(IGraphSocket owner) : base(owner)
        {
            UseWeights = false;
            Weights = new System.Collections.Generic.List<WeightItem>();
        }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            UseWeights = doc.GetAttrib<bool>(node, "useweights");
            // Find locates the "weights" node and Child steps to its first "weight" element.
            // Sibling then walks the remaining "weight" elements until it returns null. Each
            // element adds one (v, w) pair in document order.
            var weights = doc.Find(node, "weights");
            weights = doc.Child(weights, "weight");
            while (weights != null)
            {
                Weights.Add(new WeightItem(doc.GetAttrib<float>(weights, "v"), doc.GetAttrib<float>(weights, "w")));
                weights = doc.Sibling(weights, "weight");
            }
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            // The flag is written as 1 or 0, and Load reads it back with GetAttrib<bool>.
            doc.SetAttrib<int>(node, "useweights", UseWeights ? 1 : 0);
            // Writes one "weights" node with a "weight" child per list entry, using the same "v"
            // and "w" attributes that Load reads.
            var weights = doc.AddNode(node, "weights");
            foreach (var w in Weights)
            {
                var e = doc.AddNode(weights, "weight");
                doc.SetAttrib<float>(e, "v", w.Value);
                doc.SetAttrib<float>(e, "w", w.Weight);
            }
        }
        public override string ToString()
        {
            // Weighted mode shows no value. Otherwise Value is shown as the top of the range, for
            // example Value 2 gives "rnd (0.00 .. 2.00) -> Alpha".
            if (UseWeights)
            {
                return string.Format("rnd (weighted) -> {0}", Option.ToString());
            }
            return string.Format("rnd (0.00 .. {0:f2}) -> {1}", Value, Option.ToString());
        }

        [Category("Behavior"), Description("Set to true to use weights")]
        public bool UseWeights { get; set; }

        [Category("Behavior"), Description("Collection of weight values to randomly select")]
        [Editor(typeof(Telterex.Framework.CollectionEditorEx), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Telterex.Framework.Converters.ListTypeConverter<WeightItem>))]
        public System.Collections.Generic.List<WeightItem> Weights { get; private set; }
    }

    /// <summary>
    /// Holds a roll threshold and an invert flag, with defaults 0.5 and false.
    /// </summary>
    [DisplayName("Random Roll"), Description("Condition will return true on a successfull roll")]
    class FFSMConditionRandomRoll : GrannyStateNub
    {
        public FFSMConditionRandomRoll(IGraphSocket owner) : base(owner)
        {
            Value = 0.5f;
            Invert = false;
        }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Value = doc.GetAttrib<float>(node, "value");
            Invert = doc.GetAttrib<bool>(node, "invert");
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib<float>(node, "value", Value);
            // The invert flag is stored as 1 or 0.
            doc.SetAttrib<int>(node, "invert", Invert ? 1 : 0);
        }

        [Category("Behavior"), Description("The value to compare with the random roll value (0.0 .. 1.0)")]
        public float Value { get; set; }

        [Category("Behavior"), Description("Set to True to invert the comparision test")]
        public bool Invert { get; set; }

        public override string ToString()
        {
            // Shows "<" normally and ">=" when inverted, so the defaults give "roll < 0.5000".
            return string.Format("roll {0} {1:f4}", (Invert ? ">=" : "<"), Value);
        }
    }

    /// <summary>
    /// Shared base for the variable nubs: a variable name saved as "var" and a float saved as
    /// "value". The name starts as an empty string.
    /// </summary>
    public class FFSMConditionVariable : GrannyStateNub
    {
        public FFSMConditionVariable(IGraphSocket owner) : base(owner)
        {
            Value = 0.0f;
            Variable = "";
        }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            base.Load(doc, node);
            Value = doc.GetAttrib<float>(node, "value");
            // Read with the untyped GetAttrib, so the name stays a string.
            Variable = doc.GetAttrib(node, "var");
        }
        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            doc.SetAttrib(node, "var", Variable);
            doc.SetAttrib<float>(node, "value", Value);
        }

        [Category("Variable")]
        public float Value { get; set; }

        public string Variable { get; set; }
    }

    /// <summary>
    /// Adds only display attributes; the comparison it stands for is told apart by the class type.
    /// </summary>
    [DisplayName("Variable Equal"), Description("Condition will return true if the variable is equal to the specified value")]
    class FFSMConditionVariableEqual : FFSMConditionVariable
    {
        public FFSMConditionVariableEqual(IGraphSocket owner) : base(owner)
        {
        }
    }

    [DisplayName("Variable Not Equal"), Description("Condition will return true if the variable is not equal to the specified value")]
    class FFSMConditionVariableNotEqual : FFSMConditionVariable
    {
        public FFSMConditionVariableNotEqual(IGraphSocket owner) : base(owner)
        {
        }
    }

    [DisplayName("Variable Less"), Description("Condition will return true if the variable is less than the specified value")]
    class FFSMConditionVariableLess : FFSMConditionVariable
    {
        public FFSMConditionVariableLess(IGraphSocket owner) : base(owner)
        {
        }
    }

    [DisplayName("Variable Greater"), Description("Condition will return true if the variable is greater than the specified value")]
    class FFSMConditionVariableGreater : FFSMConditionVariable
    {
        public FFSMConditionVariableGreater(IGraphSocket owner) : base(owner)
        {
        }
    }

    [DisplayName("Variable Less Equal"), Description("Condition will return true if the variable is less than or equal to the specified value")]
    class FFSMConditionVariableLessEqual : FFSMConditionVariable
    {
        public FFSMConditionVariableLessEqual(IGraphSocket owner) : base(owner)
        {
        }
    }

    [DisplayName("Variable Greater Equal"), Description("Condition will return true if the variable is greater than or equal to the specified value")]
    class FFSMConditionVariableGreaterEqual : FFSMConditionVariable
    {
        public FFSMConditionVariableGreaterEqual(IGraphSocket owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// An event-kind nub that uses the same variable name and value pair as the comparison nubs.
    /// </summary>
    [NubType(NubType.Event), DisplayName("Set Variable Event"), Description("On state change through this connection, the variable will be set")]
    class FFSMConditionEventSetVariable : FFSMConditionVariable
    {
        public FFSMConditionEventSetVariable(IGraphSocket owner) : base(owner)
        {
        }
    }
}
