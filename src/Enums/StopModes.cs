using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Stop mode [Arg1].
    /// </summary>
    public enum StopModes
    {
        [EnumDisplayName("StopModeDecelerationStop")] DecelerationStop = 0,
        [EnumDisplayName("StopModeImmediatelyStop")] ImmediatelyStop  = 1,
    }
}
