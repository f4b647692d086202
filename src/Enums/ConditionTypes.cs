using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// How a condition block acts [Arg5_L].
    /// </summary>
    public enum ConditionTypes
    {
        [EnumDisplayName("ConditionTypesJudgment")] Judgment = 0,
        [EnumDisplayName("ConditionTypesWaitTrue")] WaitTrue = 1,
    }
}
