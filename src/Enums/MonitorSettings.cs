using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Monitor setting, one 2-bit field per monitor.
    /// </summary>
    public enum MonitorSettings
    {
        [EnumDisplayName("MonitorStateHOLD")] HOLD      = 0,
        [EnumDisplayName("MonitorStateSTART")] START     = 1,
        [EnumDisplayName("MonitorStateSTOP_HOLD")] STOP_HOLD = 2,
        [EnumDisplayName("MonitorStateSTOP_OFF")] STOP_OFF  = 3,
    }
}
