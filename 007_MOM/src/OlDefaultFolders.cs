namespace MOM
{
    /// <summary>
    /// Default folders, numbered as in Outlook. olFolderTopLevel is MOM's own: the zero value that
    /// Folders.Add takes when no type is given.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderTopLevel = 0,
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16,
        olFolderJunk = 23
    }
}
