using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Run type of a block [Arg5_L].
    /// </summary>
    public enum RunTypes
    {
        [EnumDisplayName("RunTypesAsync")] Async = 0,
        [EnumDisplayName("RunTypesSync")] Sync  = 1,
    }
}
