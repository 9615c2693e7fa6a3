/*
 * Handles the actions raised by the related-email, attachment and participant grids of the
 * ContactNetwork popup, along with the attachment context menu and toolbar buttons. The event
 * handlers put their work inside try/catch and pass any exception to Errors.Show, so a failed
 * action reports the error and leaves the form open. Both email-deletion paths follow the same
 * steps. They confirm with the user, show a progress form wired to frmProgressbar_RequestCancel,
 * call deleteEmails and then clean up in a finally block. That block restores the cursor, closes
 * the progress form and resets the participant and attachment tabs and the browser when the email
 * grid has become empty. Attachment actions that fail with a message containing MAPI_E_NOT_FOUND
 * call ReloadAttachments to rebuild the list. The participant search actions check the activation
 * state first, then ask _searchEmailBusines whether matching emails exist before calling LoadData
 * and SaveRestorePoint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;

using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib.ConversationBrowser;
using GarneVo.DataSource;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using GarneVo.Utils.Form;

using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;

using Redemption;

using EvveNex.ClientCommand;
using GarneVo.DataOperator;

namespace ElteLor.PopupForm
{
    public partial class ContactNetwork : Office2007Form, ElteLor.ConversationController.IConversationView
    {
        //delete email
        private void relatedEmailGrid_RequestDel(object sender, RequestDelRelatedEmailEventArgs e)
        {
            // The outer try also covers the confirmation prompt and the success message shown from
            // the finally block. A failure in any of these reaches Errors.Show instead of escaping
            // the event.
            try
            {
                // Declared outside the inner try so the finally block can read it. It stays 0 if
                // deleteEmails throws before returning, because the assignment never happens.
                int totalDeletedEmail = 0;


                // Confirmation uses resource message020. Answering No returns at once, before any
                // progress form or grid change.
                DialogResult result = MessageBoxEx.Show(ResourceUtils.GetMessage("message020"), ResourceUtils.GetMessage("question"), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;

                // Starts as null so the finally block can tell whether the progress form was ever
                // built. For example, if the constructor throws, Close is skipped.
                frmPrepareDataProgressbar frmProgressbar = null;
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                    frmProgressbar = new frmPrepareDataProgressbar(message);
                    // A cancel pressed on the progress form is routed to
                    // frmProgressbar_RequestCancel while the deletion runs.
                    frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                    frmProgressbar.Show();
                    // DoEvents pumps pending window messages so the progress form paints before
                    // deleteEmails occupies the UI thread.
                    System.Windows.Forms.Application.DoEvents();

                    // The grid's dictionary of selected emails goes straight to deleteEmails. Its
                    // return value is the count reported to the user afterwards.
                    totalDeletedEmail = deleteEmails(e.CurrentDictionary);

                }
                finally
                {
                    // Each cleanup step has its own empty catch. A failure restoring the cursor
                    // then cannot stop the progress form from closing, and neither step replaces
                    // an exception already thrown by deleteEmails.
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (frmProgressbar != null)
                        {
                            frmProgressbar.Close();
                            // Pumping messages after Close lets the progress window disappear
                            // before any message box appears on top.
                            System.Windows.Forms.Application.DoEvents();
                        }

                        // If the deletion left the email grid without nodes, the dependent views
                        // are reset. The participant tab title goes back to its resource text, the
                        // participant and attachment lists are cleared, the attachment tab text is
                        // recomputed and the HTML browser is reset with Rest(false).
                        if (relatedEmailGrid.Nodes == null || relatedEmailGrid.Nodes.Count == 0)
                        {
                            string newTabTitle = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
                            tabItemParticipant.Text = newTabTitle;
                            relatedParticipantGrid.ClearParticipants();

                            relatedAttachmentGrid.ClearAttachments();
                            this.SetAttachmentTabText();
                            htmlBrowser.Rest(false);
                        }

                    }
                    catch
                    {
                    }


                    // The success box appears only when deleteEmails returned a positive count.
                    // For example, a return of 3 formats Message_Delete_Emails_Success with "3". A
                    // return of 0, or an exception, shows nothing here.
                    if (totalDeletedEmail > 0)
                    {
                        string message = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), totalDeletedEmail.ToString());
                        MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

            }
            catch (Exception ex)
            {
                // Any exception from the confirmation, the deletion or the success message ends up
                // here; the cleanup in the finally block has already run by then.
                Errors.Show(ex);
            }
            // Reached after the deletion path completes or fails. When the user declines at the
            // first prompt, the method returns before this line.
            isCancelMove = false;
        }

        /// <summary>
        /// The three pop-out handlers pass the event's EntryID and StoreID, with true as the third
        /// argument, to a matching popuOut helper. They differ only in which helper they call.
        /// </summary>
        private void relatedEmailGrid_RequestPopuOutStarterEmail(object sender, RequestPopuOutStarterRelatedEmailEventArgs e)
        {
            try
            {
                // Opens the thread starter email for the clicked row.
                popuOutStarterEmail(e.EntryID, e.StoreID, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestPopuOutSubjectLineEmail(object sender, RequestPopuOutSubjectLineRelatedEmailEventArgs e)
        {
            try
            {
                // Opens emails sharing the subject line for the clicked row.
                popuOutSubjectLineEmail(e.EntryID, e.StoreID, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestPopuOutStarterOrSubjectLineEmail(object sender, RequestPopuOutStarterOrSubjectLineRelatedEmailEventArgs e)
        {
            try
            {
                // Opens either the starter or the subject-line match, as decided inside
                // popuOutStarterOrSubjectEmail.
                popuOutStarterOrSubjectEmail(e.EntryID, e.StoreID, true);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //mark read and unread email
        private void relatedEmailGrid_RequestMarkRead(object sender, RequestMarkReadRelatedEmailEventArgs e)
        {
            try
            {
                // The grid's selected nodes are handed over unchanged. The unread handler below
                // mirrors this with markUnReadEmail.
                markReadEmail(e.Nodes);
                
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedEmailGrid_RequestMarkUnRead(object sender, RequestMarkUnReadRelatedEmailEventArgs e)
        {
            try
            {
                // Same node set as the read handler, marked unread instead.
                markUnReadEmail(e.Nodes);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //request refresh 
        private void relatedEmailGrid_RequestRefresh(object sender, RequestRefreshEventArgs e)
        {
            try
            {
                // A refresh reruns the parameterless LoadData for the whole form, not only the
                // email grid.
                this.LoadData();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //when search click
        private void relatedEmailGrid_AfterSearch(object sender, EventArgs e)
        {
            try
            {
                // After a search filters the email grid, the tab caption is recomputed so it
                // matches the visible rows.
                this.SetEmailTabText();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //click in context menu
        private void menuOpenAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // Both guards return silently when nothing is selected or the node has no Tag. The
                // Tag must hold an Attachment; any other type throws InvalidCastException, which
                // Errors.Show reports.
                if (advTreeAttachments.SelectedNode == null)
                    return;

                if (advTreeAttachments.SelectedNode.Tag == null)
                    return;

                // The menu is enabled only for a single selection (see the Opening handler), so
                // SelectedNode is the one item acted on.
                Attachment attachment = (Attachment)advTreeAttachments.SelectedNode.Tag;
                this.openAttachment(attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void menuSaveAsAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // Same guards as Open, but the single selected attachment is saved instead of
                // opened.
                if (advTreeAttachments.SelectedNode == null)
                    return;

                if (advTreeAttachments.SelectedNode.Tag == null)
                    return;

                Attachment attachment = (Attachment)advTreeAttachments.SelectedNode.Tag;
                this.saveAsAttachment(attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void contextMenuStripAttachment_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Open and Save As are enabled only when exactly one node is selected. With zero
                // or several nodes both are disabled, which keeps the click handlers working on
                // one SelectedNode.
                this.menuOpenAttachment.Enabled = this.advTreeAttachments.SelectedNodes.Count == 1;
                this.menuSaveAsAttachment.Enabled = this.advTreeAttachments.SelectedNodes.Count == 1;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void advTreeAttachments_NodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            try
            {
                // A double click on an empty area or on an untagged node does nothing.
                if (e.Node == null)
                    return;

                if (e.Node.Tag == null)
                    return;
 
                Attachment attachment = (Attachment)e.Node.Tag;
                this.openAttachment(attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //intergration with advtree attachment
        private void btnAttachmentOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts on the grid's single current node. Save As and Forward below work on the
                // whole multi-selection instead.
                Attachment attachment = (Attachment)this.relatedAttachmentGrid.CurrentAttachmentNode.Tag;
                this.openAttachment(attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnAttachmentSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                // Every selected node's Attachment is collected into one AttachmentCollection so
                // saveAsAttachment handles them in one call. With no selection nothing happens.
                if (this.relatedAttachmentGrid.CurrentAttachmentNodes != null && this.relatedAttachmentGrid.CurrentAttachmentNodes.Count > 0)
                {
                    AttachmentCollection attachments = new AttachmentCollection();
                    Attachment sourceAttachment;
                    foreach (Node sourceNode in this.relatedAttachmentGrid.CurrentAttachmentNodes)
                    {
                        sourceAttachment = (Attachment)sourceNode.Tag;
                        attachments.Add(sourceAttachment);
                    }

                    this.saveAsAttachment(attachments);
                }
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnAttachmentForward_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds the collection from every selected node in grid order and hands it to
                // forwardAttachments as one batch.
                AttachmentCollection attachments = new AttachmentCollection();
                Attachment sourceAttachment;
                foreach (Node sourceNode in this.relatedAttachmentGrid.CurrentAttachmentNodes)
                {
                    sourceAttachment = (Attachment)sourceNode.Tag;
                    attachments.Add(sourceAttachment);
                }

                this.forwardAttachments(attachments);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void btnAttachmentOpenEmail_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the email that contains the current attachment rather than the attachment
                // itself.
                Attachment attachment = (Attachment)this.relatedAttachmentGrid.CurrentAttachmentNode.Tag;
                this.openAttachmentEmail(attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }

            
        }


        private void btnAttachmentSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click flips the search toolbar between shown and hidden.
                this.relatedAttachmentGrid.SearchToolsBarVisible = !this.relatedAttachmentGrid.SearchToolsBarVisible;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        private void relatedAttachmentGrid_AttachmentRowSingleClick(object sender, SingleClickAttachmentGridRowEventArgs e)
        {
            try
            {
                // The toolbar state is refreshed before the busy check, so the buttons follow the
                // new row even when the preview is skipped.
                this.SetAttachmentToolBarEnabled();

                // While _bgWorker is running, a click only updates the toolbar; the parent email's
                // conversation is not loaded.
                if (_bgWorker != null && _bgWorker.IsBusy)
                {
                    return;
                }

                // The preview is keyed by the parent email's EntryID and StoreID, not by the
                // attachment.
                this.popuOutConverdation(e.Attachment.parentRelatedEmail.EntryID, e.Attachment.parentRelatedEmail.StoreID);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            };
        }

        private void relatedAttachmentGrid_AttachmentRowDoubleClick(object sender, DoubleClickAttachmentGridRowEventArgs e)
        {
            try
            {

                // Opening errors fall through to the catch below, where a not-found error triggers
                // a reload.
                this.openAttachment(e.Attachment);

            }
            catch (Exception ex)
            {
                // The error is shown first. MAPI_E_NOT_FOUND is the MAPI code for an item missing
                // from the store, so the attachment list is rebuilt to drop stale rows. The reload
                // has its own catch so its failure is reported too and never leaves the handler.
                Errors.Show(ex);

                //Attachment is not valid.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    try
                    {
                        ReloadAttachments();
                    }
                    catch (Exception exx)
                    {
                        Errors.Show(exx);
                    }
                }
            }
        }
        
        private void relatedAttachmentGrid_RequestForwardAttachment(object sender, RequestForwardAttachmentEventArgs e)
        {
            try
            {
                // Forwards the attachments carried by the event. A not-found error below causes
                // the same list reload as the open handlers.
                this.forwardAttachments(e.Attachments);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);

                //Attachment is not valid.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    try
                    {
                        ReloadAttachments();
                    }
                    catch (Exception exx)
                    {
                        Errors.Show(exx);
                    }
                }

            }
        }

        private void relatedAttachmentGrid_RequestOpenAttachment(object sender, RequestOpenAttachmentEventArgs e)
        {
            try
            {
                // Same open-then-reload-on-not-found pattern as the double-click handler,
                // triggered from the grid's own request.
                this.openAttachment(e.Attachment);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);

                //Attachment is not valid.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    try
                    {
                        ReloadAttachments();
                    }
                    catch (Exception exx)
                    {
                        Errors.Show(exx);
                    }
                }
            }
        }

        private void relatedAttachmentGrid_RequestOpenEmail(object sender, RequestOpenEmailEventArgs e)
        {
            try
            {
                // Opens the email by its IDs. A MAPI_E_NOT_FOUND here also rebuilds the attachment
                // list, since the containing email is gone.
                openEmail(e.EntryID, e.StoreID);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
                //Attachment is not valid.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    try
                    {
                        ReloadAttachments();
                    }
                    catch (Exception exx)
                    {
                        Errors.Show(exx);
                    }
                }
            }
        }

        private void relatedAttachmentGrid_RequestSaveAsAttachment(object sender, RequestSaveAsAttachmentEventArgs e)
        {
            try
            {
                // Saves the event's attachment set. A not-found failure reloads the list the same
                // way.
                this.saveAsAttachment(e.Attachments);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);

                //Attachment is not valid.
                if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
                {
                    try
                    {
                        ReloadAttachments();
                    }
                    catch (Exception exx)
                    {
                        Errors.Show(exx);
                    }
                }
            }
        }

        private void relatedAttachmentGrid_AfterSearch(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the attachment tab caption after a search changes the visible rows.
                this.SetAttachmentTabText();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //search button click
        private void btnParticipantSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the participant grid's search toolbar the same way as the attachment
                // grid's.
                this.relatedParticipantGrid.SearchToolsBarVisible = !this.relatedParticipantGrid.SearchToolsBarVisible;
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //double click
        private void relatedParticipantGrid_ParticipantDoubleClick(object sender, DoubleClickParticipantEventArgs e)
        {
            try
            {
                // A participant with no name and no email addresses is ignored. Otherwise its
                // name, emails and telephones go to OpenCurrentStoreContactItem. For example, an
                // empty name with one address still opens.
                if (string.IsNullOrEmpty(e.Participant.Name) && (e.Participant.Emails == null || e.Participant.Emails.Count == 0))
                {
                    return;
                }

                _outlookContactsManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails, e.Participant.Telephones);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //context menu command

        //send
        private void relatedParticipantGrid_RequestSendEmai(object sender, RequestSendEmailEventArgs e)
        {
            try
            {
                // Collects the recipients for a new mail from every participant in the event.
                ParticipantEmailAddressCollection tos=new ParticipantEmailAddressCollection();

                foreach (Participant participant in e.Participants)
                {
                    // The break after the first address means each participant adds exactly its
                    // first email. A participant with two addresses adds one recipient, and one
                    // with no addresses adds none.
                    foreach (ParticipantEmailAddress participantEmailAddress in participant.Emails)
                    {
                        tos.AddSample(participantEmailAddress);
                        break;
                    }
                }

                // Sends the mail through _rdoMailManager with the collected recipients.
                _rdoMailManager.SendOutlookMail(tos);

            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }


        //view profile
        private void relatedParticipantGrid_RequestViewProfile(object sender, RequestViewProfileEventArgs e)
        {
            try
            {
                // Same guard and call as the double-click handler, so View Profile and
                // double-click behave alike.
                if (string.IsNullOrEmpty(e.Participant.Name) && (e.Participant.Emails == null || e.Participant.Emails.Count == 0))
                {
                    return;
                }
                _outlookContactsManager.OpenCurrentStoreContactItem(e.Participant.Name, e.Participant.Emails, e.Participant.Telephones);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //search email with address
        private void relatedParticipantGrid_RequestSearchEmailsWithAddress(object sender, RequestSearchEmailsWithAddressEventArgs e)
        {
            try
            {

                //load trail expire view
                if (!_isActived && _isTrailExpire)
                {
                    // When _isActived is false and _isTrailExpire is true, the expire view opens
                    // and the search is skipped. The same check starts every search and delete
                    // handler below.
                    ProjectUtils.OpenTrailExpire();
                    return;
                }
                
                // Existence is checked first, under the filter from MakeFilterConditions. Only a
                // positive result reloads the grid; otherwise message032 is shown and the current
                // results stay as they were.
                bool state = _searchEmailBusines.IsExistRelatedEmailsWithParticipant(e.Participant, true, MakeFilterConditions());

                if (state)
                {
                    // Loads emails sent from this person, then records a restore point only after
                    // that load succeeded.
                    LoadData(e.Participant, SearchTypes.FromPerson);
                    SaveRestorePoint();
                    return;
                }
               
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }


        //search email with address domain
        private void relatedParticipantGrid_RequestSearchEmailsWithDomain(object sender, RequestSearchEmailsWithDomainEventArgs e)
        {
            try
            {
               
                //load trail expire view
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }
              

                // Same flow as the address search, but matches the participant's company and loads
                // with SearchTypes.FromOrganization.
                bool state = _searchEmailBusines.IsExistRelatedEmailsWithParticipantCompany(e.Participant, true, MakeFilterConditions());

                if (state)
                {
                    LoadData(e.Participant, SearchTypes.FromOrganization);
                    SaveRestorePoint();
                    return;
                }
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //search email to address
        private void relatedParticipantGrid_RequestSearchToEmailsWithAddress(object sender, RequestSearchToEmailsWithAddressEventArgs e)
        {
            try
            {
                //load trail expire view
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }

                // Checks for emails sent to the participant and, if found, loads them with
                // SearchTypes.ToPerson.
                bool state = _searchEmailBusines.IsExistRelatedEmailsWithToParticipant(e.Participant, true, MakeFilterConditions());

                if (state)
                {
                    LoadData(e.Participant, SearchTypes.ToPerson);
                    SaveRestorePoint();
                    return;
                }
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //search email to address domain
        private void relatedParticipantGrid_RequestSearchToEmailsWithDomain(object sender, RequestSearchToEmailsWithDomainEventArgs e)
        {
            try
            {
               
        
                //load trail expire view
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }

                // Checks for emails sent to the participant's company and, if found, loads them
                // with SearchTypes.ToOrganization.
                bool state = _searchEmailBusines.IsExistRelatedEmailsWithToParticipantCompany(e.Participant, true, MakeFilterConditions());

                if (state)
                {
                    LoadData(e.Participant, SearchTypes.ToOrganization);
                    SaveRestorePoint();
                    return;
                }

               
                MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        //delete emails by address
        private void relatedParticipantGrid_RequestDeleteEmailsWithAddress(object sender, RequestDeleteEmailsWithAddressEventArgs e)
        {
        
            try
            {
                //load trail expire view
                if (!_isActived && _isTrailExpire)
                {
                    ProjectUtils.OpenTrailExpire();
                    return;
                }

                

                // The search handlers pass MakeFilterConditions() here, but this existence check
                // passes null instead.
                bool state = _searchEmailBusines.IsExistRelatedEmailsWithParticipant(e.Participant, true, null);

                //no search result
                if (!state)
                {
                   
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message032"), ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    // oldParticipant is what SearchRelatedEmails receives below. For a participant
                    // with several addresses, its Emails are first narrowed to the user's choice.
                    Participant oldParticipant = e.Participant;
                    ParticipantEmailAddressCollection newEmails;


                    //confirm whether to delete
                    if (e.Participant.Emails.Count == 1)
                    {
                        string message = ResourceUtils.GetMessage("message029");
                        message = string.Format(message, e.Participant.Name);
                        // With exactly one address the user confirms through message029 formatted
                        // with the participant's name. No cancels before any progress form
                        // appears.
                        DialogResult result = MessageBoxEx.Show(message, ResourceUtils.GetMessage("question"), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.No)
                            return;
                    }


                    if (e.Participant.Emails.Count > 1)
                    {
                        //prompt select address
                        SelectItems frmSelectItems = new SelectItems();
                        // With more than one address the user picks which ones to delete. Any
                        // result other than OK aborts, and the chosen subset replaces the
                        // participant's Emails.
                        if (frmSelectItems.ShowDialog(e.Participant, false, out newEmails) != DialogResult.OK)
                        {
                            return;
                        }
                        oldParticipant.Emails = newEmails;
                    }


                    int totalDeletedEmail = 0;

                    frmPrepareDataProgressbar frmProgressbar = null;
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        string message = ResourceUtils.GetMessage("Message_Progressbar_Text_Delete");
                        frmProgressbar = new frmPrepareDataProgressbar(message);
                        frmProgressbar.RequestCancel += new delegateRequestCancel(frmProgressbar_RequestCancel);
                        frmProgressbar.Show();
                        System.Windows.Forms.Application.DoEvents();



                        // Maps EntryID to StoreID, the same shape deleteEmails receives from the
                        // grid path. Dictionary.Add throws on a repeated EntryID, and that
                        // exception passes through the finally cleanup to the outer catch.
                        Dictionary<string, string> relatedEmails = new Dictionary<string, string>();

                        // Reruns the sender search with the possibly narrowed participant to
                        // collect the emails to delete.
                        RelatedEmailCollection currentRelatedEmails=this.SearchRelatedEmails(SearchTypes.FromPerson, oldParticipant, false);
                        if (currentRelatedEmails == null || currentRelatedEmails.Count == 0)
                        {
                            // When nothing matches, the progress form is closed before message032
                            // so the box is not hidden behind it. The finally block still runs
                            // after this return.
                            frmProgressbar.Close();
                            System.Windows.Forms.Application.DoEvents();
                            string message2 = ResourceUtils.GetMessage("message032");
                            MessageBoxEx.Show(message2, ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        foreach (RelatedEmail relatedEmail in currentRelatedEmails)
                        {
                            string entryId = relatedEmail.EntryID;
                            string storeId = relatedEmail.StoreID;
                            relatedEmails.Add(entryId, storeId);
                        }
                        
                        // Only a completed deletion sets the count; any earlier exit leaves it at
                        // 0.
                        totalDeletedEmail = deleteEmails(relatedEmails);

                    }
                    finally
                    {
                        try
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                        catch
                        {
                        }

                        // Same cleanup as the grid delete: close the progress form, then reset the
                        // dependent tabs and browser if the email grid is empty.
                        try
                        {
                            if (frmProgressbar != null)
                            {
                                frmProgressbar.Close();
                                System.Windows.Forms.Application.DoEvents();
                            }

                            if (relatedEmailGrid.Nodes == null || relatedEmailGrid.Nodes.Count == 0)
                            {
                                string newTabTitle = ResourceUtils.GetMessage("ContactNetwork_tabItemParticipant_Text");
                                tabItemParticipant.Text = newTabTitle;
                                relatedParticipantGrid.ClearParticipants();

                                relatedAttachmentGrid.ClearAttachments();
                                this.SetAttachmentTabText();
                                htmlBrowser.Rest(false);
                            }

                        }
                        catch
                        {
                        }
                    }


                    

                    // Unlike the grid delete, this message sits after the finally block. An
                    // exception therefore skips it and goes to the outer catch.
                    if (totalDeletedEmail > 0)
                    {
                        string message = string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), totalDeletedEmail.ToString());
                        MessageBoxEx.Show(message, ResourceUtils.GetMessage("prompt"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

         
                

             }
             catch (Exception ex)
             {
                 Errors.Show(ex);
             }
            // Reset once the delete path has run. The early returns above leave the method before
            // this line.
            isCancelMove = false;
            
        }

        /// <summary>
        /// Returns true unless some address fails ProjectUtils.isContainsPublicAddress, and stops
        /// at the first such address. A null or empty collection returns true. For example, one
        /// public address followed by one that fails the check gives false on the second.
        /// </summary>
        public bool HaveOnlyPublicDomainInParticipant(ParticipantEmailAddressCollection participantEmails)
        {
            bool publicState = true;
            if (participantEmails != null)
            {
                foreach (ParticipantEmailAddress participantEmailAddress in participantEmails)
                {
                    if (!ProjectUtils.isContainsPublicAddress(participantEmailAddress.Address))
                    {
                        publicState = false;
                        break;
                    }
                }
            }
            return publicState;
        }
    }
}
