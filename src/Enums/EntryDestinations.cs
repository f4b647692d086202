using BlockEditor2.Attributes;

namespace BlockEditor2.Enums
{
    /// <summary>
    /// Where a watch result is entered [Arg2].
    /// </summary>
    public enum EntryDestinations
    {
        [EnumDisplayName("EntryDestinationB_Ctrl1")] B_Ctrl1 = 1,
        [EnumDisplayName("EntryDestinationB_Ctrl2")] B_Ctrl2 = 2,
        [EnumDisplayName("EntryDestinationB_Ctrl3")] B_Ctrl3 = 3,
        [EnumDisplayName("EntryDestinationB_Ctrl4")] B_Ctrl4 = 4,
        [EnumDisplayName("EntryDestinationB_Ctrl5")] B_Ctrl5 = 5,
        [EnumDisplayName("EntryDestinationB_Ctrl6")] B_Ctrl6 = 6,
    }
}
