using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Analog input [Arg1].
    /// </summary>
    public enum AnalogInputs
    {
        [EnumDisplayName("AnalogInputAI1")] AI1 = 0,
        [EnumDisplayName("AnalogInputAI2")] AI2 = 1,
        [EnumDisplayName("AnalogInputAI3")] AI3 = 2,
    }
}
