/*
 * Declares a condition that compares a chosen path option against a number using a chosen
 * comparison method. It saves and loads all three alongside the base order and description. Its
 * label is built from the same three settings.
 */
using System.Linq;
using Telterex.Framework.Graph;
using System.Xml;
using System.ComponentModel;
using Telterex.Framework;

namespace Telterex.Framework.Granny.State.Nubs
{
    /// <summary>
    /// Determines the result of a flow from an animation path value
    /// </summary>
    [DisplayName("Check Path Option")]
    [Description("Condition will return true based on a comparision to the path value")]
    public class FFSMConditionCheckPathOption : GrannyStateNub
    {
        public FFSMConditionCheckPathOption(IGraphSocket owner)
            : base(owner)
        {
            // A new condition starts as Alpha, less-than-or-equal, 0.
            Option = PathOption.Alpha;
            Method = CompareMethod.LessThanOrEqual;
            Value = 0.0f;
        }

        [Category("Behavior")]
        [Description("The value to compare with the specified path option")]
        public float Value { get; set; }

        [Description("The comparison method to use")]
        [Category("Behavior")]
        public CompareMethod Method { get; set; }

        [Category("Behavior")]
        [Description("The path option value to test")]
        public PathOption Option { get; set; }

        public override void Load(XmlDoc doc, XmlNode node)
        {
            // Base attributes are read first, then the condition's own.
            base.Load(doc, node);
            Value = doc.GetAttrib<float>(node, "value");
            Method = ReflectionHelper.EnumType<CompareMethod>(doc.GetAttrib(node, "method"));
            Option = ReflectionHelper.EnumType<PathOption>(doc.GetAttrib(node, "path"));
        }

        public override void Save(XmlDoc doc, XmlNode node)
        {
            base.Save(doc, node);
            // Method and path are written as their integer enum values.
            doc.SetAttrib<int>(node, "method", (int)Method);
            doc.SetAttrib<int>(node, "path", (int)Option);
            doc.SetAttrib<float>(node, "value", Value);
        }

        public override string ToString()
        {
            // Value is printed with two decimals, so 0.5 appears as 0.50 after the option name and
            // the comparison symbol.
            return string.Format("{0} {1} {2:f2}", Option.ToString(), CompareValues.GetMethodSymbol(Method), Value);
        }
    }
}
