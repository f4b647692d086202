using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// What a watch block does with its own result [Arg5_L].
    /// </summary>
    public enum SelfLosicals
    {
        [EnumDisplayName("SelfLosicalKEEP")] KEEP = 0,
        [EnumDisplayName("SelfLosicalTURN")] TURN = 1,
    }
}
