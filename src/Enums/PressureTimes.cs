using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Pressure time preset [Arg2].
    /// </summary>
    public enum PressureTimes
    {
        [EnumDisplayName("PressureTimesItem00")] Item00 = 0,
        [EnumDisplayName("PressureTimesItem01")] Item01 = 1,
        [EnumDisplayName("PressureTimesItem02")] Item02 = 2,
        [EnumDisplayName("PressureTimesItem03")] Item03 = 3,
        [EnumDisplayName("PressureTimesItem04")] Item04 = 4,
        [EnumDisplayName("PressureTimesItem05")] Item05 = 5,
        [EnumDisplayName("PressureTimesItem06")] Item06 = 6,
        [EnumDisplayName("PressureTimesItem07")] Item07 = 7,
        [EnumDisplayName("PressureTimesItem08")] Item08 = 8,
        [EnumDisplayName("PressureTimesItem09")] Item09 = 9,
        [EnumDisplayName("PressureTimesItem10")] Item10 = 10,
        [EnumDisplayName("PressureTimesItem11")] Item11 = 11,
        [EnumDisplayName("PressureTimesItem12")] Item12 = 12,
        [EnumDisplayName("PressureTimesItem13")] Item13 = 13,
        [EnumDisplayName("PressureTimesItem14")] Item14 = 14,
        [EnumDisplayName("PressureTimesItem15")] Item15 = 15,
    }
}
