using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Homing method [Arg1].
    /// </summary>
    public enum HomingMethods
    {
        [EnumDisplayName("HomingMethodHomeOnly")] HomeOnly       = 0,
        [EnumDisplayName("HomingMethodHomeAndZphase")] HomeAndZphase  = 1,
        [EnumDisplayName("HomingMethodActualPosition")] ActualPosition = 2,
    }
}
