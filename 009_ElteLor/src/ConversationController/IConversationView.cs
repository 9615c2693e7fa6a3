using GarneVo.DataSource;

namespace ElteLor.ConversationController
{
    /// <summary>
    /// A pane that shows a conversation: the controller and the model read the user's choices from it
    /// and push the loaded conversation and the pane's state into it.
    /// </summary>
    public interface IConversationView
    {
        void EnableQuickReply();
        void DisableQuickReply();
        void EnableHasMoreAEM();
        void DisableHasMoreAEM();
        void SwitchDisplayWay(ViewDisplayWay viewDisplayWay);
        void ContentTextWayToContentHtmlWay();
        void ContentHtmlWayToContentTextWay();
        ViewConversationRelatedEmailWay GetViewConversationWay();
        ViewShowAEMWay GetViewShowAEMWay();
        ViewAEMSortWay GetAEMSortWay();
        CEMCustomMode GetChoosedCEMCustomMode();
        void UpdateRelatedEmailOfConversation(RelatedEmail relatedEmail);
        void UpdateConversation(IConversationModel parentModel);
        void UpdateConversationContainerText();
    }
}
