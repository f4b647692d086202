using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Deceleration time preset [Arg3]: preset n is parameter Pr60.(n+32).
    /// </summary>
    public enum DecelerationTimes
    {
        [EnumDisplayName("DecelerationTimesItem00")] Item00 = 0,
        [EnumDisplayName("DecelerationTimesItem01")] Item01 = 1,
        [EnumDisplayName("DecelerationTimesItem02")] Item02 = 2,
        [EnumDisplayName("DecelerationTimesItem03")] Item03 = 3,
        [EnumDisplayName("DecelerationTimesItem04")] Item04 = 4,
        [EnumDisplayName("DecelerationTimesItem05")] Item05 = 5,
        [EnumDisplayName("DecelerationTimesItem06")] Item06 = 6,
        [EnumDisplayName("DecelerationTimesItem07")] Item07 = 7,
        [EnumDisplayName("DecelerationTimesItem08")] Item08 = 8,
        [EnumDisplayName("DecelerationTimesItem09")] Item09 = 9,
        [EnumDisplayName("DecelerationTimesItem10")] Item10 = 10,
        [EnumDisplayName("DecelerationTimesItem11")] Item11 = 11,
        [EnumDisplayName("DecelerationTimesItem12")] Item12 = 12,
        [EnumDisplayName("DecelerationTimesItem13")] Item13 = 13,
        [EnumDisplayName("DecelerationTimesItem14")] Item14 = 14,
        [EnumDisplayName("DecelerationTimesItem15")] Item15 = 15,
    }
}
