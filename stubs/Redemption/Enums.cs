// Stand-in for Interop.Redemption: its enumerations (folder and item values as in Outlook).
namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10,
        olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16, olFolderConflicts = 19, olFolderSyncIssues = 20,
        olFolderLocalFailures = 21, olFolderServerFailures = 22, olFolderJunk = 23, olFolderRssFeeds = 25, olFolderToDo = 28,
        olFolderManagedEmail = 29, olFolderSuggestedContacts = 30, olFolderOutlookSearch = 31
    }
    public enum rdoItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5, olPostItem = 6, olDistributionListItem = 7 }
    public enum rdoAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum rdoBodyFormat { rdoBodyFormatPlain = 1, rdoBodyFormatHTML = 2, rdoBodyFormatRichText = 3 }
    public enum rdoFolderKind { fkRoot = 0, fkGeneric = 1, fkSearch = 2 }
    public enum TxStoreKind { skUnknown = 0, skPstAnsi = 1, skPstUnicode = 2, skPrimaryExchangeMailbox = 3, skDelegateExchangeMailbox = 4, skPublicFolders = 5 }
    public enum rdoAccountType { atOther = 0, atPOP3 = 1, atIMAP = 2, atExchange = 3, atHTTP = 4, atLDAP = 5 }
    public enum rdoExchangeConnectionMode
    {
        olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500, olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800
    }
    /// <summary>Flags of RDOMail.Delete.</summary>
    public enum redDeleteFlags { dfSoftDelete = 0, dfMoveToDeletedItems = 1, dfHardDelete = 2 }
}
