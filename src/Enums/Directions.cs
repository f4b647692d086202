using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Direction of a move [Arg4].
    /// </summary>
    public enum Directions
    {
        [EnumDisplayName("DirectionsPositive")] Positive = 0,
        [EnumDisplayName("DirectionsNegative")] Negative = 1,
    }
}
