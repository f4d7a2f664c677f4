namespace MOM
{
    /// <summary>
    /// The Class value each object reports, numbered as in Outlook; only the item classes are named.
    /// </summary>
    public enum OlObjectClass
    {
        olAppointment = 26,
        olContact = 40,
        olDocument = 41,
        olJournal = 42,
        olMail = 43,
        olNote = 44,
        olPost = 45,
        olTask = 48,
        olMeetingRequest = 53,
        olMeetingCancellation = 54,
        olMeetingResponseNegative = 55,
        olMeetingResponsePositive = 56,
        olMeetingResponseTentative = 57,
        olDistributionList = 69
    }
}
