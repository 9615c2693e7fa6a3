/*
 * Declares what a conversation pane's controller accepts: a model and a view are handed in, and
 * then the pane's requests go through it (loading, switching text and HTML, quick reply, new
 * message, refreshing state).
 */
using GarneVo.DataSource;

namespace ElteLor.ConversationController
{
    /// <summary>
    /// Takes a pane's requests to its model.
    /// </summary>
    public interface IConversationControl
    {
        void SetModel(IConversationModel paramModel);
        void SetView(IConversationView paramView);
        void RequestSwitchContentTextWayToContenHtmlWay();
        void RequestSwitchContentHtmlWayToContentTextWay();
        void RequestLoadConversation(string entryID, string storeID);
        void RequestLoadReplyEmail(string entryID, string storeID);
        void RequestLoadLastEmailOfConversation(RelatedEmail relatedEmail);
        void RequestRefreshCoversationContainerText();
        /// <summary>
        /// replayMethod picks between answering the sender and answering everyone, as
        /// QuickReplayMethods defines.
        /// </summary>
        void RequestQuickReply(QuickReplayMethods replayMethod, string replyContent, bool isDisplayReplyEmail);
        void RequestCreateMessage(bool isReplyAll);
        void SetViewState();
    }
}
