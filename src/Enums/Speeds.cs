using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Speed preset [Arg1]: preset n is parameter Pr60.n.
    /// </summary>
    public enum Speeds
    {
        [EnumDisplayName("SpeedsItem00")] Item00 = 0,
        [EnumDisplayName("SpeedsItem01")] Item01 = 1,
        [EnumDisplayName("SpeedsItem02")] Item02 = 2,
        [EnumDisplayName("SpeedsItem03")] Item03 = 3,
        [EnumDisplayName("SpeedsItem04")] Item04 = 4,
        [EnumDisplayName("SpeedsItem05")] Item05 = 5,
        [EnumDisplayName("SpeedsItem06")] Item06 = 6,
        [EnumDisplayName("SpeedsItem07")] Item07 = 7,
        [EnumDisplayName("SpeedsItem08")] Item08 = 8,
        [EnumDisplayName("SpeedsItem09")] Item09 = 9,
        [EnumDisplayName("SpeedsItem10")] Item10 = 10,
        [EnumDisplayName("SpeedsItem11")] Item11 = 11,
        [EnumDisplayName("SpeedsItem12")] Item12 = 12,
        [EnumDisplayName("SpeedsItem13")] Item13 = 13,
        [EnumDisplayName("SpeedsItem14")] Item14 = 14,
        [EnumDisplayName("SpeedsItem15")] Item15 = 15,
    }
}
