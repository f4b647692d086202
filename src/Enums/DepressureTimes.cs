using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Depressure time preset [Arg3].
    /// </summary>
    public enum DepressureTimes
    {
        [EnumDisplayName("DepressureTimesItem00")] Item00 = 0,
        [EnumDisplayName("DepressureTimesItem01")] Item01 = 1,
        [EnumDisplayName("DepressureTimesItem02")] Item02 = 2,
        [EnumDisplayName("DepressureTimesItem03")] Item03 = 3,
        [EnumDisplayName("DepressureTimesItem04")] Item04 = 4,
        [EnumDisplayName("DepressureTimesItem05")] Item05 = 5,
        [EnumDisplayName("DepressureTimesItem06")] Item06 = 6,
        [EnumDisplayName("DepressureTimesItem07")] Item07 = 7,
        [EnumDisplayName("DepressureTimesItem08")] Item08 = 8,
        [EnumDisplayName("DepressureTimesItem09")] Item09 = 9,
        [EnumDisplayName("DepressureTimesItem10")] Item10 = 10,
        [EnumDisplayName("DepressureTimesItem11")] Item11 = 11,
        [EnumDisplayName("DepressureTimesItem12")] Item12 = 12,
        [EnumDisplayName("DepressureTimesItem13")] Item13 = 13,
        [EnumDisplayName("DepressureTimesItem14")] Item14 = 14,
        [EnumDisplayName("DepressureTimesItem15")] Item15 = 15,
    }
}
