using ConetCommon.Utilities.Attributes;

namespace BlockEditor2.Attributes
{
    /// <summary>
    /// Labels an enum member with the Properties.Resources string of the given key.
    /// </summary>
    public class EnumDisplayNameAttribute : EnumDisplayNameBaseAttribute
    {
        private readonly string resourceKey;

        public EnumDisplayNameAttribute(string resourceKey)
        {
            this.resourceKey = resourceKey;
        }

        public override string Label => Properties.Resources.ResourceManager.GetString(resourceKey, Properties.Resources.Culture);
    }
}
