/*
 * Tags any code element with a LangKey and reads that tag back through reflection; GetAttribute
 * returns null both for a null member and for one without the attribute.
 */
using System;
using System.Reflection;

namespace AnalyzeUI.Localization
{
    [AttributeUsage(AttributeTargets.All)]
    public class LangAttribute : Attribute
    {
        public LangKey LangKey { get; }

        public static LangAttribute GetAttribute(MemberInfo member)
        {
            if (member == null)
                return null;

            return Attribute.GetCustomAttribute(member, typeof(LangAttribute)) as LangAttribute;
        }

        public LangAttribute(LangKey langKey)
        {
            this.LangKey = langKey;
        }
    }
}
