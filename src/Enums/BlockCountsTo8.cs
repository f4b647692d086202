using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Number of blocks in a range, 1 to 8.
    /// </summary>
    public enum BlockCountsTo8
    {
        [EnumDisplayName("BlockCountTo8Item01")] Item01 = 1,
        [EnumDisplayName("BlockCountTo8Item02")] Item02 = 2,
        [EnumDisplayName("BlockCountTo8Item03")] Item03 = 3,
        [EnumDisplayName("BlockCountTo8Item04")] Item04 = 4,
        [EnumDisplayName("BlockCountTo8Item05")] Item05 = 5,
        [EnumDisplayName("BlockCountTo8Item06")] Item06 = 6,
        [EnumDisplayName("BlockCountTo8Item07")] Item07 = 7,
        [EnumDisplayName("BlockCountTo8Item08")] Item08 = 8,
    }
}
