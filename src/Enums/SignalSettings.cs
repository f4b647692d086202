using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Setting of one signal in a paired-bit field: the upper bit enables the compare, the lower bit is the state.
    /// </summary>
    public enum SignalSettings
    {
        [EnumDisplayName("SignalSettingNoCompere")] NoCompere = 0,
        [EnumDisplayName("SignalSettingOFF")] OFF       = 0x10000,
        [EnumDisplayName("SignalSettingON")] ON        = 0x10001,
    }
}
