using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// State set on an output pin, one 2-bit field per pin.
    /// </summary>
    public enum PinStates
    {
        [EnumDisplayName("PinStateHOLD")] HOLD = 0,
        [EnumDisplayName("PinStateON")] ON   = 1,
        [EnumDisplayName("PinStateOFF")] OFF  = 2,
    }
}
