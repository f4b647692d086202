using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Acceleration time preset [Arg2]: preset n is parameter Pr60.(n+16).
    /// </summary>
    public enum AccelerationTimes
    {
        [EnumDisplayName("AccelerationTimesItem00")] Item00 = 0,
        [EnumDisplayName("AccelerationTimesItem01")] Item01 = 1,
        [EnumDisplayName("AccelerationTimesItem02")] Item02 = 2,
        [EnumDisplayName("AccelerationTimesItem03")] Item03 = 3,
        [EnumDisplayName("AccelerationTimesItem04")] Item04 = 4,
        [EnumDisplayName("AccelerationTimesItem05")] Item05 = 5,
        [EnumDisplayName("AccelerationTimesItem06")] Item06 = 6,
        [EnumDisplayName("AccelerationTimesItem07")] Item07 = 7,
        [EnumDisplayName("AccelerationTimesItem08")] Item08 = 8,
        [EnumDisplayName("AccelerationTimesItem09")] Item09 = 9,
        [EnumDisplayName("AccelerationTimesItem10")] Item10 = 10,
        [EnumDisplayName("AccelerationTimesItem11")] Item11 = 11,
        [EnumDisplayName("AccelerationTimesItem12")] Item12 = 12,
        [EnumDisplayName("AccelerationTimesItem13")] Item13 = 13,
        [EnumDisplayName("AccelerationTimesItem14")] Item14 = 14,
        [EnumDisplayName("AccelerationTimesItem15")] Item15 = 15,
    }
}
