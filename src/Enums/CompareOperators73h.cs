using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Comparison of a watch block [Arg2].
    /// </summary>
    public enum CompareOperators73h
    {
        [EnumDisplayName("CompareOperatorEqual")] Equal   = 0,
        [EnumDisplayName("CompareOperatorGreater")] Greater = 1,
        [EnumDisplayName("CompareOperatorSmaller")] Smaller = 2,
    }
}
