using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// How a watch block combines with the block before it [Arg5_H].
    /// </summary>
    public enum PreviousLosicalOperations
    {
        [EnumDisplayName("PreviousLosicalOperationAND")] AND = 0,
        [EnumDisplayName("PreviousLosicalOperationOR")] OR  = 1,
    }
}
