using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Number of blocks in a range, 1 to 15.
    /// </summary>
    public enum BlockCountsTo15
    {
        [EnumDisplayName("BlockCountTo15Item01")] Item01 = 1,
        [EnumDisplayName("BlockCountTo15Item02")] Item02 = 2,
        [EnumDisplayName("BlockCountTo15Item03")] Item03 = 3,
        [EnumDisplayName("BlockCountTo15Item04")] Item04 = 4,
        [EnumDisplayName("BlockCountTo15Item05")] Item05 = 5,
        [EnumDisplayName("BlockCountTo15Item06")] Item06 = 6,
        [EnumDisplayName("BlockCountTo15Item07")] Item07 = 7,
        [EnumDisplayName("BlockCountTo15Item08")] Item08 = 8,
        [EnumDisplayName("BlockCountTo15Item09")] Item09 = 9,
        [EnumDisplayName("BlockCountTo15Item10")] Item10 = 10,
        [EnumDisplayName("BlockCountTo15Item11")] Item11 = 11,
        [EnumDisplayName("BlockCountTo15Item12")] Item12 = 12,
        [EnumDisplayName("BlockCountTo15Item13")] Item13 = 13,
        [EnumDisplayName("BlockCountTo15Item14")] Item14 = 14,
        [EnumDisplayName("BlockCountTo15Item15")] Item15 = 15,
    }
}
