/*
 * Feeds one mail item, read through Redemption's RDOMail, into an external engine and reports the
 * outcome through events. The item is converted to a RelatedEmail, its sender and recipients go
 * into an address book, and the engine's envelope, recipient, attachment and option fields are
 * filled. The engine then runs a start-build, analyze and end-build sequence on the HTML body. A
 * static list of entry IDs, shared by all instances, stops the same mail from being processed
 * twice at once, and Stopwatch timings of each stage go to the debug log.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using DevComponents;
using GarneVo.ComLib;
using GarneVo.Utils;

using Redemption;

using GarneVo.DataSource;
using SbmLib;
using GarneVo.Business;
using log4net;
using System.Reflection;
using System.Diagnostics;


namespace GarneVo.AnalyzeMail
{
    public class RdoMailSynthesizer
    {
        /// <summary>
        /// Handler fields behind the three custom events; they are raised only after a null check,
        /// so an event with no subscribers is simply skipped.
        /// </summary>
        private EventElmEngineBuildCompleted _buildCompleted;
        private EventElmEngineAnalyzingError _analyzingError;
        private EventElmEngineBuildingError _buildingError;
        private CSbmApi _elmEngine;
        private CAddressBookClass _elmEngineContactbook;
        /// <summary>
        /// _stopwatch is reset and restarted for each stage in AnalyzeBuild. _stopwatchEngine runs
        /// from just before the address-book step until the finally block. Both are instance
        /// fields, so calls on the same instance share them.
        /// </summary>
        private Stopwatch _stopwatch = new Stopwatch();
        private Stopwatch _stopwatchEngine = new Stopwatch();
        private static ILog _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
        /// <summary>
        /// Entry IDs now being processed, shared across every instance because it is static.
        /// Entries are added and removed only while holding a lock on the list itself.
        /// </summary>
        public static List<string> AnalyzingEmailEntrys = new List<string>();

        public event EventElmEngineBuildCompleted ElmEngineBuildCompleted
        {
            // Synchronized add and remove lock on the instance, so concurrent subscriptions
            // combine into the delegate instead of overwriting each other.
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                _buildCompleted = (EventElmEngineBuildCompleted)(Delegate.Combine(_buildCompleted, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                _buildCompleted = (EventElmEngineBuildCompleted)(Delegate.Remove(_buildCompleted, value));
            }
        }

        public event EventElmEngineAnalyzingError ElmEngineAnalyzingError
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                _analyzingError = (EventElmEngineAnalyzingError)(Delegate.Combine(_analyzingError, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                _analyzingError = (EventElmEngineAnalyzingError)(Delegate.Remove(_analyzingError, value));
            }
        }
        public event EventElmEngineBuildingError ElmEngineBuildingError
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add
            {
                _buildingError = (EventElmEngineBuildingError)(Delegate.Combine(_buildingError, value));
            }
            [MethodImpl(MethodImplOptions.Synchronized)] remove
            {
                _buildingError = (EventElmEngineBuildingError)(Delegate.Remove(_buildingError, value));
            }
        }

        /// <summary>
        /// AnalyzeBuild reads the engine field on every call, so replacing it here affects the next
        /// call. Setting it to null makes AnalyzeBuild return without doing anything.
        /// </summary>
        public CSbmApi ElmEngine
        {
            get
            {
                return this._elmEngine;
            }
            set
            {
                this._elmEngine = value;
            }
        }

        public CAddressBookClass ElmEngineContactbook
        {
            get
            {
                return this._elmEngineContactbook;
            }
            set
            {
                this._elmEngineContactbook = value;
            }
        }

        /// <summary>
        /// Either argument may be null; AnalyzeBuild then does nothing until both are supplied
        /// through the properties.
        /// </summary>
        public RdoMailSynthesizer(CSbmApi elmEngine, CAddressBookClass elmEngineContactbook)
        {
            this._elmEngine = elmEngine;
            this._elmEngineContactbook = elmEngineContactbook;
        }

        public void AnalyzeBuild(RDOMail rdoMail, bool isRebuild, bool deleteRegister)
        {
            // Returns silently and raises no event when the mail, the engine or the address book
            // is missing.
            if (rdoMail == null || this._elmEngine == null || this._elmEngineContactbook == null)
            {
                return;
            }
            // The check and the add happen under one lock. Of two threads passing the same
            // EntryID, only the first proceeds; the second returns at once without waiting or
            // raising an event, and never reaches the finally that removes the entry.
            lock (AnalyzingEmailEntrys)
            {
                if (AnalyzingEmailEntrys.Contains(rdoMail.EntryID))
                {
                    return;
                }
                AnalyzingEmailEntrys.Add(rdoMail.EntryID);
            }
            // The entry was added before this try, so the finally removes it on every later exit,
            // including the early return for missing IDs and any exception.
            try
            {
                _stopwatch.Reset();
                _stopwatch.Start();
                RelatedEmail relatedEmail = RdoMailManager.TransformRdoMailToRelatedEmail(rdoMail);
                _stopwatch.Stop();
                _log.Debug("TransformRdoMail Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                // Without an entry ID or a store ID, the mail is dropped with only debug log lines
                // and no event.
                if (string.IsNullOrEmpty(relatedEmail.EntryID) || string.IsNullOrEmpty(relatedEmail.StoreID))
                {
                    _log.Debug("exitAnalyzingEmailEntrys");
                    _log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
                    return;
                }
                _stopwatchEngine.Reset();
                _stopwatchEngine.Start();
                _stopwatch.Reset();
                _stopwatch.Start();
                if (!string.IsNullOrEmpty(relatedEmail.SendName) ||
                    !string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
                {
                    // The sender goes into the address book only when a name or an address exists.
                    // Each SetNameEmail is followed directly by UpdateToBook.
                    this._elmEngineContactbook.SetNameEmail(relatedEmail.SendName, "-1",
                        relatedEmail.SendEmailAddress);
                    this._elmEngineContactbook.UpdateToBook();
                }

                this._elmEngine.Envelope.storeID = relatedEmail.StoreID;
                if (string.IsNullOrEmpty(relatedEmail.SendEmailAddress) ||
                    relatedEmail.SendEmailAddress.IndexOf("@") < 0)
                {
                    this._elmEngine.Envelope.From = relatedEmail.SendName;
                }
                else
                {
                    this._elmEngine.Envelope.From = relatedEmail.SendEmailAddress;
                }
                this._elmEngine.Envelope.SenderName = relatedEmail.SendName;
                this._elmEngine.Envelope.sendTime = ProjectUtils.CalculateUTCSeconds(relatedEmail.SendOnTime);
                this._elmEngine.Envelope.receiveTime = ProjectUtils.CalculateUTCSeconds(relatedEmail.ReceivedTime);
                // The bool becomes 1 or 0 for the engine's integer field.
                this._elmEngine.Envelope.IsUnread = (relatedEmail.IsUnRead ? 1 : 0);
                this._elmEngine.Envelope.ConverIndex = relatedEmail.ConversationIndex;
                this._elmEngine.Envelope.EmailType = Convert.ToInt32(relatedEmail.relatedEmailType);
                this._elmEngine.Envelope.EmailSize = relatedEmail.Size;

                string strSendToOrCCName, strSendToOrCCEmail;
                if (relatedEmail.Recipents != null)
                {
                    // Every recipient with a name or address goes into the address book. Only To,
                    // CC and SentOnBehalfOf types are also passed to the engine; other types reach
                    // the address book only.
                    foreach (Recipient rec in relatedEmail.Recipents)
                    {
                        strSendToOrCCName = rec.RpName;
                        strSendToOrCCEmail = rec.EmailAddress;
                        if (!string.IsNullOrEmpty(strSendToOrCCName) || !string.IsNullOrEmpty(strSendToOrCCEmail))
                        {
                            this._elmEngineContactbook.SetNameEmail(strSendToOrCCName, "-1", strSendToOrCCEmail);
                            this._elmEngineContactbook.UpdateToBook();
                        }
                        switch (rec.RpType)
                        {
                            case Recipient.RecipientTypes.To:
                                this._elmEngine.SbmApi_setToNameEmail(strSendToOrCCName, strSendToOrCCEmail);
                                break;
                            case Recipient.RecipientTypes.CC:
                                this._elmEngine.SbmApi_setCCNameEmail(strSendToOrCCName, strSendToOrCCEmail);
                                break;
                            case Recipient.RecipientTypes.SentOnBehalfOf:
                                this._elmEngine.SbmApi_setSCNameEmail(strSendToOrCCName, strSendToOrCCEmail);
                                break;
                            default:
                                break;
                        }
                    }
                }

                if (relatedEmail.Attachments != null && relatedEmail.Attachments.Count > 0)
                {
                    // Attachments are passed with their zero-based list index. The times go
                    // through Convert.ToInt32, which throws OverflowException for values outside
                    // the int range. That exception is caught below and reported as an analyzing
                    // error.
                    for (int i = 0; i <= relatedEmail.Attachments.Count - 1; i++)
                    {
                        Attachment attachment = relatedEmail.Attachments[i];
                        int intFileCreatedTime = Convert.ToInt32(ProjectUtils.CalculateUTCSeconds(attachment.FileCreatedTime));
                        int intFileModifiedTime = Convert.ToInt32(ProjectUtils.CalculateUTCSeconds(attachment.FileModifiedTime));
                        this._elmEngine.SbmApi_setAttachment(i, attachment.FileName, (int)attachment.FileSize, attachment.FileMD5, intFileCreatedTime, intFileModifiedTime);
                    }
                }

                // These text forms use the 24-hour clock with no time zone, alongside the
                // UTC-second values set earlier.
                this._elmEngine.Envelope.StrSent = relatedEmail.SendOnTime.ToString("yyyy-MM-dd HH:mm:ss");
                this._elmEngine.Envelope.strReceive = relatedEmail.ReceivedTime.ToString("yyyy-MM-dd HH:mm:ss");
                // To and CC come straight from the RDOMail rather than from the converted email,
                // with null turned into an empty string.
                this._elmEngine.Envelope.To = string.IsNullOrEmpty(rdoMail.To) ? string.Empty : rdoMail.To;
                this._elmEngine.Envelope.CC = string.IsNullOrEmpty(rdoMail.CC) ? string.Empty : rdoMail.CC;
                this._elmEngine.Envelope.Subject = relatedEmail.Subject;
                this._elmEngine.Envelope.Mso = relatedEmail.EntryID;

                // Summary strings built by the two helpers below; each is empty when the mail has
                // no attachments or no embedded images.
                this._elmEngine.AttachmentInfo = this.getAttachmentInfor(relatedEmail);
                this._elmEngine.ImageInfo = this.getImageInfor(relatedEmail);

                // Convert.ToInt16 turns the flags into 1 for true and 0 for false.
                this._elmEngine.Options.Rebuild = Convert.ToInt16(isRebuild);
                this._elmEngine.Options.DeleteRegister = Convert.ToInt16(deleteRegister);
                _stopwatch.Stop();
                _log.Debug("Set Value To elmEnginel Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                _stopwatch.Reset();
                _stopwatch.Start();

                // The engine gets its calls in this order: start after every field is set, then
                // analyze the HTML body, then end. End is skipped only when analyze throws.
                this._elmEngine.SbmApi_StartBuildSBM();
                _stopwatch.Stop();
                _log.Debug("SbmApi_StartBuildSBM Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                _stopwatch.Reset();
                _stopwatch.Start();

                int pEmailID = -1;
                int recode = 0;
                string htmlBody = rdoMail.HTMLBody;
                this._elmEngine.SbmApi_AnalyCem(htmlBody, out pEmailID, out recode);

                this._elmEngine.SbmApi_EndBuildSBM();
                _stopwatch.Stop();
                _log.Debug("SbmApi_AnalyCem Time-consuming \t" + _stopwatch.ElapsedMilliseconds);
                // Only a return code of 1 counts as success. An email ID of 0 shows an error
                // through Errors.Show, yet the ID is still stored and the completion event still
                // fires.
                if (recode == 1)
                {
                    if (pEmailID == 0)
                        Errors.Show(new Exception("emailID is empty"));
                    relatedEmail.EmailID = pEmailID;
                    if (this._buildCompleted != null)
                    {
                        this._buildCompleted(relatedEmail);
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException cx)
            {
                // COM errors whose Source is anything else raise the analyzing-error event, because
                // the general catch below never sees an exception that this clause already caught.
                if (this._buildingError != null && cx.Source.Equals("Interop.SbmLib"))
                {
                    this._buildingError(rdoMail.Subject, rdoMail.EntryID, cx);
                }
                else if (this._analyzingError != null)
                {
                    // Also reached for COM errors from Interop.SbmLib when no building-error
                    // handler is subscribed.
                    this._analyzingError(cx);
                }
            }
            catch (System.Exception ex)
            {
                if (this._analyzingError != null)
                {
                    this._analyzingError(ex);
                }
            }
            finally
            {
                // Stops the overall timer and frees the entry ID, so the same mail can be analyzed
                // again later.
                _stopwatchEngine.Stop();
                _log.Debug("SbmApi_AnalyzeBuild Time-consuming \t" + _stopwatchEngine.ElapsedMilliseconds);
                lock (AnalyzingEmailEntrys)
                {
                    AnalyzingEmailEntrys.Remove(rdoMail.EntryID);
                }
            }
        }

        /// <summary>
        /// Joins each embedded image as name@key|md5, with "|" between images. Two images give
        /// "a.png@k1|m1|b.png@k2|m2"; no images give an empty string.
        /// </summary>
        private string getImageInfor(RelatedEmail relatedEmail)
        {
            string strReturn = string.Empty;
            if (relatedEmail.EmbedImages != null && relatedEmail.EmbedImages.Count > 0)
            {
                foreach (EmbedImage ei in relatedEmail.EmbedImages)
                {
                    if (string.IsNullOrEmpty(strReturn))
                        strReturn = ei.ImageName + "@" + ei.ImageKey + "|" + ei.ImageMD5;
                    else
                        strReturn = strReturn + "|" + ei.ImageName + "@" + ei.ImageKey + "|" + ei.ImageMD5;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Joins each attachment as md5|name, with "|" between attachments. Two attachments give
        /// "m1|a.doc|m2|b.pdf", so readers must split on "|" and take the fields in pairs.
        /// </summary>
        private string getAttachmentInfor(RelatedEmail relatedEmail)
        {
            string strReturn = string.Empty;
            if (relatedEmail.Attachments != null && relatedEmail.Attachments.Count > 0)
            {
                foreach (Attachment ai in relatedEmail.Attachments)
                {
                    if (string.IsNullOrEmpty(strReturn))
                        strReturn = ai.FileMD5 + "|" + ai.FileName;
                    else
                        strReturn = strReturn + "|" + ai.FileMD5 + "|" + ai.FileName;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Handler signatures for the three events. A building error also carries the subject and
        /// entry ID of the failed mail.
        /// </summary>
        public delegate void EventElmEngineAnalyzingError(Exception exAnalyze);
        public delegate void EventElmEngineBuildCompleted(RelatedEmail relatedEmail);
        public delegate void EventElmEngineBuildingError(string rdoMailSubject, string rdoMailEntryID, Exception exBuild);
    }
}
