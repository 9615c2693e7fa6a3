/*
 * Builds a merged conversation view from a set of related emails and turns it into new mail
 * messages. OpenConversationMessage analyzes each related email that is not already split. It then
 * asks the CeMLib manager for the merged AEMs, participants and bodies, fills a clone of the
 * Conversation, writes its HTML to a per-type file and opens a ConversationForm with the clone and
 * this manager. FowaredConversationMessage and SaveConversationMessage both build a new Redemption
 * mail from that merged content: they clean the HTML the same way, copy attachments and embedded
 * images from the source emails, and fill the To line from the participants. Saving also embeds
 * each related email as an attached item, and only forwarding displays the result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarneVo.ComLib;
using GarneVo.Business;
using GarneVo.DataSource;
using GarneVo.Utils;

namespace ElteLor.MessageManager
{
    public class ConversationMessageManager
    {
        /// <summary>
        /// Mail session wrapper used to create, read, save and display messages and attachments;
        /// the only collaborator that can be replaced after construction, through the property
        /// below.
        /// </summary>
        private RdoMailManager _rdoMailManager;
        /// <summary>
        /// Supplies the analysis engines, the merged AEM and participant read, and the contact
        /// lookup used as an address fallback.
        /// </summary>
        private CeMLibManager _CeMLibManager;
        /// <summary>
        /// Gives access to the email business layer for the split-AEM check, the embedded-image
        /// lookup and the database operators handed to the analyzer.
        /// </summary>
        private ConversationBusiness _conversationBussiness;

        public RdoMailManager RdoMailManager
        {
            get { return _rdoMailManager; }
            set { _rdoMailManager = value; }
        }

        public ConversationMessageManager(RdoMailManager rdoMailManager, CeMLibManager CeMLibManager, ConversationBusiness conversationBussiness)
        {
            _rdoMailManager = rdoMailManager;
            _CeMLibManager = CeMLibManager;
            _conversationBussiness = conversationBussiness;
        }

        /// <summary>
        /// Returns without showing anything when RelatedEmails is null. An empty collection still
        /// goes on: it analyzes nothing and passes an empty ID list to the read.
        /// </summary>
        public void OpenConversationMessage(Conversation conversation, CEMCustomMode chooseCemCustomMode)
        {
            #region Analyze AEM if it is not the AEM in EasyMail DB, and show a Progressbar

            if (conversation.RelatedEmails != null)
            {
                // Maximum is the related-email count and Value is set to i + 1 after each email.
                // With 3 emails it goes 1, 2, 3 and reaches Maximum just before the bar is closed.
                ConversationFormProgressBar progressBar = new ConversationFormProgressBar();
                progressBar.Maximum = conversation.RelatedEmails.Count;
                // One analyzer is built before the loop and reused for every email.
                EvveNex.AnalyzeService.Analyze m = new EvveNex.AnalyzeService.Analyze(_conversationBussiness.EmailBusines.IELMDBOperator, _conversationBussiness.EmailBusines.IContentDBOperator, _CeMLibManager.ElmEngine, _CeMLibManager.ElmEngineContactBook, _rdoMailManager.RdoSession, false);
                progressBar.Show();

                for (int i = 0; i < conversation.RelatedEmails.Count; i++)
                {
                    // Emails already split into AEMs are skipped. Only the others are analyzed by
                    // entry and store ID, and this happens before the merged read below.
                    bool isSplitAem = _conversationBussiness.EmailBusines.IsSplitAem(conversation.RelatedEmails[i].EmailID);
                    if (!isSplitAem)
                    {
                        m.OnlyOneAnalyzeEmail(conversation.RelatedEmails[i].EntryID, conversation.RelatedEmails[i].StoreID);
                    }
                    progressBar.Value = i + 1;
                }
                progressBar.Close();
            }
            else
            {
                return;
            }
            #endregion

            // All results below are assigned to this clone, and the clone is what the form is
            // given.
            Conversation _conversationTemp = (Conversation)conversation.Clone();
            CeMLibOutParaments outParaments = null;

            // Related email IDs are passed as a comma-separated list built by packagingEmails; IDs
            // 5, 9 and 12 become "5,9,12".
            string relatedEmailIDs = packagingEmails(conversation.RelatedEmails);
            outParaments = _CeMLibManager.ReadAEMsAndParticipants(conversation.ActivitesRelatedEmail.EntryID, relatedEmailIDs, conversation.ConversationTypeValue, true, conversation.AemSortType, true);

            // If the read returns null, the clone is shown as cloned, without merged content, an
            // HTML path or a rebuilt subject.
            if (outParaments != null)
            {
                #region Uodate Conversation By outParament

                #region Set Save hyml path

                // Each conversation type maps to one fixed file name in the working folder, so two
                // conversations of the same type write to the same file. A type not listed in the
                // switch leaves the path empty.
                string directoryPath = RegisterUtils.GetWorkingFolder(false);

                string htmlFilePath = string.Empty;

                switch (conversation.ConversationType)
                {
                    case Conversation.ConversationTypes.LongThread:
                        htmlFilePath = directoryPath + "Temp_L.html";
                        break;
                    case Conversation.ConversationTypes.MediumThread:
                        htmlFilePath = directoryPath + "Temp_M.html";
                        break;
                    case Conversation.ConversationTypes.ShortThread:
                        htmlFilePath = directoryPath + "Temp_S.html";
                        break;
                    case Conversation.ConversationTypes.CustomThread:
                        htmlFilePath = directoryPath + "Temp_Custom.html";
                        break;
                    case Conversation.ConversationTypes.SingleConversation:
                        htmlFilePath = directoryPath + "Temp_Normal.html";
                        break;
                }
                #endregion

                _conversationTemp.Participants = outParaments.Participants;
                _conversationTemp.AEMCount = outParaments.AEMCount;
                _conversationTemp.AEMs = outParaments.AEMs;
                _conversationTemp.ConversationTextContent = outParaments.TextBody;

                #region Set Embed Images

                // Embedded images are fetched by the related emails' numeric IDs. With no related
                // emails, EmbedImages keeps whatever the clone already had.
                List<int> emailIDs = new List<int>();
                if (_conversationTemp.RelatedEmails != null && _conversationTemp.RelatedEmails.Count > 0)
                {
                    foreach (RelatedEmail realted in _conversationTemp.RelatedEmails)
                    {
                        emailIDs.Add(realted.EmailID);
                    }

                    _conversationTemp.EmbedImages = _conversationBussiness.EmailBusines.GetEmbedImages(emailIDs.ToArray());
                }
                #endregion

                // The clone is passed to the transform only after its participants, AEMs, text and
                // embedded images have been set. An empty HTML body gives empty HTML content.
                if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                {
                    _conversationTemp.ConversationHtmlContent = ElteLor.ConversationController.ConversationModel.TransformHtmlBody(outParaments.HtmlBody, _conversationTemp);
                }
                else
                {
                    _conversationTemp.ConversationHtmlContent = string.Empty;
                }

                // The file is written only when there is HTML, encoded as UTF-16
                // (Encoding.Unicode). Any write failure is swallowed, so ConversationHtmlFilePath
                // is still set below even if the file was not written.
                if (!string.IsNullOrEmpty(outParaments.HtmlBody))
                {
                    try
                    {
                        System.IO.File.WriteAllText(htmlFilePath, _conversationTemp.ConversationHtmlContent, System.Text.Encoding.Unicode);
                    }
                    catch
                    {
                    }
                }

                _conversationTemp.ConversationHtmlFilePath = htmlFilePath;
                // HasMoreAEM is the inverse of IsAllReaded from the read result.
                _conversationTemp.HasMoreAEM = !outParaments.IsAllReaded;
                string subject = _conversationTemp.ActivitesRelatedEmail.Subject;
                // A null or empty original subject becomes "Empty"; otherwise it is filtered
                // first. If filtering leaves "Hello" and there are 4 AEMs, the result is
                // "[Conversation] Hello (4)". A null AEMs list shows "(0)".
                if (string.IsNullOrEmpty(subject))
                {
                    subject = "Empty";
                }
                else
                {
                    subject = ProjectUtils.FilterConversationSubject(subject);
                }

                _conversationTemp.ConversationSubject = "[Conversation] " + subject + " (" + (_conversationTemp.AEMs == null ? "0" : _conversationTemp.AEMs.Count.ToString()) + ")";

                #endregion
            }

            if (_conversationTemp != null)
            {
                ConversationForm conversationForm=new ConversationForm(_conversationTemp, this);
                conversationForm.Show();
            }
        }

        /// <summary>
        /// Builds a new mail from the given subject, HTML, attachments and images, and addresses it
        /// with GetFowaredOrSendEmailAddress. It saves the mail before displaying it, because the
        /// mail is reopened through Outlook by the entry ID and store ID it gets on saving.
        /// </summary>
        public void FowaredConversationMessage(string subject, int aemCount, string htmlContent, AttachmentCollection attachments, EmbedlmageCollection images, ParticipantCollection participants, Conversation conversation)
        {
            Redemption.RDOMail rdoMail = _rdoMailManager.CreateRdoMail();
            rdoMail.Subject = subject;
            // Code page 65001 is UTF-8. The body format is set to HTML before HTMLBody is
            // assigned.
            rdoMail.InternetCodepage = 65001;
            rdoMail.BodyFormat = Convert.ToInt16(Redemption.rdoBodyFormat.rdoBodyFormatHTML);

            // A null or empty input leaves the body empty, and the IndexOf and Replace calls below
            // then change nothing.
            string _htmlContent = string.Empty;
            if (!string.IsNullOrEmpty(htmlContent))
            {
                _htmlContent = ProjectUtils.FilterHtmlBody(htmlContent);
            }

            // Only these exact marker comments are removed; any text between them stays in the
            // body.
            string tag_A_Start = "<!-- EasyMailSuit Head Start 106BB76B-C5AE-4aa7-8719-82F92B1D4D60 -->";
            string tag_A_End = "<!-- EasyMailSuit Head End 106BB76B-C5AE-4aa7-8719-82F92B1D4D60 -->";

            // Two line breaks and a horizontal rule are inserted before the first "<div
            // id=AEM_0>". The search text has two spaces after div and must match exactly, or
            // nothing is inserted.
            int index = _htmlContent.IndexOf("<div  id=AEM_0>");
            if (index != -1)
            {
                _htmlContent = _htmlContent.Insert(index, "<br><br><hr>");
            }

            _htmlContent = _htmlContent.Replace(tag_A_Start, string.Empty);
            _htmlContent = _htmlContent.Replace(tag_A_End, string.Empty);

            rdoMail.HTMLBody = _htmlContent;

            // attachmentPosition starts at 2 and advances only after an attachment has been added
            // and saved. A failure skips both the item and the increment, so the positions used
            // stay consecutive.
            int attachmentPosition = 2;
            foreach (Attachment attach in attachments)
            {
                try
                {
                    Redemption.RDOAttachment rdoAttach = _rdoMailManager.ReadRdoAttachment(attach.parentRelatedEmail.EntryID, attach.parentRelatedEmail.StoreID, attach.FileMD5);
                    Redemption.RDOAttachment mailAttach = rdoMail.Attachments.Add(rdoAttach, rdoAttach.Type, attachmentPosition, attach.FileName);
                    mailAttach.Hidden = rdoAttach.Hidden;
                    // The copy stores the MD5 that was used to read its source attachment, in the
                    // numbered field set here.
                    mailAttach.set_Fields(923926558, attach.FileMD5);
                    mailAttach.Save();
                }
                catch
                {
                    continue;
                }
                attachmentPosition += 1;
            }

            // Embedded images continue the same position counter after the file attachments.
            foreach (EmbedImage image in images)
            {
                try
                {
                    Redemption.RDOAttachment rdoAttach = _rdoMailManager.ReadRdoAttachment(image.parentRelatedEmail.EntryID, image.parentRelatedEmail.StoreID, image.ImageMD5);
                    Redemption.RDOAttachment mailAttach = rdoMail.Attachments.Add(rdoAttach, rdoAttach.Type, attachmentPosition, image.ImageName);
                    mailAttach.Hidden = rdoAttach.Hidden;
                    mailAttach.set_Fields(923926558, image.ImageMD5);
                    mailAttach.Save();
                }
                catch
                {
                    continue;
                }
                attachmentPosition += 1;
            }

            string fowaredEmailAddress = GetFowaredOrSendEmailAddress(participants, conversation);

            rdoMail.To = fowaredEmailAddress;
            rdoMail.Save();

            // The saved mail is reopened through the Outlook object model and shown with
            // Display(false), which does not block the caller.
            Microsoft.Office.Interop.Outlook.MailItem mailItem = _rdoMailManager.ReadOutlookMail(rdoMail.EntryID, rdoMail.Store.EntryID);
            mailItem.Display(false);
        }

        /// <summary>
        /// For each participant with a non-null Emails list, an address is kept only if
        /// ParticipantAddressList is null or contains the trimmed, lower-cased address. If any
        /// address survives, those addresses are used and the loop moves to the next participant.
        /// Otherwise the contact found by name and emails supplies Email1, Email2 or Email3, in
        /// that order, falling back to the first listed address and then to the name. Participants
        /// whose Emails is null add nothing.
        /// </summary>
        public string GetFowaredOrSendEmailAddress(ParticipantCollection participants, Conversation conversation)
        {
            string addresses = "";
            #region fowared concretely address

            foreach (Participant participant in participants)
            {
                string emailAddress = string.Empty;
                if (participant.Emails != null)
                {
                    foreach (ParticipantEmailAddress emailAddr in participant.Emails)
                    {
                        if (conversation.ParticipantAddressList != null && !conversation.ParticipantAddressList.ContainsKey(emailAddr.Address.Trim().ToLower()))
                        {
                            continue;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(emailAddr.Address))
                            {
                                continue;
                            }
                        }
                        // Addresses are appended as stored, untrimmed, although the filter matched
                        // on their trimmed lower-case form.
                        emailAddress = emailAddress + emailAddr.Address + ";";
                    }

                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        addresses += emailAddress;
                        continue;
                    }

                    // Reached only when no address passed the filter, or when all the passing ones
                    // were empty.
                    Redemption.RDOContactItem contact = _CeMLibManager.RdoContactItemManager.GetContactItemWithEmailsOrName(participant.Name, participant.Emails);
                    if (contact != null)
                    {
                        if (!string.IsNullOrEmpty(contact.Email1Address))
                        {
                            emailAddress = contact.Email1Address + ";";
                        }
                        else if (!string.IsNullOrEmpty(contact.Email2Address))
                        {
                            emailAddress = contact.Email2Address + ";";
                        }
                        else if (!string.IsNullOrEmpty(contact.Email3Address))
                        {
                            emailAddress = contact.Email3Address + ";";
                        }
                        else if (participant.Emails != null && participant.Emails.Count > 0)
                        {
                            // The first listed address is used here without the filter, so it can
                            // be one the filter rejected above.
                            emailAddress = participant.Emails[0].Address + ";";
                        }
                        else
                        {
                            emailAddress = participant.Name + ";";
                        }
                    }
                    else if (participant.Emails != null && participant.Emails.Count > 0)
                    {
                        emailAddress = participant.Emails[0].Address + ";";
                    }
                    else
                    {
                        emailAddress = participant.Name + ";";
                    }

                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        addresses += emailAddress;
                    }
                }
            }

            #endregion

            return addresses;
        }

        /// <summary>
        /// Asks for a target folder through CreateRdoMailInFolder and stops if no mail comes back.
        /// The body is built exactly as in FowaredConversationMessage. Recipients are written as
        /// DisplayName&lt;address&gt;, each related email is added as an embedded item, and the
        /// mail is saved but not displayed.
        /// </summary>
        public void SaveConversationMessage(Conversation conversation)
        {
            Redemption.RDOMail mail = _rdoMailManager.CreateRdoMailInFolder("Please select a folder to save the message");
            if (mail == null)
                return;
            string subject = conversation.ConversationSubject;
            int aemCount = conversation.AEMCount;
            string htmlContent = conversation.ConversationHtmlContent;
            AttachmentCollection attachments = conversation.Attachments;
            EmbedlmageCollection images = conversation.EmbedImages;
            ParticipantCollection participants = conversation.Participants;
            RelatedEmailCollection relatedEmails = conversation.RelatedEmails;

            mail.Subject = subject;
            mail.InternetCodepage = 65001;
            mail.BodyFormat = Convert.ToInt16(Redemption.rdoBodyFormat.rdoBodyFormatHTML);

            string _htmlContent = string.Empty;
            if (!string.IsNullOrEmpty(htmlContent))
            {
                _htmlContent = ProjectUtils.FilterHtmlBody(htmlContent);
            }

            string tag_A_Start = "<!-- EasyMailSuit Head Start 106BB76B-C5AE-4aa7-8719-82F92B1D4D60 -->";
            string tag_A_End = "<!-- EasyMailSuit Head End 106BB76B-C5AE-4aa7-8719-82F92B1D4D60 -->";

            int index = _htmlContent.IndexOf("<div  id=AEM_0>");
            if (index != -1)
            {
                _htmlContent = _htmlContent.Insert(index, "<br><br><hr>");
            }

            _htmlContent = _htmlContent.Replace(tag_A_Start, string.Empty);
            _htmlContent = _htmlContent.Replace(tag_A_End, string.Empty);

            mail.HTMLBody = _htmlContent;

            #region attachment in option of Save As

            int attachmentPosition = 2;
            foreach (Attachment attach in attachments)
            {
                try
                {
                    Redemption.RDOAttachment rdoAttach = _rdoMailManager.ReadRdoAttachment(attach.parentRelatedEmail.EntryID, attach.parentRelatedEmail.StoreID, attach.FileMD5);
                    Redemption.RDOAttachment mailAttach = mail.Attachments.Add(rdoAttach, rdoAttach.Type, attachmentPosition, attach.FileName);
                    mailAttach.Hidden = rdoAttach.Hidden;
                    mailAttach.set_Fields(923926558, attach.FileMD5);
                    mailAttach.Save();
                }
                catch
                {
                    continue;
                }
                attachmentPosition += 1;
            }

            // Related emails are attached between the file attachments and the images. Each is an
            // embedded item named by its subject, with its ConversationIndex stored in the same
            // field the other attachments use for their MD5.
            foreach (RelatedEmail rEmail in relatedEmails)
            {
                try
                {
                    Redemption.RDOMail relatedRdoMail = _rdoMailManager.ReadRdoMail(rEmail.EntryID, rEmail.StoreID);
                    Redemption.RDOAttachment mailAttach = mail.Attachments.Add(relatedRdoMail, Redemption.rdoAttachmentType.olEmbeddeditem, attachmentPosition, rEmail.Subject);
                    mailAttach.Hidden = false;
                    mailAttach.set_Fields(923926558, rEmail.ConversationIndex);
                    mailAttach.Save();
                }
                catch
                {
                    continue;
                }
                attachmentPosition += 1;
            }

            foreach (EmbedImage image in images)
            {
                try
                {
                    Redemption.RDOAttachment rdoAttach = _rdoMailManager.ReadRdoAttachment(image.parentRelatedEmail.EntryID, image.parentRelatedEmail.StoreID, image.ImageMD5);
                    Redemption.RDOAttachment mailAttach = mail.Attachments.Add(rdoAttach, rdoAttach.Type, attachmentPosition, image.ImageName);
                    mailAttach.Hidden = rdoAttach.Hidden;
                    mailAttach.set_Fields(923926558, image.ImageMD5);
                    mailAttach.Save();
                }
                catch
                {
                    continue;
                }
                attachmentPosition += 1;
            }

            #endregion

            string saveAsAddresses = "";
            #region Save as concretely address

            foreach (Participant participant in participants)
            {
                if (participant.Emails != null)
                {
                    foreach (ParticipantEmailAddress emailAddr in participant.Emails)
                    {
                        if (conversation.ParticipantAddressList != null && !conversation.ParticipantAddressList.ContainsKey(emailAddr.Address.Trim().ToLower()))
                        {
                            continue;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(emailAddr.Address))
                            {
                                continue;
                            }
                        }

                        saveAsAddresses += participant.DisplayName + "<" + emailAddr.Address.Trim() + ">;";
                    }
                }
            }

            #endregion

            mail.To = saveAsAddresses;
            mail.Save();
        }

        #region Private Method

        /// <summary>
        /// packaging emails into a string 
        /// </summary>
        private string packagingEmails(RelatedEmailCollection relatedEmails)
        {
            // A null or empty collection gives an empty string, which the caller passes on
            // unchanged as the ID list.
            if (relatedEmails == null || relatedEmails.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder emails = new StringBuilder();

            #region

            foreach (RelatedEmail email in relatedEmails)
            {
                emails.Append(email.EmailID.ToString());
                emails.Append(",");
            }

            #endregion

            // Every ID is followed by a comma, so the last character is the trailing comma and it
            // is removed: "5,9," becomes "5,9".
            string results = emails.ToString();
            if (!string.IsNullOrEmpty(results))
            {
                results = results.Remove(results.Length - 1);
            }

            return results;
        }

        #endregion
    }
}
