/*
 * Declares the model behind conversation panes. Each load method takes a mail's entry and store
 * IDs, with one method per ViewConversationRelatedEmailWay choice (large, medium, small, custom
 * mode, normal email). A parallel set of methods loads the send-reply content. CurrentConversation
 * and CurrentModelDataType hold what was loaded and what kind it is.
 */
using GarneVo.DataSource;

namespace ElteLor.ConversationController
{
    /// <summary>
    /// Loads the conversation of a mail (by mode) and hands it to its view.
    /// </summary>
    public interface IConversationModel
    {
        Conversation CurrentConversation { get; set; }
        ConversationModeDataTypes CurrentModelDataType { get; set; }
        /// <summary>
        /// Failure and deletion are reported through the EventArgs-based delegates declared next to
        /// the view enums.
        /// </summary>
        event EventLoadConversationDefeated LoadConversationDefeated;
        event EventReleatedEmailDeleted RelatedEmailDeleted;
        void LoadLargeConversation(string entryID, string storeID);
        void LoadMediumConversation(string entryID, string storeID);
        void LoadSmailConversation(string entryID, string storeID);
        void LoadCustomModeConversation(string entryID, string storeID, CEMCustomMode customMode);
        void LoadNormalEmailConversation(string entryID, string storeID, bool isLastEmail, Conversation.ConversationTypes conversationType);
        void LoadLargeSendReplyContent(string entryID, string storeID);
        void LoadMediumSendReplyContent(string entryID, string storeID);
        void LoadSmailSendReplyContent(string entryID, string storeID);
        void LoadCustomModeSendReplyContent(string entryID, string storeID, CEMCustomMode customMode);
        void RefreshCoversationContainerText();
        /// <summary>
        /// More than one view can be registered on a model, and RemoveConversationView undoes
        /// AddConversationView.
        /// </summary>
        void AddConversationView(IConversationView conversationView);
        void RemoveConversationView(IConversationView conversationView);
    }
}
