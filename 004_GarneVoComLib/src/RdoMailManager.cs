/*
 * Wraps a Redemption RDO session, and optionally an Outlook application object, to read mail items
 * into RelatedEmail business objects and to act on mail found by entry ID and store ID: open,
 * reply, forward, save or open attachments, delete, move, copy and list folders. The static read
 * path is TransformRdoMailToRelatedEmail, which calls ReadRdoMailSender, GetMailRecipients
 * (through ReadRdoMailRecipient), GetMailStoreType with the sender already read, and
 * GetMailAttachments, which hashes each attachment with getAttachmentMD5. Attachments are
 * identified everywhere by that MD5, so the instance methods that later save, open or forward one
 * recompute the same hash over the parent mail's attachments and compare. Instance members share
 * the session and Outlook object passed to the constructor, and members that use the Outlook
 * object need the two-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

using GarneVo.Utils;
using GarneVo.DataSource;
using GarneVo.ComLib;

using log4net;
using log4net.Config;
using System.Reflection;
using System.Diagnostics;

using Redemption;

namespace GarneVo.ComLib
{
    /// <summary>
    /// RDO 管理类
    /// 注意：不要尝试将rdooutil.dll添加到你的工程。在你的.cs文件如果需要它，
    /// 需要添加以下行： using Redemption;
    /// </summary>
    public class RdoMailManager
    {
        #region Properties
        /// <summary>
        /// The Redemption session that every instance method uses to look up, create, pick and list
        /// mail, folders and stores; replacing it through RdoSession redirects all later calls on
        /// this instance.
        /// </summary>
        private RDOSession _rdoSession;
        public RDOSession RdoSession
        {
            get { return _rdoSession; }
            set { _rdoSession = value; }
        }

        /// <summary>
        /// Null when built with the single-argument constructor; CreateMailItem, ReadOutlookMail,
        /// OpenOutlookMail, OpenRdoMail, ReplyOutlookMail, ReplyMail, FowareMail, SendOutlookMail
        /// and GetCurrentOutlookSelectItem all dereference it, directly or through ReadOutlookMail
        /// or CreateMailItem.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application _outlookApplication;
        #endregion

        #region Constructor
        /// <summary>
        /// Both references are stored as given without checks, so a null session only shows up when
        /// a method first uses it.
        /// </summary>
        public RdoMailManager(RDOSession rdoSession, Microsoft.Office.Interop.Outlook.Application outlookApplication)
        {
            _rdoSession = rdoSession;
            _outlookApplication = outlookApplication;
        }

        /// <summary>
        /// RDO only, as the analysis service has no Outlook: the Outlook members are not available then.
        /// </summary>
        public RdoMailManager(RDOSession rdoSession)
            : this(rdoSession, null)
        {
        }
        #endregion

        #region Read MailInformation
        
        /// <summary>
        /// Static, so it is shared by every call of TransformRdoMailToRelatedEmail; that method
        /// resets and restarts it around each step so the logged milliseconds cover only that step.
        /// </summary>
        static readonly Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Pair of display name and address returned by the sender and recipient readers; those
        /// readers put string.Empty into Address rather than null whenever no address is found,
        /// which GetMailStoreType depends on when it trims the address.
        /// </summary>
        public struct CustomNameAndAddress
        {
            public string Name;
            public string Address;
        }
        /// <summary>
        /// Logger named after the executing assembly; it receives the per-step timings and the
        /// store-type decisions.
        /// </summary>
        static ILog _log = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// 读取RDO发件人信息
        /// </summary>
        /// <param name="rdoMail"></param>
        /// <returns></returns>
        public static CustomNameAndAddress ReadRdoMailSender(RDOMail rdoMail)
        {
            // Two routes: when the Sender object and its Type are present, the address type
            // decides how name and address are read; otherwise the mail-level SenderEmailAddress
            // and SenderName are used. In the EX route the name always comes from the mail-level
            // SenderName, while in the other route it comes from Sender.Name whenever a Sender
            // object exists.
            CustomNameAndAddress resault = new CustomNameAndAddress();

            if (rdoMail.Sender != null && rdoMail.Sender.Type != null)
            {
                // Any exception while reading the sender's properties falls back to the mail-level
                // SenderName with an empty address, so one unreadable address entry does not abort
                // the conversion of the whole mail.
                try
                {
                    //如果是交换协议
                    if (rdoMail.Sender.Type.ToUpper() == "EX")
                    {
                        if (rdoMail.Sender != null)
                        {
                            //如果为空
                            if (string.IsNullOrEmpty(rdoMail.Sender.Name))
                            {
                                resault.Name = rdoMail.SenderName;
                                resault.Address = string.Empty;
                            }
                            else
                            {
                                resault.Name = rdoMail.SenderName;
                                if (string.IsNullOrEmpty(rdoMail.Sender.SMTPAddress))
                                {
                                    resault.Address = string.Empty;
                                }
                                else
                                {
                                    resault.Address = rdoMail.Sender.SMTPAddress;
                                }
                            }
                        }
                        else
                        {
                            resault.Name = rdoMail.SenderName;
                            resault.Address = string.Empty;
                        }
                    }
                    else//其他
                    {
                        // Non-EX sender, e.g. type SMTP: the address is SenderEmailAddress as
                        // stored, with null or empty turned into string.Empty.
                        resault.Address = string.IsNullOrEmpty(rdoMail.SenderEmailAddress) ? string.Empty : rdoMail.SenderEmailAddress;
                        if (rdoMail.Sender == null)
                        {
                            resault.Name = string.IsNullOrEmpty(rdoMail.SenderName) ? string.Empty : rdoMail.SenderName;
                        }
                        else
                        {
                            // With a Sender object present, its Name is used in preference to the
                            // mail-level SenderName.
                            resault.Name = rdoMail.Sender == null ? string.Empty : rdoMail.Sender.Name;
                        }
                    }
                }
                catch
                {
                    resault.Name = rdoMail.SenderName;
                    resault.Address = string.Empty;
                }
            }
            else
            {
                // Reached when Sender or its Type is null; the same rules as the non-EX branch
                // apply, but outside the try, so an exception here reaches the caller.
                resault.Address = string.IsNullOrEmpty(rdoMail.SenderEmailAddress) ? string.Empty : rdoMail.SenderEmailAddress;
                if (rdoMail.Sender == null)
                {
                    resault.Name = string.IsNullOrEmpty(rdoMail.SenderName) ? string.Empty : rdoMail.SenderName;
                }
                else
                {
                    resault.Name = rdoMail.Sender == null ? string.Empty : rdoMail.Sender.Name;
                }
            }

            return resault;
        }

        /// <summary>
        /// 读取RDO收件人信息
        /// Type 有以下类型：
        ///     1	olTo
        ///     2	olCC
        ///     3	olBCC
        /// </summary>
        /// <param name="recipient"></param>
        /// <returns></returns>
        public static CustomNameAndAddress ReadRdoMailRecipient(RDORecipient recipient)
        {
            // Prefers the recipient's AddressEntry, taking its Name and SMTPAddress; without an
            // entry, or when reading it throws, only the recipient's own Name is kept and the
            // address is empty. Single quotes are removed from every name, e.g. "It's me" becomes
            // "Its me".
            CustomNameAndAddress resault = new CustomNameAndAddress();

            try
            {
                if (recipient.AddressEntry == null)
                {
                    resault.Name = recipient.Name.Replace("'", "");
                    resault.Address = string.Empty;
                }
                else
                {
                    resault.Name = recipient.AddressEntry.Name.Replace("'", "");
                    if (string.IsNullOrEmpty(recipient.AddressEntry.SMTPAddress))
                    {
                        resault.Address = string.Empty;
                    }
                    else
                    {
                        resault.Address = recipient.AddressEntry.SMTPAddress;
                    }
                }
            }
            catch
            {
                // The fallback reads recipient.Name once more; if that call also throws, the
                // exception leaves this method.
                resault.Name = recipient.Name.Replace("'", "");
                resault.Address = string.Empty;
            }

            return resault;
        }

        /// <summary>
        /// 获取邮件所在存储究竟是InBox,SentBox,或Drafts
        /// </summary>
        /// <param name="sender">邮件发件人</param>
        /// <param name="rdoMail">RDO邮件</param>
        /// <returns></returns>
        public static RelatedEmail.EmailStoreTypes GetMailStoreType(RdoMailManager.CustomNameAndAddress sender, RDOMail rdoMail)
        {
            // Reads one property of the mail by its numeric tag; the value is compared as a string
            // below, and when the property is missing the mail counts as inbox mail.
            object obj = rdoMail.Fields[276824067];

            if (obj == null)
            {
                _log.Debug("objEmailType =  InBox");
                return RelatedEmail.EmailStoreTypes.InBox;
            }

            // "262" and "261" map to InBox; only "-1" can lead to another store type.
            if (obj.ToString().Equals("262", StringComparison.CurrentCultureIgnoreCase) || obj.ToString().Equals("261", StringComparison.CurrentCultureIgnoreCase))
            {
                _log.Debug("objEmailType = InBox ");
                return RelatedEmail.EmailStoreTypes.InBox;
            }
            // For "-1" the sender address decides: an address that is empty after Trim means
            // Drafts, any other means SentBox; e.g. an address of "  " gives Drafts. Address must
            // not be null here, which the reader methods guarantee by using string.Empty.
            if (obj.ToString().Equals("-1", StringComparison.CurrentCultureIgnoreCase))
            {
                if (string.IsNullOrEmpty(sender.Address.Trim()))
                {
                    _log.Info("objEmailType = Drafts ");
                    return RelatedEmail.EmailStoreTypes.Drafts;
                }
                _log.Debug("objEmailType = SentBox ");
                return RelatedEmail.EmailStoreTypes.SentBox;
            }
            _log.Debug("objEmailType = InBox ");
            return RelatedEmail.EmailStoreTypes.InBox;
        }

        /// <summary>
        /// 获取邮件的所有收件人信息
        /// </summary>
        /// <param name="rdoRecipients"></param>
        /// <returns></returns>
        public static RecipentCollection GetMailRecipients(RDORecipients rdoRecipients)
        {
            // Always returns a collection, empty when rdoRecipients is null or has no items; each
            // recipient is converted through ReadRdoMailRecipient and added with AddSample.
            RecipentCollection recipients = new RecipentCollection();
            
            if (rdoRecipients != null && rdoRecipients.Count > 0)
            {
                foreach (RDORecipient recipient in rdoRecipients)
                {
                    Recipient tempRecipient = new Recipient();
                    CustomNameAndAddress recipientInfo = ReadRdoMailRecipient(recipient);
                    tempRecipient.RpName = recipientInfo.Name;
                    tempRecipient.EmailAddress = recipientInfo.Address;
                    // Only Type 1 maps to MailTo; every other value, including the BCC value
                    // listed above, is recorded as MailCc.
                    if (recipient.Type == 1)
                    {
                        tempRecipient.RpType = Recipient.RecipientTypes.MailTo;
                    }
                    else
                    {
                        tempRecipient.RpType = Recipient.RecipientTypes.MailCc;
                    }
                    recipients.AddSample(tempRecipient);
                }
            }

            return recipients;
        }

        /// <summary>
        /// 获取邮件的所有附件
        /// </summary>
        /// <param name="rdoMail"></param>
        /// <returns></returns>
        public static AttachmentCollection GetMailAttachments(RDOMail rdoMail,
                                                              RelatedEmail relatedEmail,
                                                              out EmbedlmageCollection embedImages)
        {
            // Splits the mail's attachments into ordinary attachments, which are returned, and
            // embedded images, which go out through embedImages and are written to the images
            // folder under their MD5. Both collections exist before any early return, so callers
            // receive empty collections rather than null when the mail has no attachments or the
            // folder cannot be created.
            AttachmentCollection attachments = new AttachmentCollection();
            embedImages = new EmbedlmageCollection();
            if (rdoMail.Attachments == null || rdoMail.Attachments.Count == 0)
            {
                return attachments;
            }

            // The images folder is created on demand; if access is denied, not a single attachment
            // is read and the empty collections are returned.
            string imagePath = RegisterUtils.GetImagesPath();
            try
            {
                if (!Directory.Exists(imagePath))
                {
                    Directory.CreateDirectory(imagePath);
                }
            }
            catch (UnauthorizedAccessException)
            {
                return attachments;
            }

            foreach (RDOAttachment att in rdoMail.Attachments)
            {
                // Attachments whose hash cannot be computed (empty result from getAttachmentMD5)
                // are skipped entirely, because the MD5 is the key every other method uses to find
                // an attachment again.
                string md5 = getAttachmentMD5(att);
                if (string.IsNullOrEmpty(md5))
                {
                    continue;
                }

                // Two numeric property tags are tried in order to find a content ID; an attachment
                // with neither is treated as a normal file attachment.
                object contentID = att.Fields[923926558];
                if (contentID == null)
                {
                    contentID = att.Fields[923664414];
                }
                if (contentID == null)
                {
                    //附件
                    Attachment attachment = new Attachment();
                    attachment.FileMD5 = md5;
                    // EntryID holds the parent mail's entry ID, not the attachment's, so together
                    // with FileMD5 it is what later locates this attachment inside its mail.
                    attachment.EntryID = rdoMail.EntryID;
                    attachment.FileCreatedTime = att.CreationTime;
                    attachment.FileModifiedTime = att.LastModificationTime;
                    attachment.FileName = att.FileName;
                    attachment.FileSize = att.FileSize;
                    attachment.parentRelatedEmail = relatedEmail;
                    //保存附件信息
                    attachments.Add(attachment);
                }
                else
                {
                    //嵌入图片
                    if (att.Hidden)
                    {
                        // Only hidden attachments that carry a content ID become embedded images;
                        // visible ones with a content ID fall to the else branch and are kept as
                        // ordinary attachments.
                        EmbedImage embedImage = new EmbedImage();
                        embedImage.ImageMD5 = md5;
                        embedImage.EntryID = rdoMail.EntryID;
                        // The content ID is split at '@': the first part becomes ImageName and the
                        // second ImageKey, e.g. "img1@abc" gives ImageName "img1" and ImageKey
                        // "abc", while "img1" alone leaves ImageKey unset. Anything after a second
                        // '@' is dropped.
                        string[] temp = contentID.ToString().Split('@');
                        if (temp != null && temp.Length > 0)
                        {
                            if (temp.Length == 1)
                            {
                                embedImage.ImageName = temp[0];
                            }
                            else
                            {
                                embedImage.ImageName = temp[0];
                                embedImage.ImageKey = temp[1];
                            }
                        }
                        embedImage.parentRelatedEmail = relatedEmail;
                        // The file is named by MD5 alone, so an image already saved from any
                        // earlier mail is not written again and identical images share one file.
                        if (!File.Exists(imagePath + "\\" + md5))
                        {
                            att.SaveAsFile(imagePath + "\\" + embedImage.ImageMD5);
                        }
                        //保存嵌入图片信息
                        embedImages.AddSample(embedImage);
                    }
                    else
                    {
                        //附件
                        Attachment attachment = new Attachment();
                        attachment.FileMD5 = md5;
                        attachment.EntryID = rdoMail.EntryID;
                        attachment.FileCreatedTime = att.CreationTime;
                        attachment.FileModifiedTime = att.LastModificationTime;
                        attachment.FileName = att.FileName;
                        attachment.FileSize = att.FileSize;
                        attachment.parentRelatedEmail = relatedEmail;
                        //保存附件信息
                        attachments.Add(attachment);
                    }
                }
            }
            return attachments;
        }

        /// <summary>
        /// 将RDO邮件转化为RelatedEmail业务对象
        /// </summary>
        /// <param name="rdoMail">RDO邮件</param>
        /// <returns></returns>
        public static RelatedEmail TransformRdoMailToRelatedEmail(RDOMail rdoMail)
        {
            // EmailID is set to -1 here; subject, entry ID and store ID are never null, and an
            // empty subject is replaced by the text "Empty".
            RelatedEmail returnMail = new RelatedEmail();

            returnMail.EmailID = -1;
            //邮件主题
            returnMail.Subject = string.IsNullOrEmpty(rdoMail.Subject) ? "Empty" : rdoMail.Subject;
            //邮件实体
            returnMail.EntryID = string.IsNullOrEmpty(rdoMail.EntryID) ? string.Empty : rdoMail.EntryID;
            //邮件存储ID
            returnMail.StoreID = string.IsNullOrEmpty(rdoMail.Store.EntryID) ? string.Empty : rdoMail.Store.EntryID;

            // Each step below is timed with the shared stopwatch: Reset and Start before, Stop
            // after, and the elapsed milliseconds are logged at Debug level with a step label.
            _stopwatch.Reset();
            _stopwatch.Start();

            // The sender is read first because GetMailStoreType needs its address later to tell
            // drafts from sent mail.
            CustomNameAndAddress sender = ReadRdoMailSender(rdoMail);

            _stopwatch.Stop();
            _log.Debug("ReadSender-consuming-Time \t" + _stopwatch.ElapsedMilliseconds);

            returnMail.SendName = sender.Name;
            returnMail.SendEmailAddress = sender.Address;

            // Each of the two times falls back to the other when its year is 4500: e.g. if SentOn
            // has year 4500, SendOnTime takes ReceivedTime; if both have that year, both keep it.
            DateTime tempTimeSend = rdoMail.SentOn;
            //发件时间
            returnMail.SendOnTime = tempTimeSend.Year == 4500 ? rdoMail.ReceivedTime : rdoMail.SentOn;
            //接收时间
            returnMail.ReceivedTime = rdoMail.ReceivedTime.Year == 4500 ? rdoMail.SentOn : rdoMail.ReceivedTime;
            //标记是否已读
            returnMail.IsUnRead = rdoMail.UnRead;
            //此参数没有使用ADO接口接口查询，rdo没有获取的方式
            returnMail.IsReplied = false;
            //邮件的会话索引
            returnMail.ConversationIndex = string.IsNullOrEmpty(rdoMail.ConversationIndex) ? string.Empty : rdoMail.ConversationIndex;

            //邮件所占大小
            returnMail.Size = rdoMail.Size;
            _log.Debug("EmailSize  " + returnMail.Size);

            _stopwatch.Reset();
            _stopwatch.Start();

            // Recipients, store type and attachments are read in this order; the store type reuses
            // the sender read above, and each attachment and image is linked back to returnMail
            // through parentRelatedEmail.
            returnMail.Recipents = GetMailRecipients(rdoMail.Recipients);

            _stopwatch.Stop();
            _log.Debug("ReadRecipents-consuming-Time \t" + _stopwatch.ElapsedMilliseconds);

            _stopwatch.Reset();
            _stopwatch.Start();

            returnMail.relatedEmailType = GetMailStoreType(sender, rdoMail);

            _stopwatch.Stop();
            _log.Debug("ReadEmailType-consuming-Time \t" + _stopwatch.ElapsedMilliseconds);

            _stopwatch.Reset();
            _stopwatch.Start();

            // This instance is overwritten by the out argument of GetMailAttachments; the
            // collection actually filled there is what ends up in EmbedImages.
            EmbedlmageCollection embedImages = new EmbedlmageCollection();

            returnMail.Attachments = GetMailAttachments(rdoMail, returnMail, out embedImages);

            returnMail.EmbedImages = embedImages;

            _stopwatch.Stop();
            _log.Debug("ReadAttachments-consuming-Time \t" + _stopwatch.ElapsedMilliseconds);

            _stopwatch.Stop();

            return returnMail;
        }

        /// <summary>
        /// 取得附件的MD5
        /// </summary>
        /// <param name="attachment"></param>
        /// <returns></returns>
        private static string getAttachmentMD5(RDOAttachment attachment)
        {
            // Plain file attachments are hashed over their full content from AsArray; OLE and
            // embedded-message attachments are hashed over the ASCII bytes of the embedded
            // message's ConversationIndex instead. An embedded message without a
            // ConversationIndex, or any exception, yields string.Empty, which callers treat as "no
            // hash".
            try
            {
                // The same two-way hashing rule is repeated in OpenAttachment, FowareAttachments,
                // both SaveAsAttachment overloads and ReadRdoAttachment; any change here must be
                // made there too, or stored MD5 values will stop matching the recomputed ones.
                if (attachment.Type != rdoAttachmentType.olOLE && attachment.Type != rdoAttachmentType.olEmbeddeditem)
                {
                    byte[] file = attachment.AsArray as byte[];
                    return ProjectUtils.GetMD5FromArray(file);
                }
                else
                {
                    var temp = attachment.EmbeddedMsg.ConversationIndex;
                    if (string.IsNullOrEmpty(temp))
                    {
                        return string.Empty;
                    }
                    byte[] file = Encoding.ASCII.GetBytes(temp);
                    return ProjectUtils.GetMD5FromArray(file);
                }
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #region Create Mail
        /// <summary>
        /// 创建邮件对象
        /// </summary>
        /// <returns></returns>
        public Microsoft.Office.Interop.Outlook.MailItem CreateMailItem()
        {
            // Creates a new, unsaved mail item through the Outlook application, so it needs the
            // two-argument constructor.
            Microsoft.Office.Interop.Outlook.MailItem returnMail;

            returnMail = (Microsoft.Office.Interop.Outlook.MailItem)_outlookApplication.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

            return returnMail;
        }

        /// <summary>
        /// 创建邮件对象
        /// </summary>
        /// <returns></returns>
        public RDOMail CreateRdoMail()
        {
            RDOMail returnMail;
            // The new RDO mail is created as an item of the session's default Drafts folder.
            RDOFolder rdoFolder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);
            returnMail = rdoFolder.Items.Add(rdoItemType.olMailItem);

            return returnMail;
        }

        /// <summary>
        /// 创建邮件对象
        /// </summary>
        /// <param name="caption">title名字</param>
        /// <returns></returns>
        public RDOMail CreateRdoMailInFolder(string caption)
        {
            RDOFolder rdoPicked;
            // Shows the Redemption folder picker titled with caption for mail items; when no
            // folder comes back, null is returned and no mail is created.
            rdoPicked = _rdoSession.PickFolder(null, caption, null, 8, rdoItemType.olMailItem);
            if (rdoPicked != null)
            {
                RDOMail rdoMail;
                rdoMail = rdoPicked.Items.Add(rdoItemType.olMailItem);
                return rdoMail;
            }
            return null;
        }
        #endregion

        #region Read Mail
        /// <summary>
        /// The text (HTML stripped) and the HTML body of a mail; both empty when it is not found.
        /// </summary>
        public void ReadRelatedEmailContent(string entryID, string storeID, out string contentText, out string contentHtmlBody)
        {
            // The mail is looked up once; contentText is the HTML body passed through
            // ProjectUtils.StripHTML, and both outputs are empty when the lookup returns null.
            RDOMail returnMail = _rdoSession.GetMessageFromID(entryID, storeID, 16);
            contentText = returnMail == null ? string.Empty : ProjectUtils.StripHTML(returnMail.HTMLBody);
            contentHtmlBody = returnMail == null ? string.Empty : returnMail.HTMLBody;
        }

        /// <summary>
        /// 读取邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <returns></returns>
        public RelatedEmail ReadRdoMailToRelatedEmail(string entryID, string storeID, out string contentText, out string contentHtmlBody)
        {
            RDOMail returnMail = null;
            // Same lookup as ReadRelatedEmailContent, but also converts the mail; when it is not
            // found, default(RelatedEmail) is returned along with empty content strings.
            returnMail = _rdoSession.GetMessageFromID(entryID, storeID, 16);
            if (returnMail != null)
            {
                contentText = ProjectUtils.StripHTML(returnMail.HTMLBody);
                contentHtmlBody = returnMail.HTMLBody;
                return TransformRdoMailToRelatedEmail(returnMail);
            }
            contentText = string.Empty;
            contentHtmlBody = string.Empty;
            return default(RelatedEmail);
        }

        public RDOMail ReadRdoMail(string entryID, string storeID)
        {
            //使用Redemption读取被删除的邮件的HTML格式的邮件体不乱码。
            RDOMail returnMail = null;
            // Central RDO lookup behind most instance methods; it returns null when the session
            // gives no mail and does not catch exceptions from GetMessageFromID, which the forward
            // methods catch to skip mails whose error message contains MAPI_E_NOT_FOUND.
            returnMail = _rdoSession.GetMessageFromID(entryID, storeID, 16);
            if (returnMail != null)
            {
                return returnMail;
            }
            return null;
        }

        /// <summary>
        /// 读取邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Outlook.MailItem ReadOutlookMail(string entryID, string storeID)
        {
            Microsoft.Office.Interop.Outlook.MailItem returnMail = null;
            // Goes through the Outlook session instead of RDO; an item that exists but is not a
            // MailItem also gives null.
            object item = _outlookApplication.Session.GetItemFromID(entryID, storeID);
            if (item != null && item is Microsoft.Office.Interop.Outlook.MailItem)
            {
                returnMail = (Microsoft.Office.Interop.Outlook.MailItem)item;
            }

            return returnMail;
        }

        public string ReadOutlookMailHtmlBody(string entryID, string storeID)
        {
            Microsoft.Office.Interop.Outlook.MailItem returnMail;
            // Returns string.Empty when no MailItem is found, so callers never get null from here.
            returnMail = ReadOutlookMail(entryID, storeID);
            if (returnMail != null)
            {
                return returnMail.HTMLBody;
            }
            return string.Empty;
        }
        #endregion

        #region OpenMail
        /// <summary>
        /// Open邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <returns></returns>
        public void OpenOutlookMail(string entryID, string storeID)
        {
            // An empty entry ID returns before Outlook is touched; the 'as' cast turns a non-mail
            // item into a silent no-op, and Display(false) opens the mail non-modally.
            if (string.IsNullOrEmpty(entryID))
            {
                return;
            }

            Microsoft.Office.Interop.Outlook.MailItem returnMail;
            returnMail = _outlookApplication.Session.GetItemFromID(entryID, storeID) as Microsoft.Office.Interop.Outlook.MailItem;

            if (returnMail != null)
                returnMail.Display(false);
        }

        /// <summary>
        /// Open邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <returns></returns>
        public void OpenRdoMail(string entryID, string storeID)
        {
            // Before displaying, every open Outlook inspector is compared with the mail on
            // subject, creation time, last modification time and plain body; the first full match
            // is brought to the front and nothing new is opened, which keeps a second window from
            // appearing for the same mail.
            RDOMail returnMail = ReadRdoMail(entryID, storeID);
            foreach (Microsoft.Office.Interop.Outlook.Inspector inspector in _outlookApplication.Inspectors)
            {
                // An inspector whose current item is not a MailItem makes the cast throw; the
                // empty catch moves on to the next inspector.
                try
                {
                    Microsoft.Office.Interop.Outlook.MailItem mailItem = (Microsoft.Office.Interop.Outlook.MailItem)inspector.CurrentItem;
                    if( mailItem.Subject == returnMail.Subject
                        && mailItem.CreationTime == returnMail.CreationTime
                        && mailItem.LastModificationTime  == returnMail.LastModificationTime
                        && mailItem.Body == returnMail.Body)
                    {
                        inspector.Activate();
                        return;
                    }
                }
                catch
                {
                }
            }
            //当Display在一个已存在的邮件上执行，不会执行open，而是新建一个窗口。所以要先遍历Inspectors，
            //如果不存在，再执行open
            
            if(returnMail != null)
                returnMail.Display(false, null);
        }

        public bool OpenAttachment(string entryID, string storeID, string attachmentMd5, string attachmentFileName)
        {
            // The attachment is written to a working folder named after its MD5, keeping only the
            // file-name part of attachmentFileName, and then launched with its default program;
            // e.g. MD5 "abc" and "C:\x\a.pdf" give the working folder path plus "abc\a.pdf".
            string tempMd5 = attachmentMd5;
            string tempFileName = Path.GetFileName(attachmentFileName);
            string tempDirectoryPath = RegisterUtils.GetAttachmentWorkingFolder() + tempMd5;

            if (!Directory.Exists(tempDirectoryPath))
            {
                Directory.CreateDirectory(tempDirectoryPath);
            }

            string tempFilepath = tempDirectoryPath + @"\" + tempFileName;
            RDOMail rdoMail = ReadRdoMail(entryID, storeID);
            // Hashes each attachment with the same rule as getAttachmentMD5 and saves only the
            // first match; embedded messages without a ConversationIndex are skipped.
            if (rdoMail.Attachments != null)
            {
                foreach (RDOAttachment att in rdoMail.Attachments)
                {
                    string tempAttachMD5 = "";
                    if (att.Type != rdoAttachmentType.olOLE && att.Type != rdoAttachmentType.olEmbeddeditem)
                    {
                        byte[] temFile = (byte[])att.AsArray;
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }
                    else
                    {
                        var temp = att.EmbeddedMsg.ConversationIndex;
                        if (string.IsNullOrEmpty(temp))
                        {
                            continue;
                        }
                        byte[] temFile = Encoding.ASCII.GetBytes(temp);
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }

                    if (tempAttachMD5 == tempMd5)
                    {
                        att.SaveAsFile(tempFilepath);
                        break;
                    }
                }
            }

            // Success is judged only by the file existing, so a file already present from an
            // earlier call with the same MD5 and name is opened as well; false means no file could
            // be found to open.
            if (File.Exists(tempFilepath))
            {
                System.Diagnostics.Process.Start(tempFilepath);
                return true;
            }
            return false;
        }
        #endregion

        #region With Attachment

        /// <summary>
        /// 将下载至服务器的附件，重新落地至本地，附加至新邮件中
        /// 一次落地所有附件
        /// </summary>
        /// <param name="attachments">附件集合</param>
        /// <returns></returns>
        public void FowareAttachments(AttachmentCollection attachments)
        {
            // A new draft is created first; then, for each requested attachment, its parent mail
            // is reopened by entry and store ID and every attachment whose recomputed MD5 equals
            // FileMD5 is copied onto the draft. The draft is displayed at the end even if nothing
            // was added.
            RDOFolder folder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);
            RDOMail nRdoMail = folder.Items.Add(rdoItemType.olMailItem);

            foreach (Attachment myAttachment in attachments)
            {
                Attachment attachment = myAttachment;
                // Any failure for one requested attachment, such as a missing parent mail or
                // unreadable content, skips only that attachment.
                try
                {
                    RDOMail eml = ReadRdoMail(attachment.parentRelatedEmail.EntryID,
                                              attachment.parentRelatedEmail.StoreID);
                    foreach (RDOAttachment att in eml.Attachments)
                    {
                        string tempAttachMD5 = "";
                        if (att.Type != rdoAttachmentType.olOLE && att.Type != rdoAttachmentType.olEmbeddeditem)
                        {
                            byte[] temFile = (byte[])att.AsArray;
                            tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                        }
                        else
                        {
                            var temp = att.EmbeddedMsg.ConversationIndex;
                            if (string.IsNullOrEmpty(temp))
                            {
                                continue;
                            }
                            byte[] temFile = Encoding.ASCII.GetBytes(temp);
                            tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                        }
                        if (tempAttachMD5 == attachment.FileMD5)
                        {
                            // The loop does not stop at the first match, so every attachment of
                            // the parent mail with the same MD5 is added; e.g. two copies of one
                            // file in that mail put two attachments on the draft, each keeping its
                            // type and display name.
                            RDOAttachment tempAttach = nRdoMail.Attachments.Add(att, att.Type, 1, att.DisplayName);
                            tempAttach.Save();
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }

            nRdoMail.Display(false,null);
        }

        /// <summary>
        /// 保存附件
        /// </summary>
        /// <param name="relatedEmail">附件所属邮件</param>
        /// <param name="md5">附件的唯一标识</param>
        /// <param name="fileSavePath">附件保存路径</param>
        /// <returns></returns>
        public void SaveAsAttachment(RelatedEmail relatedEmail, string md5, string fileSavePath)
        {
            // Returns silently when the mail has no entry ID or cannot be found. Only the first
            // attachment whose MD5 matches is saved: to fileSavePath when it is given, otherwise
            // to a path chosen in a save dialog that is seeded with the filtered file name.
            if (string.IsNullOrEmpty(relatedEmail.EntryID))
            {
                return;
            }
            RDOMail returnMail = ReadRdoMail(relatedEmail.EntryID, relatedEmail.StoreID);
            if (returnMail != null)
            {
                foreach (RDOAttachment att in returnMail.Attachments)
                {
                    string tempAttachMD5 = "";
                    if (att.Type != rdoAttachmentType.olOLE && att.Type != rdoAttachmentType.olEmbeddeditem)
                    {
                        byte[] temFile = (byte[])att.AsArray;
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }
                    else
                    {
                        var temp = att.EmbeddedMsg.ConversationIndex;
                        if (string.IsNullOrEmpty(temp))
                        {
                            continue;
                        }
                        byte[] temFile = Encoding.ASCII.GetBytes(temp);
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }
                    if (md5 == tempAttachMD5)
                    {
                        try
                        {
                            // A cancelled dialog saves nothing, yet the break below still ends the
                            // scan, so later attachments with the same MD5 are not offered.
                            if (string.IsNullOrEmpty(fileSavePath))
                            {
                                //如果文件保存路径 ==null，弹出路径选择框。保存附件
                                SaveFileDialog sDialog = new SaveFileDialog();
                                sDialog.Filter = ResourceUtils.GetMessage("filter");
                                sDialog.FileName = ProjectUtils.FilterFileName(att.FileName);
                                if (sDialog.ShowDialog() == DialogResult.OK)
                                {
                                    att.SaveAsFile(sDialog.FileName);
                                }
                            }
                            else
                            {
                                att.SaveAsFile(fileSavePath);
                            }
                            break;
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            // A COM error while saving ends the method without being reported to
                            // the caller.
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 保存附件
        /// </summary>
        /// <param name="attachments">附件集合</param>
        /// <returns></returns>
        public void SaveAsAttachment(AttachmentCollection attachments)
        {
            // One target folder is asked for up front; each attachment is then saved there under
            // the file-name part of its stored FileName, by reopening its parent mail and matching
            // the MD5. Cancelling the dialog saves nothing at all.
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = ResourceUtils.GetMessage("FolderBrowserDialogTitle");
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                foreach (Attachment myAttachment in attachments)
                {
                    Attachment attachment = myAttachment;
                    string md5 = attachment.FileMD5;
                    // Attachments whose parent mail has no entry ID are skipped, and any failure
                    // while reading one parent mail is swallowed so the remaining attachments are
                    // still saved.
                    if (!string.IsNullOrEmpty(attachment.parentRelatedEmail.EntryID))
                    {
                        try
                        {
                            RDOMail returnMail = ReadRdoMail(attachment.parentRelatedEmail.EntryID,
                                                             attachment.parentRelatedEmail.StoreID);
                            if (returnMail != null)
                            {
                                foreach (RDOAttachment att in returnMail.Attachments)
                                {
                                    string tempAttachMD5 = "";
                                    if (att.Type != rdoAttachmentType.olOLE && att.Type != rdoAttachmentType.olEmbeddeditem)
                                    {
                                        byte[] temFile = (byte[])att.AsArray;
                                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                                    }
                                    else
                                    {
                                        var temp = att.EmbeddedMsg.ConversationIndex;
                                        if (string.IsNullOrEmpty(temp))
                                        {
                                            continue;
                                        }
                                        byte[] temFile = Encoding.ASCII.GetBytes(temp);
                                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                                    }
                                    if (md5 == tempAttachMD5)
                                    {
                                        // Success or any error ends the scan of this mail at the
                                        // first matching attachment; errors are not reported.
                                        try
                                        {
                                            // The file name comes from the stored FileName rather
                                            // than from the attachment read here.
                                            string path = fbd.SelectedPath + @"\" + Path.GetFileName(attachment.FileName);
                                            att.SaveAsFile(path);

                                        }
                                        catch (System.Runtime.InteropServices.COMException)
                                        {
                                            break;
                                        }
                                        catch (Exception)
                                        {
                                            break;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first attachment of the mail whose MD5, computed by the same rule as
        /// getAttachmentMD5, equals attachmentMd5, or null when none matches.
        /// </summary>
        public RDOAttachment ReadRdoAttachment(string entryID, string storeID, string attachmentMd5)
        {
            RDOMail rdoMail = ReadRdoMail(entryID, storeID);
            if (rdoMail.Attachments != null)
            {
                foreach (RDOAttachment att in rdoMail.Attachments)
                {
                    string tempAttachMD5 = "";
                    if (att.Type != rdoAttachmentType.olOLE && att.Type != rdoAttachmentType.olEmbeddeditem)
                    {
                        byte[] temFile = (byte[])att.AsArray;
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }
                    else
                    {
                        var temp = att.EmbeddedMsg.ConversationIndex;
                        if (string.IsNullOrEmpty(temp))
                        {
                            continue;
                        }
                        byte[] temFile = Encoding.ASCII.GetBytes(temp);
                        tempAttachMD5 = ProjectUtils.GetMD5FromArray(temFile);
                    }

                    if (tempAttachMD5 == attachmentMd5)
                    {
                        return att;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Reply

        /// <summary>
        /// 回复Outlook附属邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <param name="toAddress">发送的收件邮箱地址（多个以分号@"；"分割）</param>
        /// <param name="isReplyAll">邮件是否回复All</param>
        /// <param name="replyContents">回复内容</param>
        /// <returns></returns>
        public void ReplyOutlookMail(string entryID, string storeID, string toAddress, bool isReplyAll, string replyContents, bool isSend)
        {
            // Looks up the original mail through the Outlook session reached from the application
            // object.
            Microsoft.Office.Interop.Outlook.MailItem oldEmail = (Microsoft.Office.Interop.Outlook.MailItem)_outlookApplication.Application.Session.GetItemFromID(entryID, storeID);

            if (oldEmail != null)
            {
                Microsoft.Office.Interop.Outlook.MailItem replyMail = null;
                //只是回复联系人
                if (!isReplyAll)
                {
                    // When replying to the sender only, a non-empty toAddress replaces the To line
                    // that Reply filled in; for reply-all, toAddress is not used.
                    replyMail = oldEmail.Reply();
                    if (!string.IsNullOrEmpty(toAddress))
                    {
                        replyMail.To = toAddress;
                    }
                }
                else
                {
                    replyMail = oldEmail.ReplyAll();
                }
                if (replyMail == null)
                {
                    return;
                }

                // The body is switched to HTML and replyContents is inserted into the reply's
                // existing HTML by mergerReplayContent; the reply is then sent at once when isSend
                // is true, or shown for editing otherwise.
                replyMail.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                replyMail.HTMLBody = mergerReplayContent(replyContents, replyMail.HTMLBody);

                if (isSend)
                {
                    replyMail.Send();
                }
                else
                {
                    replyMail.Display(false);
                }
            }
        }

        /// <summary>
        /// 合并回复附件和邮件
        /// </summary>
        /// <param name="insertText"></param>
        /// <param name="htmlText"></param>
        /// <returns></returns>
        private string mergerReplayContent(string insertText, string htmlText)
        {
            // Inserts insertText, with CRLF turned into <br>, right after the opening body tag of
            // htmlText; if no body tag is found, right after the first opening table, p or center
            // tag that matches the fallback pattern. When neither matches, htmlText is returned
            // unchanged.
            string returnString = htmlText;
            insertText = insertText.Replace("\r\n", "<br>");
            Regex regexBody = new Regex(@"<body[ \t]*[^>]*>", RegexOptions.IgnoreCase);
            Match match = null;
            // The search starts at index 1, so a tag at position 0 is not found; e.g. for
            // "<html><body class=x>..." the match is at index 6 with length 14, and the text goes
            // in at index 20.
            if (regexBody.IsMatch(htmlText, 1))
            {
                match = regexBody.Match(htmlText, 1);
            }
            else
            {
                // Each alternative needs the tag name, the literal space and at least one more
                // space or tab before its attributes, e.g. "<p  align=x>" matches while a bare
                // "<p>" does not.
                regexBody = new Regex(@"(<table [ \t]+[^>]+>)|(<p [ \t]+[^>]+>)|(<center [ \t]+[^>]+>)", RegexOptions.IgnoreCase);
                if (regexBody.IsMatch(htmlText, 1))
                {
                    match = regexBody.Match(htmlText, 1);
                }
            }
            if (match != null)
            {
                int inserLeng = match.Index + match.Length;
                if (inserLeng > 0)
                {
                    returnString = returnString.Insert(inserLeng, insertText);
                }
            }

            return returnString;
        }

        /// <summary>
        /// 回复邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <param name="isReplyAll"></param>
        /// <returns></returns>
        public void ReplyMail(string entryID, string storeID, bool isReplyAll)
        {
            // Opens Reply or ReplyAll of the original for editing, with the body left as Outlook
            // built it and no recipients changed.
            Microsoft.Office.Interop.Outlook.MailItem oldEmail = (Microsoft.Office.Interop.Outlook.MailItem)_outlookApplication.Session.GetItemFromID(entryID, storeID);

            if (oldEmail != null)
            {
                //只是回复联系人
                if (isReplyAll)
                {
                    oldEmail.ReplyAll().Display(false);
                }
                else
                {
                    oldEmail.Reply().Display(false);
                }
            }
        }
        #endregion

        #region Forward
        /// <summary>
        /// 转发邮件
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        /// <returns></returns>
        public void FowareMail(string entryID, string storeID)
        {
            // Opens Outlook's forward of the mail for editing; nothing is sent.
            Microsoft.Office.Interop.Outlook.MailItem oldEmail = (Microsoft.Office.Interop.Outlook.MailItem)_outlookApplication.Session.GetItemFromID(entryID, storeID);

            if (oldEmail != null)
            {
                oldEmail.Forward().Display(false);
            }
        }

        /// <summary>
        /// 转发邮件
        /// </summary>
        /// <param name="relatedEmails">要作为附件转发的邮件</param>
        /// <returns></returns>
        public void FowareMailAsAttachemnt(RelatedEmailCollection relatedEmails)
        {
            // With no mails nothing happens; otherwise a draft is created in Drafts, each mail
            // with both IDs set is attached as an embedded message named by its subject, and the
            // draft is displayed.
            if (relatedEmails == null || relatedEmails.Count == 0)
            {
                return;
            }

            RDOFolder folder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);
            RDOMail nRdoMail = folder.Items.Add(rdoItemType.olMailItem);

            RDOMail relatedRdoMail = null;

            foreach (RelatedEmail relatedEmail in relatedEmails)
            {
                string entryId = relatedEmail.EntryID;
                string storeId = relatedEmail.StoreID;
                // Mails missing either the entry ID or the store ID are skipped without an attempt
                // to read them.
                if (!string.IsNullOrEmpty(entryId) && !string.IsNullOrEmpty(storeId))
                {
                    try
                    {
                        relatedRdoMail = ReadRdoMail(entryId, storeId);
                    }
                    catch (Exception e)
                    {
                        //有时候传过来的邮件在本地邮箱中已被当做真删除邮件被清除了
                        //所以判断报错原因，假如是“找不到该邮件”，则忽略这一封邮件继续作处理。
                        if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            continue;
                        }
                    }
                    if (relatedRdoMail != null)
                    {
                        nRdoMail.Attachments.Add(relatedRdoMail,rdoAttachmentType.olEmbeddeditem,1,relatedRdoMail.Subject);
                    }
                }
            }
            nRdoMail.Display(false,null);
        }

        /// <summary>
        /// 将不同的会话的邮件作为附件加到一封邮件
        /// </summary>
        /// <param name="emails"></param>
        public void FowareMailAsAttachment(Dictionary<string, string> emails)
        {
            // Same flow as FowareMailAsAttachemnt, with the mails given as entry ID to store ID
            // pairs; a dictionary holds each entry ID once, so the same entry ID cannot be
            // attached twice through it.
            if (emails == null || emails.Count == 0)
            {
                return;
            }

            RDOFolder folder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);
            RDOMail nRdoMail = folder.Items.Add(rdoItemType.olMailItem);

            RDOMail relatedRdoMail = null;

            foreach (string entitryId in emails.Keys)
            {
                string storeId = emails[entitryId];
                if (!string.IsNullOrEmpty(entitryId) && !string.IsNullOrEmpty(storeId))
                {
                    try
                    {
                        relatedRdoMail = ReadRdoMail(entitryId, storeId);
                    }
                    catch (Exception e)
                    {
                        //有时候传过来的邮件在本地邮箱中已被当做真删除邮件被清除了
                        //所以判断报错原因，假如是“找不到该邮件”，则忽略这一封邮件继续作处理。
                        if (e.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            continue;
                        }
                    }
                    if (relatedRdoMail != null)
                    {
                        nRdoMail.Attachments.Add(relatedRdoMail, rdoAttachmentType.olEmbeddeditem, 1, relatedRdoMail.Subject);
                    }
                }
            }
            nRdoMail.Display(false, null);
        }
        #endregion

        #region Delete

        public void DeleteMail(string entryID, string storeID)
        {
            // The mail is found through RDO and deleted with the flag value 1, passed unchanged;
            // nothing happens when it cannot be found.
            RDOMail mail = ReadRdoMail(entryID, storeID);

            if(mail != null)
                mail.Delete(1);
        }

        /// <summary>
        /// 删除Outlook邮件
        /// </summary>
        /// <param name="entryID"></param>
        /// <param name="storeID"></param>
        public void DeleteOutlookMail(string entryID, string storeID)
        {
            // Deletes through the Outlook object model instead of RDO; a missing mail or a
            // non-mail item is left alone.
            Microsoft.Office.Interop.Outlook.MailItem outlookMail = ReadOutlookMail(entryID, storeID);
            if (outlookMail != null)
            {
                outlookMail.Delete();
            }
        }
        #endregion

        #region Move && Copy
        /// <summary>
        /// 将邮件转移到其他的文件夹
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void MoveMail(string entryID, string storeID)
        {
            // Asks for a target folder with the same picker arguments as CreateRdoMailInFolder but
            // no caption; when no folder comes back, nothing is moved.
            RDOFolder folder = _rdoSession.PickFolder(null,null,null,8,rdoItemType.olMailItem);
            if (folder == null)
            {
                return;
            }
            MoveMail(entryID, storeID, folder);
        }

        /// <summary>
        /// 将邮件转移到其他的文件夹
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void MoveMail(string entryID, string storeID,RDOFolder folder)
        {
            if (folder == null)
            {
                return;
            }
            // Neither a null folder nor a missing mail raises an error; both end the call without
            // moving anything.
            RDOMail rdoMail = ReadRdoMail(entryID, storeID);
            if (rdoMail == null)
            {
                return;
            }
            rdoMail.Move(folder);
        }

        /// <summary>
        /// 将邮件Copy到其他的文件夹
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void CopyMail(string entryID, string storeID)
        {
            // Same picker flow as MoveMail, but CopyTo keeps the original in its folder.
            RDOFolder folder = _rdoSession.PickFolder(null, null, null, 8, rdoItemType.olMailItem);
            if (folder == null)
            {
                return;
            }
            CopyMail(entryID, storeID, folder);
        }

        /// <summary>
        /// 将邮件Copy到其他的文件夹
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void CopyMail(string entryID, string storeID, RDOFolder folder)
        {
            if (folder == null)
            {
                return;
            }
            RDOMail rdoMail = ReadRdoMail(entryID, storeID);
            if (rdoMail == null)
            {
                return;
            }
            rdoMail.CopyTo(folder);
        }
        #endregion

        #region Bussiness of Outlook
        /// <summary>
        /// 设置Outlook邮件的未读状态
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void SetOutlookMailUnRead(string entryID, string storeID, bool value)
        {
            // UnRead is written only when it differs, so a mail already in the requested state is
            // not modified.
            Microsoft.Office.Interop.Outlook.MailItem mail = ReadOutlookMail(entryID, storeID);
            if (mail != null)
            {
                if (mail.UnRead != value)
                    mail.UnRead = value;
            }
        }

        /// <summary>
        /// 设置RDO邮件的未读状态
        /// </summary>
        /// <param name="entryID">邮件的唯一标识</param>
        /// <param name="storeID">邮件的存储ID</param>
        public void SetRdoMailUnRead(string entryID, string storeID, bool value)
        {
            // Same rule as SetOutlookMailUnRead, applied to the mail read through RDO.
            RDOMail mail = ReadRdoMail(entryID, storeID);
            if (mail != null)
            {
                if (mail.UnRead != value)
                    mail.UnRead = value;
            }
        }

        /// <summary>
        /// 群邮件
        /// </summary>
        /// <param name="emails"></param>
        public void SendOutlookMail(ParticipantEmailAddressCollection emails)
        {
            // Builds the To line by appending every non-empty address followed by ';', e.g. "a",
            // "", "b" gives "a;b;", and shows the new mail without sending it; a null collection
            // shows nothing.
            Microsoft.Office.Interop.Outlook.MailItem newMail = CreateMailItem();

            if (newMail != null && emails != null)
            {
                string toAddress = string.Empty;
                foreach (ParticipantEmailAddress email in emails)
                {
                    if (!string.IsNullOrEmpty(email.Address))
                    {
                        toAddress += email.Address + ";";
                    }
                }
                newMail.To = toAddress;
                newMail.Display(false);
            }
        }

        /// <summary>
        /// 单邮件
        /// </summary>
        /// <param name="emailAddress"></param>
        public void SendOutlookMail(string emailAddress)
        {
            // Puts emailAddress on the To line of a new mail and displays it without sending.
            Microsoft.Office.Interop.Outlook.MailItem newMail = CreateMailItem();
            
            if (newMail != null)
            {
                newMail.To = emailAddress;
                newMail.Display(false);
            }
        }

        public void SendOutlookMail(string subject, string htmlBody)
        {
            // Creates the mail directly through the application rather than CreateMailItem, fills
            // subject and HTML body, and displays it for editing.
            Microsoft.Office.Interop.Outlook.MailItem newMail = _outlookApplication.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;

            newMail.Subject = subject;
            newMail.HTMLBody = htmlBody;

            newMail.Display(false);
        }

        /// <summary>
        /// 获取当前选择的邮件
        /// </summary>
        /// <returns></returns>
        public object GetCurrentOutlookSelectItem()
        {
            // Returns the first item of the active explorer's selection, or null when there is no
            // explorer or the selection is empty; Outlook's Selection is 1-based, hence index 1.
            Microsoft.Office.Interop.Outlook.Explorer explorer = _outlookApplication.ActiveExplorer();
            if (explorer != null && explorer.Selection != null && explorer.Selection.Count > 0)
            {
                return explorer.Selection[1];
            }
            return null;
        }
        #endregion

        #region Stores and Folders

        /// <summary>
        /// All stores of the session: store name → store EntryID.
        /// </summary>
        public Dictionary<string, string> GetOutlookAllStore()
        {
            // Keys are store names, so when two stores share a name the later one's EntryID
            // replaces the earlier one's.
            Dictionary<string, string> stores = new Dictionary<string, string>();
            foreach (RDOStore store in _rdoSession.Stores)
            {
                stores[store.Name] = store.EntryID;
            }
            return stores;
        }

        /// <summary>
        /// The folders of a store to analyse: the mail folders under the store's root and their mail
        /// subfolders, leaving out Deleted Items, Junk, Conflicts, the failure and sync folders,
        /// managed, RSS and search folders.
        /// </summary>
        public List<RDOFolder> ReadFoldersOfStore(RDOStore store)
        {
            // EntryIDs of the excluded default folders are collected first; a default folder whose
            // lookup throws is simply not excluded.
            List<string> invalidEntryIDs = new List<string>();
            rdoDefaultFolders[] invalidFolders = { rdoDefaultFolders.olFolderDeletedItems, rdoDefaultFolders.olFolderJunk, rdoDefaultFolders.olFolderConflicts,
                rdoDefaultFolders.olFolderLocalFailures, rdoDefaultFolders.olFolderManagedEmail, rdoDefaultFolders.olFolderRssFeeds,
                rdoDefaultFolders.olFolderServerFailures, rdoDefaultFolders.olFolderSyncIssues, rdoDefaultFolders.olFolderOutlookSearch };
            foreach (rdoDefaultFolders invalidFolder in invalidFolders)
            {
                try
                {
                    invalidEntryIDs.Add(store.GetDefaultFolder(invalidFolder).EntryID);
                }
                catch { }
            }

            List<RDOFolder> folders = new List<RDOFolder>();
            // The walk starts below IPMRootFolder, so the root folder itself is never in the
            // result.
            readMailFolders(store.IPMRootFolder, invalidEntryIDs, folders);
            return folders;
        }

        private static void readMailFolders(RDOFolder parentFolder, List<string> invalidEntryIDs, List<RDOFolder> folders)
        {
            // Depth-first: each qualifying folder is added before its subfolders, so parents
            // precede their children. A folder that is excluded or whose default item type is not
            // mail is skipped with its whole subtree, e.g. mail folders under Deleted Items are
            // never reached.
            foreach (RDOFolder folder in parentFolder.Folders)
            {
                if (folder.DefaultItemType == Convert.ToInt32(rdoItemType.olMailItem) && !invalidEntryIDs.Contains(folder.EntryID))
                {
                    folders.Add(folder);
                    readMailFolders(folder, invalidEntryIDs, folders);
                }
            }
        }
        #endregion

        #region check

        /// <summary>
        /// Walks from the given folder up its Parent chain and returns true as soon as a folder's
        /// EntryID is among the values of ProjectUtils.OEDeletedFolders or OEJunkFolders; anything
        /// that is not an RDOFolder, and reaching a null Parent without a match, gives false.
        /// </summary>
        public static bool IsExistDeletedOrJunkFolders(object value)
        {
            if (value != null)
            {
                if (value is RDOFolder)
                {
                    RDOFolder folder = (RDOFolder)(value);
                    if (folder != null)
                    {
                        if (ProjectUtils.OEDeletedFolders.ContainsValue(folder.EntryID))
                        {
                            return true;
                        }
                        if (ProjectUtils.OEJunkFolders.ContainsValue(folder.EntryID))
                        {
                            return true;
                        }
                        if (folder.Parent != null)
                        {
                            return IsExistDeletedOrJunkFolders(folder.Parent);
                        }

                        if (ProjectUtils.OEDeletedFolders.ContainsValue(folder.EntryID))
                        {
                            return true;
                        }
                        if (ProjectUtils.OEJunkFolders.ContainsValue(folder.EntryID))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
