using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Time unit of a timer: unit n is parameter Pr60.(60+n).
    /// </summary>
    public enum TimeUints
    {
        [EnumDisplayName("TimeUintItem01")] Item01 = 0,
        [EnumDisplayName("TimeUintItem02")] Item02 = 1,
        [EnumDisplayName("TimeUintItem03")] Item03 = 2,
        [EnumDisplayName("TimeUintItem04")] Item04 = 3,
    }
}
