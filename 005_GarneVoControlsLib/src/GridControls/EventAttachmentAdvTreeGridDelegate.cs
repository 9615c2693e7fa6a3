/*
 * Declares the profile-view mode enum and the handler signatures for grid rows, participants and
 * email or attachment requests. Every delegate here returns void and takes the sender plus one
 * argument object, so any data a handler passes back must go through that object.
 * Participant-based request types, such as the email search, delete, copy and move ones and
 * RequestViewProfileEventArgs, derive from AdvTreeGridSingleParticipantEventArgs. An event of one
 * of these types calls each subscribed handler in turn.
 */
namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// Stored in RequestViewProfileEventArgs.ViewParticipantType; Add is the zero member, so a new
    /// args object holds Add until some code sets View.
    /// </summary>
    public enum ViewProfileTypes
    {
        Add,
        View
    }

    /// <summary>
    /// Single and double row clicks get separate delegates and argument types, so a handler for one
    /// cannot be attached to the other.
    /// </summary>
    public delegate void EventAttachmentRowSingleClick(object sender, SingleClickAttachmentGridRowEventArgs e);
    public delegate void EventAttachmentRowDoubleClick(object sender, DoubleClickAttachmentGridRowEventArgs e);
    public delegate void EventGroupNodeAfterSelected(object sender, SelectedGroupNodeEventArgs e);
    /// <summary>
    /// Loading signatures for attachments, related emails and participants, each with its own
    /// argument type.
    /// </summary>
    public delegate void EventAttachmentLoading(object sender, LoadingAttachmentEventArgs e);
    public delegate void EventRelatedEmailLoading(object sender, LoadingRelatedEmailEventArgs e);
    public delegate void EventParticipantLoading(object sender, LoadingParticipantEventArgs e);
    public delegate void EventParticipantClick(object sender, ClickParticipantEventArgs e);
    public delegate void EventParticipantDoubleClick(object sender, DoubleClickParticipantEventArgs e);
    public delegate void EventGotoAEMClick(object sender, ClickGotoAemEventArgs e);
    public delegate void EventOnError(object sender, ErrorEventArgs e);
    /// <summary>
    /// Related-email grid signatures for row clicks, insertion, load, selection and completed
    /// deletion.
    /// </summary>
    public delegate void EventRelatedEmailRowSingleClick(object sender, SingleClickRelatedEmailGridRowEventArgs e);
    public delegate void EventRelatedEmailRowDoubleClick(object sender, DoubleClickRelatedEmailGridRowEventArgs e);
    public delegate void EventRelatedEmailInserted(object sender, InsertRelatedEmailEventArgs e);
    public delegate void EventRelatedEmailLoad(object sender, LoadRelatedEmailsEventArgs e);
    public delegate void EventRelatedEmailAfterSelected(object sender, AfterSelectedRelatedEmailEventArgs e);
    public delegate void EventRelatedEmailDelComplated(object sender, DelComplatedRelatedEmailEventArgs e);
    public delegate void EventParticipantAfter(object sender, AfterParticipantEventArgs e);

    //邮件的相关操作
    public delegate void EventRequestOpenEmail(object sender, RequestOpenEmailEventArgs e);
    /// <summary>
    /// Email action requests: refresh, jump to the latest email in a conversation, reply, forward,
    /// forward as attachment and send.
    /// </summary>
    public delegate void EventRequestRefresh(object sender, RequestRefreshEventArgs e);
    public delegate void EventRequestLatesEmailInConversation(object sender, RequestLatesEmailInConversationEventArgs e);
    public delegate void EventRequestReply(object sender, RequestReplyRelatedEmailEventArgs e);
    public delegate void EventRequestForward(object sender, RequestForwardRelatedEmailEventArgs e);
    public delegate void EventRequestForwardAsAttachment(object sender, RequestForwardEmailAsAttachmentEventArgs e);
    public delegate void EventRequestSendEmail(object sender, RequestSendEmailEventArgs e);

    /// <summary>
    /// Delete-all and single delete use distinct argument types, so their delegate types are not
    /// interchangeable.
    /// </summary>
    public delegate void EventRequestDelAll(object sender, RequestDelAllRelatedEmailEventArgs e);
    public delegate void EventRequestDel(object sender, RequestDelRelatedEmailEventArgs e);

    public delegate void EventRequestOpen(object sender, RequestOpenRelatedEmailEventArgs e);
    public delegate void EventRequestMarkRead(object sender, RequestMarkReadRelatedEmailEventArgs e);
    public delegate void EventRequestMarkUnRead(object sender, RequestMarkUnReadRelatedEmailEventArgs e);

    /// <summary>
    /// Pop-out requests come in three forms: by starter, by subject line, and by either one, each
    /// with its own argument class.
    /// </summary>
    public delegate void EventRequestPopuOutStarterEmail(object sender, RequestPopuOutStarterRelatedEmailEventArgs e);
    public delegate void EventRequestPopuOutSubjectLineEmail(object sender, RequestPopuOutSubjectLineRelatedEmailEventArgs e);
    public delegate void EventRequestPopuOutStarterOrSubjectLineEmail(object sender, RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs e);
    public delegate void EventRequestPrint(object sender, RequestPrintRelatedEmailEventArgs e);


    public delegate void EventRequestAddBlacklist(object sender, RequestAddBlacklistArgs e);
    public delegate void EventRequestRemoveBlacklist(object sender, RequestRemoveBlacklistArgs e);

    /// <summary>
    /// Attachment requests to save as, open and forward, each typed separately.
    /// </summary>
    public delegate void EventRequestSaveAsAttachment(object sender, RequestSaveAsAttachmentEventArgs e);

    public delegate void EventRequestOpenAttachment(object sender, RequestOpenAttachmentEventArgs e);
    public delegate void EventRequestForwardAttachment(object sender, RequestForwardAttachmentEventArgs e);

    /// <summary>
    /// Attachment searches split two ways, by organization or by address and in a plain or a To
    /// form, which gives four signatures.
    /// </summary>
    public delegate void EventRequestSearchAttachmentWithOrganization(object sender, RequestSearchAttachmentWithOrganizationEventArgs e);
    public delegate void EventRequestSearchAttachmentWithAddress(object sender, RequestSearchAttachmentWithAddressEventArgs e);
    public delegate void EventRequestSearchToAttachmentWithOrganization(object sender, RequestSearchToAttachmentWithOrganizationEventArgs e);
    public delegate void EventRequestSearchToAttachmentWithAddress(object sender, RequestSearchToAttachmentWithAddressEventArgs e);

    /// <summary>
    /// Its args carry the single participant plus a ViewProfileTypes field holding Add or View.
    /// </summary>
    public delegate void EventRequestViewProfile(object sender, RequestViewProfileEventArgs e);


    /// <summary>
    /// From here on each action has an Address and a Domain variant, and every argument class
    /// involved wraps one Participant passed to its base constructor.
    /// </summary>
    public delegate void EventRequestSearchEmailsWithAddress(object sender, RequestSearchEmailsWithAddressEventArgs e );
    public delegate void EventRequestSearchEmailsWithDomain(object sender, RequestSearchEmailsWithDomainEventArgs e);
    public delegate void EventRequestSearchToEmailsWithAddress(object sender, RequestSearchToEmailsWithAddressEventArgs e );
    public delegate void EventRequestSearchToEmailsWithDomain(object sender, RequestSearchToEmailsWithDomainEventArgs e );

    /// <summary>
    /// Delete by address or domain uses the same single-participant argument shape as the searches.
    /// </summary>
    public delegate void EventRequestDeleteEmailsWithAddress(object sender, RequestDeleteEmailsWithAddressEventArgs e );
    public delegate void EventRequestDeleteEmailsWithDomain(object sender, RequestDeleteEmailsWithDomainEventArgs e );

    public delegate void EventRequestCopyEmailsWithAddress(object sender, RequestCopyEmailsWithAddressEventArgs e);
    public delegate void EventRequestCopyEmailsWithDomain(object sender, RequestCopyEmailsWithDomainEventArgs e);


    public delegate void EventRequestMoveEmailsWithAddress(object sender, RequestMoveEmailsWithAddressEventArgs e);
    public delegate void EventRequestMoveEmailsWithDomain(object sender, RequestMoveEmailsWithDomainEventArgs e);

    

}
