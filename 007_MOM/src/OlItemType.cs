namespace MOM
{
    /// <summary>
    /// Item kinds for CreateItem and Items.Add, numbered as in Outlook's object model that MOM
    /// mirrors; the provider casts its own OlItemType to this one by value.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7
    }
}
