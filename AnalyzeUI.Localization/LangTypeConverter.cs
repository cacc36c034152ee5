/*
 * Turns a value into localized text by using the value's string form to find a same-named public
 * field on the wrapped type through reflection, then resolving that field's LangAttribute key
 * through Lang.Get. A missing type, value, field or attribute yields null.
 */
using LUE.Localization;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;


namespace AnalyzeUI.Localization
{
    public class LangTypeConverter : TypeConverter
    {
        private readonly Type type;

        public LangTypeConverter(Type type)
        {
            this.type = type;
        }
        /// <summary>
        /// Reports every destination type as supported; ConvertTo ignores both the destination type
        /// and the culture.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return Get(type, value);
        }
        private static string Get(Type type, object value)
        {
            if (type == null)
            {
                return null;
            }
            if (value == null)
            {
                return null;
            }
            // For an enum value such as Red, the string "Red" finds the enum member field Red.
            var field = type.GetField($"{value}");
            if (field == null)
            {
                return null;
            }
            var langAttribute = Attribute.GetCustomAttribute(field, typeof(LangAttribute)) as LangAttribute;
            if (langAttribute != null)
            {
                return Lang.Get(langAttribute.LangKey);
            }
            return null;
        }
    }
}
