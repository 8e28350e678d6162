/*
 * Converts EventCodeType values to and from text for the property grid, so a node's event code can
 * be picked from the name provider's list or typed by hand. ConvertTo writes the value's ToString
 * form, and ConvertFrom reads that form back by taking the number between parentheses. ConvertFrom
 * then prefers the provider's matching instance over a new nameless one. EventCodeType itself only
 * pairs a display name with an integer code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telterex.Framework.Granny
{
    public class EventCodeTypeConverter : StringConverter
    {
        public EventCodeTypeConverter()
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IGrannyNameProvider provider = context.GetService<IGrannyNameProvider>();

            if (provider != null)
            {
                List<EventCodeType> list = new List<EventCodeType>();
                // A "None" entry with code 0 heads the list; its text "(0) None" parses back to
                // code 0.
                list.Add(new EventCodeType("None", 0));
                list.AddRange(provider.EventCodes);

                return new StandardValuesCollection(list);
            }

            return null;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Already-converted values pass through unchanged.
            if (value is EventCodeType)
            {
                return value;
            }

            if (value is string)
            {
                // Code stays 0 for null, empty or unparseable text; int.TryParse also leaves it 0
                // when it fails.
                int code = 0;
                string text = value as string;

                if (!string.IsNullOrEmpty(text))
                {
                    // Bare numbers such as "12" parse directly; otherwise the text between the
                    // first '(' and the first ')' is converted, so "(5) Step" gives Substring(1,
                    // 1) = "5" and "EC = (5)" gives Substring(6, 1) = "5".
                    if (!int.TryParse(text, out code))
                    {
                        int openIndex = text.IndexOf('(');

                        if (openIndex != -1)
                        {
                            int closeIndex = text.IndexOf(')');

                            if (closeIndex != -1)
                            {
                                code = Transpose.FromString<int>(text.Substring(openIndex + 1, closeIndex - openIndex - 1));
                            }
                        }
                    }
                }

                // A known code resolves to the provider's own instance, carrying its name;
                // otherwise a nameless EventCodeType keeps the number, which ToString then shows
                // as "EC = (n)".
                if (context != null)
                {
                    IGrannyNameProvider provider = context.GetService<IGrannyNameProvider>();
                    if (provider != null)
                    {
                        EventCodeType ct = provider.FindEventCodeType(code);
                        if (ct != null)
                        {
                            return ct;
                        }
                    }
                }

                return new EventCodeType("", code);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Null becomes an empty string rather than going to the base converter.
                if (value == null)
                {
                    return "";
                }

                return value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [TypeConverter(typeof(EventCodeTypeConverter))]
    public class EventCodeType
    {
        public EventCodeType()
        {
            Name = "";
            Code = 0;
        }

        public EventCodeType(string name, int code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; set; }

        public int Code { get; set; }

        /// <summary>
        /// Shows "(5) Step" for a named code and "EC = (5)" for a nameless one; ConvertFrom parses
        /// both forms back.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Name))
            {
                return string.Format("EC = ({0})", Code);
            }

            return string.Format("({0}) {1}", Code, Name);
        }
    }
}
