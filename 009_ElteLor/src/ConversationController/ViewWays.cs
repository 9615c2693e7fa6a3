using System;

namespace ElteLor.ConversationController
{
    /// <summary>
    /// How the related mails of a conversation are gathered: the same choices as ViewConversationWay
    /// (0, 1, 2 are the registry's ViewConversationWay).
    /// </summary>
    public enum ViewConversationRelatedEmailWay
    {
        Largel,
        Medium,
        Small,
        CustomMode,
        NormalEmail
    }

    /// <summary>
    /// What the model holds after a load.
    /// </summary>
    public enum ConversationModeDataTypes
    {
        Conversation,
        NormalEmail,
        CustomModeNormalEmail,
        LastEmailOfConversation
    }

    /// <summary>
    /// What a pane shows.
    /// </summary>
    public enum ViewDisplayWay
    {
        Initialization,
        Normal,
        CustomModeNormal,
        Conversation,
        RelatedEmailsSelected,
        ParticipantSelected
    }

    public enum ViewShowAEMWay
    {
        ShowAllAEM,
        ShowPartAEM
    }

    /// <summary>
    /// Order of the AEMs: ASC oldest first, DESC newest first (registry "AEM Sort Direction" 1).
    /// </summary>
    public enum ViewAEMSortWay
    {
        ASC = 0,
        DESC = 1
    }

    /// <summary>
    /// Layout of the side panel: its sections, the pocket-size tabs, or the first-run page.
    /// </summary>
    public enum ViewXPanelDisplayMode
    {
        StandardMode,
        PocketSize,
        AD
    }

    /// <summary>
    /// All sections of the panel, or one section zoomed to fill it.
    /// </summary>
    public enum ViewXPanelDisplayWay
    {
        Standard,
        RelatedEmailFullScreen,
        ParticipantFullScreen,
        AttachmentFullScreen,
        ReplyItemFullScreen
    }

    public enum ViewContentDisplayWay
    {
        Html,
        Text
    }

    public enum QuickReplayMethods
    {
        ReplaySender,
        ReplayAll
    }

    public delegate void EventLoadConversationDefeated(object sender, EventArgs e);

    public delegate void EventReleatedEmailDeleted(object sender, EventArgs e);
}
