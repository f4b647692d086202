using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// What a condition compares [Arg1]; 7 and 8 are the input and output signal words.
    /// </summary>
    public enum CompareTargets
    {
        [EnumDisplayName("CompareTargetCommandPosition")] CommandPosition        = 0,
        [EnumDisplayName("CompareTargetActualPosition")] ActualPosition         = 1,
        [EnumDisplayName("CompareTargetPositionFollowingError")] PositionFollowingError = 2,
        [EnumDisplayName("CompareTargetCommandSpeed")] CommandSpeed           = 3,
        [EnumDisplayName("CompareTargetActualSpeed")] ActualSpeed            = 4,
        [EnumDisplayName("CompareTargetCommandTorque")] CommandTorque          = 5,
        [EnumDisplayName("CompareTargetTimeCount")] TimeCount              = 6,
        [EnumDisplayName("CompareTargetInputSignal")] InputSignal            = 7,
        [EnumDisplayName("CompareTargetOutputSignal")] OutputSignal           = 8,
        [EnumDisplayName("CompareTargetCommandPressure")] CommandPressure        = 9,
        [EnumDisplayName("CompareTargetActualPressure")] ActualPressure         = 10,
        [EnumDisplayName("CompareTargetPressureFollowingError")] PressureFollowingError = 11,
    }
}
