namespace GarneVo.ControlsLib.ConversationBrowser
{
    /// <summary>A click on an AEM's subject link (outlook:ENTRYID) in the conversation page.</summary>
    public class AemSubjectClickEventArgs : System.EventArgs
    {
        public readonly string EntryID;
        public readonly string StoreID;

        public AemSubjectClickEventArgs(string entryID, string storeID)
        {
            EntryID = entryID;
            StoreID = storeID;
        }
    }

    /// <summary>A click on an attachment or inline image link (cid:MD5) in the conversation page.</summary>
    public class AttachmentClickEventArgs : System.EventArgs
    {
        public readonly string Md5;

        public AttachmentClickEventArgs(string md5)
        {
            Md5 = md5;
        }
    }

    public delegate void EventAemSubjectClick(object sender, AemSubjectClickEventArgs e);
    public delegate void EventAttachmentClick(object sender, AttachmentClickEventArgs e);
    public delegate void EventLoadConversationComplated(object sender);
}
