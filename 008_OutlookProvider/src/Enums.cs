namespace OutlookProvider
{
    // The provider's own copies of the MOM enums its members take and return; each member keeps
    // MOM's value, since the wrappers convert between the two by casting.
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

    public enum OlStoreType
    {
        olStoreDefault = 1,
        olStoreUnicode = 2,
        olStoreANSI = 3
    }

    public enum OlSensitivity
    {
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2,
        olConfidential = 3
    }

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2
    }

    public enum OlRemoteStatus
    {
        olRemoteStatusNone = 0,
        olUnMarked = 1,
        olMarkedForDownload = 2,
        olMarkedForCopy = 3,
        olMarkedForDelete = 4
    }

    public enum OlDownloadState
    {
        olHeaderOnly = 0,
        olFullItem = 1
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }

    public enum OlFlagStatus
    {
        olNoFlag = 0,
        olFlagComplete = 1,
        olFlagMarked = 2
    }

    public enum OlFlagIcon
    {
        olNoFlagIcon = 0,
        olPurpleFlagIcon = 1,
        olOrangeFlagIcon = 2,
        olGreenFlagIcon = 3,
        olYellowFlagIcon = 4,
        olBlueFlagIcon = 5,
        olRedFlagIcon = 6
    }

    public enum OlUserPropertyType
    {
        olOutlookInternal = 0,
        olText = 1,
        olNumber = 3,
        olDateTime = 5,
        olYesNo = 6,
        olDuration = 7,
        olKeywords = 11,
        olPercent = 12,
        olCurrency = 14,
        olFormula = 18,
        olCombination = 19
    }

    public enum OlTaskResponse
    {
        olTaskSimple = 0,
        olTaskAssign = 1,
        olTaskAccept = 2,
        olTaskDecline = 3
    }

    public enum OlTaskStatus
    {
        olTaskNotStarted = 0,
        olTaskInProgress = 1,
        olTaskComplete = 2,
        olTaskWaiting = 3,
        olTaskDeferred = 4
    }

    public enum OlTaskOwnership
    {
        olNewTask = 0,
        olDelegatedTask = 1,
        olOwnTask = 2
    }

    public enum OlTaskDelegationState
    {
        olTaskNotDelegated = 0,
        olTaskDelegationUnknown = 1,
        olTaskDelegationAccepted = 2,
        olTaskDelegationDeclined = 3
    }

    public enum OlMailingAddress
    {
        olNone = 0,
        olHome = 1,
        olBusiness = 2,
        olOther = 3
    }

    public enum OlGender
    {
        olUnspecified = 0,
        olFemale = 1,
        olMale = 2
    }

    public enum OlTrackingStatus
    {
        olTrackingNone = 0,
        olTrackingDelivered = 1,
        olTrackingNotDelivered = 2,
        olTrackingNotRead = 3,
        olTrackingRecallFailure = 4,
        olTrackingRecallSuccess = 5,
        olTrackingRead = 6,
        olTrackingReplied = 7
    }

    public enum OlResponseStatus
    {
        olResponseNone = 0,
        olResponseOrganized = 1,
        olResponseTentative = 2,
        olResponseAccepted = 3,
        olResponseDeclined = 4,
        olResponseNotResponded = 5
    }

    public enum OlPermission
    {
        olUnrestricted = 0,
        olDoNotForward = 1,
        olPermissionTemplate = 2
    }

    public enum OlPermissionService
    {
        olUnknown = 0,
        olWindows = 1,
        olPassport = 2
    }

    public enum OlNoteColor
    {
        olBlue = 0,
        olGreen = 1,
        olPink = 2,
        olYellow = 3,
        olWhite = 4
    }

    public enum OlExchangeConnectionMode
    {
        olNoExchange = 0,
        olOffline = 100,
        olCachedOffline = 200,
        olDisconnected = 300,
        olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500,
        olCachedConnectedDrizzle = 600,
        olCachedConnectedFull = 700,
        olOnline = 800
    }

    public enum OlDisplayType
    {
        olUser = 0,
        olDistList = 1,
        olForum = 2,
        olAgent = 3,
        olOrganization = 4,
        olPrivateDistList = 5,
        olRemoteUser = 6
    }

    public enum OlBodyFormat
    {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddedItem = 5,
        olEmbeddeditem = olEmbeddedItem,
        olOLE = 6
    }

    public enum OlRecurrenceType
    {
        olRecursDaily = 0,
        olRecursWeekly = 1,
        olRecursMonthly = 2,
        olRecursMonthNth = 3,
        olRecursYearly = 5,
        olRecursYearNth = 6
    }

    public enum OlDaysOfWeek
    {
        olSunday = 1,
        olMonday = 2,
        olTuesday = 4,
        olWednesday = 8,
        olThursday = 16,
        olFriday = 32,
        olSaturday = 64
    }
}
