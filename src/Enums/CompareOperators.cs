using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Comparison of a condition block, stored as its block code (0Ah to 0Ch).
    /// </summary>
    public enum CompareOperators
    {
        [EnumDisplayName("CompareOperatorEqual")] Equal   = 0xA,
        [EnumDisplayName("CompareOperatorGreater")] Greater = 0xB,
        [EnumDisplayName("CompareOperatorSmaller")] Smaller = 0xC,
    }
}
