// Stand-in for the Outlook primary interop assembly: its enumerations (values as in Outlook).
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5, olPostItem = 6, olDistributionListItem = 7 }
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10,
        olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16, olFolderConflicts = 19, olFolderSyncIssues = 20,
        olFolderLocalFailures = 21, olFolderServerFailures = 22, olFolderJunk = 23, olFolderRssFeeds = 25, olFolderToDo = 28,
        olFolderManagedEmail = 29, olFolderSuggestedContacts = 30
    }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }
    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }
    /// <summary>
    /// Only seven of Outlook's object classes are named here; the real OlObjectClass has many more
    /// members, so other Class values have no name in this stub.
    /// </summary>
    public enum OlObjectClass { olApplication = 0, olNamespace = 1, olFolder = 2, olExplorer = 34, olInspector = 35, olMail = 43, olContact = 40 }
    public enum OlFlagStatus { olNoFlag = 0, olFlagComplete = 1, olFlagMarked = 2 }
    public enum OlCategoryColor
    {
        olCategoryColorNone = 0, olCategoryColorRed = 1, olCategoryColorOrange = 2, olCategoryColorPeach = 3, olCategoryColorYellow = 4,
        olCategoryColorGreen = 5, olCategoryColorTeal = 6, olCategoryColorOlive = 7, olCategoryColorBlue = 8, olCategoryColorPurple = 9,
        olCategoryColorMaroon = 10, olCategoryColorSteel = 11, olCategoryColorDarkSteel = 12, olCategoryColorGray = 13, olCategoryColorDarkGray = 14,
        olCategoryColorBlack = 15, olCategoryColorDarkRed = 16, olCategoryColorDarkOrange = 17, olCategoryColorDarkPeach = 18,
        olCategoryColorDarkYellow = 19, olCategoryColorDarkGreen = 20, olCategoryColorDarkTeal = 21, olCategoryColorDarkOlive = 22,
        olCategoryColorDarkBlue = 23, olCategoryColorDarkPurple = 24, olCategoryColorDarkMaroon = 25
    }
    public enum OlCategoryShortcutKey
    {
        olCategoryShortcutKeyNone = 0, olCategoryShortcutKeyCtrlF2 = 1, olCategoryShortcutKeyCtrlF3 = 2, olCategoryShortcutKeyCtrlF4 = 3,
        olCategoryShortcutKeyCtrlF5 = 4, olCategoryShortcutKeyCtrlF6 = 5, olCategoryShortcutKeyCtrlF7 = 6, olCategoryShortcutKeyCtrlF8 = 7,
        olCategoryShortcutKeyCtrlF9 = 8, olCategoryShortcutKeyCtrlF10 = 9, olCategoryShortcutKeyCtrlF11 = 10, olCategoryShortcutKeyCtrlF12 = 11
    }
}
