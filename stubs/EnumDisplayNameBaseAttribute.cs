// Stand-in for the outside attribute library's enum label attribute (not served by any package registry).
using System;

namespace ConetCommon.Utilities.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class EnumDisplayNameBaseAttribute : Attribute
    {
        public abstract string Label { get; }

        /// <summary>The label of the attribute on the enum value's field; a value without one gives its name.</summary>
        public static string GetLabel(Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field == null ? null : (EnumDisplayNameBaseAttribute)GetCustomAttribute(field, typeof(EnumDisplayNameBaseAttribute), false);
            return attribute == null ? name : attribute.Label;
        }
    }
}
