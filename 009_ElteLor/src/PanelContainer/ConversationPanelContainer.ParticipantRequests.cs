/*
 * Handles requests raised by the conversation panel's child controls: opening or deleting the
 * current conversation's messages, zooming the participant, related-email and attachment panes,
 * toggling search bars, and acting on participants chosen in the participant grid. Most
 * participant actions first pass a gate that stops when the product is not activated and the trial
 * has expired. They then check with ConversationBusiness that matching emails exist, ask for
 * confirmation or a selection, and hand off to the mail, contact or ContactNetwork managers.
 * Shared state read here includes _displayWay, _conversationModel.CurrentConversation,
 * _xPanelDisplayWay with the _panelDisplyModeChanging flag, and isCancelMove, which the delete
 * handlers reset.
 */
#region

using System;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.Business;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.ControlsLib;
using GarneVo.ControlsLib.ConversationBrowser;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using GarneVo.Utils.Config;
using GarneVo.Utils.Form;
using ElteLor.ConversationController;
using ElteLor.PopupForm;
using log4net;
using Outlook = Microsoft.Office.Interop.Outlook;
using Participant = GarneVo.DataSource.Participant;

#endregion

namespace ElteLor.PanelContainer
{
	internal partial class ConversationPanelContainer : UserControl, IConversationView
	{

		#region Private Functions

		/// <summary>
		/// Picks how to open according to _displayWay. The conversation modes open the whole
		/// current conversation through _messageManager in the chosen custom mode. Normal opens the
		/// single mail named by _entryID and _storeID. The participant and related-email selections
		/// open the conversation's ActivitesRelatedEmail through the RDO path. Any exception is
		/// shown to the user instead of reaching the caller.
		/// </summary>
		private void openConversationMessage()
		{
			try
			{
				if (_displayWay == ViewDisplayWay.NoData)
				{
					return;
				}
				switch (_displayWay)
				{
					case ViewDisplayWay.CustomModeNormal:
					case ViewDisplayWay.Conversation:
						// With no conversation loaded, these two modes do nothing.
						if (_conversationModel.CurrentConversation != null)
						{
							_messageManager.OpenConversationMessage(_conversationModel.CurrentConversation, _choosedCEMCustomMode);
						}
						break;
					case ViewDisplayWay.Normal:
						_rdoMailComManager.OpenRdoMail(_entryID, _storeID);
						break;
					case ViewDisplayWay.ParticipantSelected:
					case ViewDisplayWay.RelatedEmailsSelected:
						openRelatedEmailWithRdo(_conversationModel.CurrentConversation.ActivitesRelatedEmail.EntryID, _conversationModel.CurrentConversation.ActivitesRelatedEmail.StoreID);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		

		/// <summary>
		/// Fills the queue bar with every queue from _queueBusines when it is set; otherwise the
		/// bar is left as it is.
		/// </summary>
		private void priorityQueueBar1_Load(object sender, EventArgs e)
		{
			if (_queueBusines != null)
			{
				CustomQueueCollection items = _queueBusines.GetAllQueues();
				queueBar.LoadQueue(items);
			}
		}

		/// <summary>
		/// Keeps a single PriorityQueueManage window. A non-zero ActiveInstanceHandle means one is
		/// open, so it is found by form name and switched to the clicked queue; otherwise a new
		/// window is built for that queue and shown.
		/// </summary>
		private void queueBar_QueueItemClick(object sender, EventQueueItemClickArgs e)
		{
			if (!_isActived && _isTrailExpire)
			{
				ProjectUtils.OpenTrailExpire();
				return;
			}
			if (PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero)
			{
				var Pqm = (PriorityQueueManage)Application.OpenForms["PriorityQueueManage"];
				if (Pqm != null)
				{
					Pqm.ActiveForm(e.QueueID, e.QueueName);
				}
			}
			else
			{
				PriorityQueueManage Pqm = new PriorityQueueManage(_rdoMailComManager, _sbmLibManager, _sbmLibManager.ElmEngine, _sbmLibManager.ElmEngineContactbook, e.QueueID);
				// Records the new window's handle so that later clicks reuse it.
				PriorityQueueManage.ActiveInstanceHandle = Pqm.Handle;
				Pqm.Show();
			}
		}

		/// <summary>
		/// The button's Tag holds its current role. "ZoomOut" expands the participant pane to full
		/// screen, "ZoomIn" returns to the Standard layout, and any other tag does nothing.
		/// _panelDisplyModeChanging stays true only while switchXpanelDisplayWay runs, so code
		/// reading it can tell a layout switch is in progress.
		/// </summary>
		private void btn_ParticipantZoomOut_Click(object sender, EventArgs e)
		{
			string tag = btnParticipantZoom.Tag.ToString();
			if (tag.Equals("ZoomOut"))
			{
				_panelDisplyModeChanging = true;
				_xPanelDisplayWay = ViewXPanelDisplayWay.ParticipantFullScreen;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.ParticipantFullScreen, Height);
				_panelDisplyModeChanging = false;
			}
			else if (tag.Equals("ZoomIn"))
			{
				_panelDisplyModeChanging = true;
				_xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
				_panelDisplyModeChanging = false;
			}
		}

		/// <summary>
		/// Same Tag-driven toggle as the participant button, but for the related-email pane, using
		/// RelatedEmailFullScreen.
		/// </summary>
		private void btn_RelatedEmailZoomOut_Click(object sender, EventArgs e)
		{
			string tag = btnRelatedEmailZoom.Tag.ToString();
			if (tag.Equals("ZoomOut"))
			{
				_panelDisplyModeChanging = true;
				_xPanelDisplayWay = ViewXPanelDisplayWay.RelatedEmailFullScreen;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.RelatedEmailFullScreen, Height);
				_panelDisplyModeChanging = false;
			}
			else if (tag.Equals("ZoomIn"))
			{
				_panelDisplyModeChanging = true;
				_xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
				_panelDisplyModeChanging = false;
			}
		}

		/// <summary>
		/// Tag-driven toggle for the attachment pane between AttachmentFullScreen and Standard.
		/// </summary>
		private void btn_AttachmentZoomOut_Click(object sender, EventArgs e)
		{
			string tag = btnAttachmentZoom.Tag.ToString();
			if (tag.Equals("ZoomOut"))
			{
				_xPanelDisplayWay = ViewXPanelDisplayWay.AttachmentFullScreen;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.AttachmentFullScreen, Height);
				_panelDisplyModeChanging = false;
			}
			else if (tag.Equals("ZoomIn"))
			{
				_panelDisplyModeChanging = true;
				_xPanelDisplayWay = ViewXPanelDisplayWay.Standard;
				_panelDisplyModeChanging = false;
				switchXpanelDisplayWay(ViewXPanelDisplayWay.Standard, Height);
			}
		}

		/// <summary>
		/// This handler and the four after it each flip the search toolbar of one view: plain text,
		/// HTML, attachments, participants and related emails.
		/// </summary>
		private void btnSearchContentTxt_Click(object sender, EventArgs e)
		{
			conversationText.SearchToolsBarVisible = !conversationText.SearchToolsBarVisible;
		}

		private void btnSearchContentHtml_Click(object sender, EventArgs e)
		{
			conversationHtml.SearchToolsBarVisible = !conversationHtml.SearchToolsBarVisible;
		}

		private void btnQueryAttachments_Click(object sender, EventArgs e)
		{
			advTreeGridAttachment.SearchToolsBarVisible = !advTreeGridAttachment.SearchToolsBarVisible;
		}

		private void btnQueryParticipants_Click(object sender, EventArgs e)
		{
			advTreeGridParticipant.SearchToolsBarVisible = !advTreeGridParticipant.SearchToolsBarVisible;
		}

		private void btnQueryRelatedEmail_Click(object sender, EventArgs e)
		{
			advTreeGridRelatedEmail.SearchToolsBarVisible = !advTreeGridRelatedEmail.SearchToolsBarVisible;

		}

		/// <summary>
		/// Opening from the text view goes through the same display-way dispatch as other open
		/// requests.
		/// </summary>
		private void conversationText_RequestOpenConversation(object sender)
		{
			openConversationMessage();
		}

		/// <summary>
		/// After a Yes answer, deletes each related email of the current conversation through RDO
		/// by its EntryID and StoreID.
		/// </summary>
		private void conversationText_RequestDelConversation(object sender)
		{
			var r = MessageBoxEx.Show(ResourceUtils.GetMessage("message021"), ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (r == DialogResult.Yes)
			{
				try
				{

					foreach (RelatedEmail em in _conversationModel.CurrentConversation.RelatedEmails)
					{
						string entryId = em.EntryID;
						string storeId = em.StoreID;

						try
						{
							_rdoMailComManager.DeleteMail(entryId, storeId);
						}
						catch (Exception ex)
						{
							// A failed delete does not stop the loop. For example, a mail already
							// removed elsewhere raises MAPI_E_NOT_FOUND and the loop moves on to
							// the next one.
							if (ex.Message.Contains("MAPI_E_NOT_FOUND")) { continue; }
						}
					}
				}
				catch (Exception ex)
				{
					// Failures outside the per-mail deletes, such as reading the conversation, end
					// up here.
					Errors.Show(ex);
				}
			}
		}

		/// <summary>
		/// A subject clicked in the HTML view opens through Outlook rather than the RDO path used
		/// by openConversationMessage.
		/// </summary>
		private void conversationHtml_AemSubjectClick(object sender, AemSubjectClickEventArgs e)
		{
			openRelatedEmailWithOutlook(e.EntryID, e.StoreID);
		}

		/// <summary>
		/// Attachments are looked up by their MD5 value.
		/// </summary>
		private void conversationHtml_AttachmentClick(object sender, AttachmentClickEventArgs e)
		{
			openAttachemnt(e.Md5);
		}

		private void advTreeGridParticipant_RequestAddBlacklist(object sender, RequestAddBlacklistArgs e)
		{
			// Only the first participant in the request is added to the blocked list.
			_outLookContactManager.AddParticipantToBlocked(e.Participants[0]);
		}

		private void advTreeGridParticipant_RequestRemoveBlacklist(object sender, RequestRemoveBlacklistArgs e)
		{

		}

		/// <summary>
		/// Checks menuHtmlMode when the content is not already shown as HTML, then fills the HTML
		/// view starting from the AEM index, passed as text.
		/// </summary>
		private void advTreeGridParticipant_GotoAEMClick(object sender, ClickGotoAemEventArgs e)
		{
			if (_contentContentDisplayWay != ViewContentDisplayWay.Html)
			{
				menuHtmlMode.Checked = true;
			}
			fillConversationHtml(e.AemIndex.ToString());
		}

		private void advTreeGridParticipant_RequestLatesEmailInConversation(object sender, RequestLatesEmailInConversationEventArgs e)
		{
			// An empty entry ID means there is no latest email to show.
			if (string.IsNullOrEmpty(e.EntryID))
			{
				return;
			}
			// Looks up the related email by entry ID to get the store ID that viewRelatedEmail
			// also needs.
			var relatedEmail = _conversationModel.CurrentConversation.RelatedEmails.FindRelatedEmailWithEntryID(e.EntryID);
			viewRelatedEmail(relatedEmail.EntryID, relatedEmail.StoreID);
		}

		private void advTreeGridParticipant_RequestViewProfile(object sender, RequestViewProfileEventArgs e)
		{
			// A participant with no name and no email cannot be matched to a contact, so nothing
			// opens. Telephones are passed as extra matching data.
			if (string.IsNullOrEmpty(e.Participant.Name) && (e.Participant.Emails == null || e.Participant.Emails.Count == 0))
			{
				return;
			}
			try
			{
				_outLookContactManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails, e.Participant.Telephones);
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}

		}

		/// <summary>
		/// A double-click does the same as the view-profile request.
		/// </summary>
		private void advTreeGridParticipant_ParticipantDoubleClick(object sender, DoubleClickParticipantEventArgs e)
		{
			if (string.IsNullOrEmpty(e.Participant.Name) && (e.Participant.Emails == null || e.Participant.Emails.Count == 0))
			{
				return;
			}
			try
			{
				_outLookContactManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails, e.Participant.Telephones);
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		private void advTreeGridParticipant_RequestSendEmai(object sender, RequestSendEmailEventArgs e)
		{
			try
			{
				if (e.Participants == null)
				{
					return;
				}
				// _messageManager builds the recipient string from the chosen participants and the
				// current conversation. When it is non-empty, a new Outlook mail to it is opened.
				string mailTo = _messageManager.GetFowaredOrSendEmailAddress(e.Participants, _conversationModel.CurrentConversation);

				if (!string.IsNullOrEmpty(mailTo))
				{
					_rdoMailComManager.SendOutlookMail(mailTo);
				}
				else
				{
					ParticipantEmailAddressCollection itemlist = new ParticipantEmailAddressCollection();
					foreach (var p in e.Participants)
					{
						foreach (ParticipantEmailAddress email in p.Emails)
						{
							itemlist.AddSample(email);
						}
					}
					{
						ParticipantEmailAddressCollection itemlist2 = new ParticipantEmailAddressCollection();
						foreach (ParticipantEmailAddress email in itemlist)
						{
							if (isAddressInCurrentCovnersation(email.Address))
							{
								itemlist2.AddSample(email);
							}
						}
					}

				}

			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		/// <summary>
		/// Deletes every related email sent from the participant's addresses. The steps are: trial
		/// gate, existence check, confirmation or address selection, search under a progress form,
		/// delete, then report the count.
		/// </summary>
		private void advTreeGridParticipant_RequestDeleteEmailsWithAddress(object sender, RequestDeleteEmailsWithAddressEventArgs e)
		{
			try
			{
				if (!_isActived && _isTrailExpire)
				{
					ProjectUtils.OpenTrailExpire();
					return;
				}
				ConversationBusiness conBusiness = new ConversationBusiness();
				// Passes true to both this check and the later search, so that both use the same
				// setting.
				bool IsExistRelatedEmailsWithParticipant = conBusiness.IsExistRelatedEmailsWithParticipant(e.Participant, true);
				if (!IsExistRelatedEmailsWithParticipant)
				{
					string messageThereIsNothingSelect = ResourceUtils.GetMessage("message032");
					MessageBoxEx.Show(messageThereIsNothingSelect, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				var p = e.Participant;
				// With one address, the user confirms by participant name. With several,
				// SelectItems lets the user pick addresses; false selects the address mode, where
				// the domain handler passes true. With zero addresses, neither prompt appears.
				if (e.Participant.Emails.Count == 1)
				{
					string messageDeleteEmails = ResourceUtils.GetMessage("message029");
					messageDeleteEmails = string.Format(messageDeleteEmails, e.Participant.Name);
					DialogResult result = MessageBoxEx.Show(messageDeleteEmails, ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						return;
					}
				}
				else if (e.Participant.Emails.Count > 1)
				{
					SelectItems selectItems = new SelectItems();
					ParticipantEmailAddressCollection emails;
					if (selectItems.ShowDialog(e.Participant, false, out emails) != DialogResult.OK)
					{
						return;
					}
					// The search below then covers only the chosen addresses. For example, picking
					// 2 of 3 addresses leaves mail from the third alone.
					p.Emails = emails;
				}
				RelatedEmailCollection items;
				int sumCount = 0;

				frmPrepareDataProgressbar frmProgressbar = null;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					string MessageInSearching = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
					frmProgressbar = new frmPrepareDataProgressbar(MessageInSearching);
					// The progress form's cancel button is wired to frmProgressbar_RequestCancel.
					// isCancelMove is cleared once the handler finishes.
					frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
					frmProgressbar.Show();
					// Lets the progress form paint before the blocking search starts on the UI
					// thread.
					Application.DoEvents();
					bool isExist;
					items = _conversationBusines.SearchRelatedEmailsWithParticipant(p, true, out isExist);
					// Closes the progress form before the message box so the message is not hidden
					// behind it.
					if (items == null || items.Count == 0)
					{
						frmProgressbar.Close();
						Application.DoEvents();
						string messageThereIsNothingSelect = ResourceUtils.GetMessage("message032");
						MessageBoxEx.Show(messageThereIsNothingSelect, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// sumCount is the count that deleteRelatedEmails returns. It feeds the success
					// message below.
					sumCount = deleteRelatedEmails(items);
				}
				finally
				{
					// The finally block restores the cursor and closes the progress form on every
					// path, including the empty-result return. Each step has its own try, so one
					// failing does not skip the other.
					try { Cursor.Current = Cursors.Default; }
					catch { }

					try
					{
						if (frmProgressbar != null)
						{
							frmProgressbar.Close();
							Application.DoEvents();
						}
					}
					catch { }
				}
				// Reports only when something was deleted. For example, 5 deletions format "5"
				// into the success text.
				if (sumCount > 0)
				{
					String messageCount = ResourceUtils.GetMessage("Message_Delete_Emails_Success");
					messageCount = String.Format(messageCount, sumCount.ToString());
					MessageBoxEx.Show(messageCount, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
            // Runs after the try completes or after a caught exception. The early returns above
            // leave the flag unchanged.
            isCancelMove = false;
		}

		/// <summary>
		/// Same flow as deletion by address, but matched by the company domain of the participant's
		/// addresses.
		/// </summary>
		private void advTreeGridParticipant_RequestDeleteEmailsWithDomain(object sender, RequestDeleteEmailsWithDomainEventArgs e)
		{
			try
			{
				if (!_isActived && _isTrailExpire)
				{
					ProjectUtils.OpenTrailExpire();
					return;
				}
				ConversationBusiness conBusiness = new ConversationBusiness();
				bool IsExistRelatedEmailsWithParticipant = conBusiness.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true);
				if (!IsExistRelatedEmailsWithParticipant)
				{
					string messageThereIsNothingSelect = ResourceUtils.GetMessage("message032");
					MessageBoxEx.Show(messageThereIsNothingSelect, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// Refuses when all of the participant's addresses are in public domains, because
				// deleting by such a domain would match unrelated senders.
				bool isPublicDomain = conBusiness.HaveOnlyPublicDomainInParticipant(e.Participant.Emails);
				if (isPublicDomain)
				{
					// Fills the configured public-domain list into the text, with semicolons
					// turned into commas. For example, "a.com;b.com" is shown as "a.com,b.com".
					string MessageDeleteEmailsWithPublicDomain = ResourceUtils.GetMessage("SelectItems_Delete_Emails").Replace("{0}", ProjectUtils.GetPublicDomain().Replace(";", ","));
					MessageBoxEx.Show(MessageDeleteEmailsWithPublicDomain, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				var p = e.Participant;
				if (e.Participant.Emails.Count == 1)
				{
					string messageDeleteEmails = ResourceUtils.GetMessage("message030");
					// The single-address confirmation names the domain taken from that address
					// rather than the participant.
					messageDeleteEmails = string.Format(messageDeleteEmails, ProjectUtils.GetEmailAddressDomain(e.Participant.Emails[0].Address));
					DialogResult result = MessageBoxEx.Show(messageDeleteEmails, ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.No)
					{
						return;
					}
				}
				else if (e.Participant.Emails.Count > 1)
				{
					SelectItems selectItems = new SelectItems();
					ParticipantEmailAddressCollection emails;
					// true puts the selection dialog into domain mode.
					if (selectItems.ShowDialog(e.Participant, true, out emails) != DialogResult.OK)
					{
						return;
					}
					p.Emails = emails;
				}
				RelatedEmailCollection items;
				int sumCount = 0;
				frmPrepareDataProgressbar frmProgressbar = null;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					string MessageInSearching = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
					frmProgressbar = new frmPrepareDataProgressbar(MessageInSearching);
					frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
					frmProgressbar.Show();
					Application.DoEvents();
					bool isExist;
					items = _conversationBusines.SearchRelatedEmailsWithParticipantCompany(p, true, out isExist);
					if (items == null || items.Count == 0)
					{
						frmProgressbar.Close();
						Application.DoEvents();
						string messageThereIsNothingSelect = ResourceUtils.GetMessage("message032");
						MessageBoxEx.Show(messageThereIsNothingSelect, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					sumCount = deleteRelatedEmails(items);

				}
				finally
				{
					try
					{
						Cursor.Current = Cursors.Default;
					}
					catch { }
					try
					{
						if (frmProgressbar != null)
						{
							frmProgressbar.Close();
							Application.DoEvents();
						}
					}
					catch { }
				}
				if (sumCount > 0)
				{
					String messageCount = ResourceUtils.GetMessage("Message_Delete_Emails_Success");
					messageCount = String.Format(messageCount, sumCount.ToString());
					MessageBoxEx.Show(messageCount, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
			isCancelMove = false;
		}

		/// <summary>
		/// Opens the contact network for mail from this participant when any such mail exists;
		/// otherwise shows the nothing-found message. The three handlers below follow the same
		/// shape and differ only in the existence check and the ContactNetwork view they open.
		/// </summary>
		private void advTreeGridParticipant_RequestSearchEmailsWithAddress(object sender, RequestSearchEmailsWithAddressEventArgs e)
		{
			if (!_isActived && _isTrailExpire)
			{
				ProjectUtils.OpenTrailExpire();
				return;
			}
			ConversationBusiness ConversationBusiness = new ConversationBusiness();
			bool IsExistRelatedEmailsWithParticipant = ConversationBusiness.IsExistRelatedEmailsWithParticipant(e.Participant, true);
			if (IsExistRelatedEmailsWithParticipant)
			{
				// Reuses the existing ContactNetwork.Instance and builds one with the shared
				// managers only when there is none.
				ContactNetwork Cn = ContactNetwork.Instance;
				if (Cn == null)
				{
					Cn = new ContactNetwork(_rdoMailComManager, _sbmLibManager, _outLookContactManager);
				}
				Cn.ShowFromPerson(e.Participant);
			}
			else
			{
				string message = ResourceUtils.GetMessage("message032");
				MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Domain variant: checks mail from the participant's company and opens the organization
		/// view.
		/// </summary>
		private void advTreeGridParticipant_RequestSearchEmailsWithDomain(object sender, RequestSearchEmailsWithDomainEventArgs e)
		{
			if (!_isActived && _isTrailExpire)
			{
				ProjectUtils.OpenTrailExpire();
				return;
			}
			ConversationBusiness ConversationBusiness = new ConversationBusiness();
			bool IsExistRelatedEmailsWithParticipant = ConversationBusiness.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true);
			if (IsExistRelatedEmailsWithParticipant)
			{
				ContactNetwork Cn = ContactNetwork.Instance;
				if (Cn == null)
				{
					Cn = new ContactNetwork(_rdoMailComManager, _sbmLibManager, _outLookContactManager);
				}
				Cn.ShowFromOrganization(e.Participant);
			}
			else
			{
				string message = ResourceUtils.GetMessage("message032");
				MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Checks mail sent to the participant and opens the to-person view.
		/// </summary>
		private void advTreeGridParticipant_RequestSearchToEmailsWithAddress(object sender, RequestSearchToEmailsWithAddressEventArgs e)
		{
			if (!_isActived && _isTrailExpire)
			{
				ProjectUtils.OpenTrailExpire();
				return;
			}
			ConversationBusiness ConversationBusiness = new ConversationBusiness();
			bool IsExistRelatedEmailsWithParticipant = ConversationBusiness.IsExistRelatedEmailsWithToParticipant(e.Participant, true);
			if (IsExistRelatedEmailsWithParticipant)
			{
				ContactNetwork Cn = ContactNetwork.Instance;
				if (Cn == null)
				{
					Cn = new ContactNetwork(_rdoMailComManager, _sbmLibManager, _outLookContactManager);
				}
				Cn.ShowToPerson(e.Participant);
			}
			else
			{
				string message = ResourceUtils.GetMessage("message032");
				MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Checks mail sent to the participant's company and opens the to-organization view.
		/// </summary>
		private void advTreeGridParticipant_RequestSearchToEmailsWithDomain(object sender, RequestSearchToEmailsWithDomainEventArgs e)
		{
			if (!_isActived && _isTrailExpire)
			{
				ProjectUtils.OpenTrailExpire();
				return;
			}
			ConversationBusiness ConversationBusiness = new ConversationBusiness();
			bool IsExistRelatedEmailsWithParticipant = ConversationBusiness.IsExistRelatedEmailsWithToParticipantCompany(e.Participant, true);
			if (IsExistRelatedEmailsWithParticipant)
			{
				ContactNetwork Cn = ContactNetwork.Instance;
				if (Cn == null)
				{
					Cn = new ContactNetwork(_rdoMailComManager, _sbmLibManager, _outLookContactManager);
				}
				Cn.ShowToOrganization(e.Participant);
			}
			else
			{
				string message = ResourceUtils.GetMessage("message032");
				MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		#endregion
	}
}
