/*
 * Holds one email conversation for display and analysis: its id, subject, type, text and HTML
 * content, related emails, participants and AEM list with paging and sort settings. Most
 * properties simply wrap a field. Attachments and EmbedImages are instead derived from
 * RelatedEmails when read. Clone copies the scalar values, clones each non-null collection, copies
 * the participant address dictionary entry by entry and keeps shared references to the two single
 * RelatedEmail objects.
 */
using System;
using System.Collections.Generic;
namespace GarneVo.Business.ELMDataSource
{
    public class Conversation : ICloneable
    {


        #region 成员变量


        private String _conversationSubject;

        private string _conversationID;


        private bool _isAnalyzed;


        /// <summary>
        /// Kept separately from _conversationType; neither property's setter updates the other.
        /// </summary>
        private int _conversationTypeValue;
        private ConversationTypes _conversationType;
        private bool _isNeedReply;
        private RelatedEmail _needQuickReplyRelatedEmail;
        private RelatedEmailCollection _relatedEmails;
        private ParticipantCollection _participants;
        /// <summary>
        /// Used only as a scratch buffer: the Attachments getter replaces it on every read while
        /// RelatedEmails is set.
        /// </summary>
        private AttachmentCollection _attachments;
        /// <summary>
        /// Filled lazily once by the EmbedImages getter and reused on later reads.
        /// </summary>
        private EmbedlmageCollection _embedImages;
        private RelatedEmail _activitesRelatedEmail;
        private ParticipantCollection _activitesParticipants;
        private bool _hasMoreAEM;
        private AEMSortWay _aemSortType;
        private AEMCollection _AEMs;

        /// <summary>
        /// Independent of _AEMs; nothing in this class keeps this number equal to the collection's
        /// size.
        /// </summary>
        private int _aemCount;




        /// <summary>
        /// 会话的纯文本内容
        /// </summary>
        private string _conversationTextContent;
        /// <summary>
        /// 会话的网页内容
        /// </summary>
        private string _conversationHtmlContent;
        /// <summary>
        /// 保存会话的网页信息到文件夹中
        /// </summary>
        private string _conversationHtmlFilePath;

        /// <summary>
        /// 参与者地址列表
        /// </summary>
        private Dictionary<string,string> _participantAddressList;

        /// <summary>
        /// 文章是否已经分析过
        /// </summary>
        public bool IsAnalyzed
        {
            get { return _isAnalyzed; }
            set { _isAnalyzed = value; }
        }


        /// <summary>
        /// 会话的ID
        /// </summary>
        public String ConversationID
        {
            get { return _conversationID; }
            set { _conversationID = value; }
        }
        /// <summary>
        /// 会话的标题
        /// </summary>
        public String ConversationSubject
        {
            get { return _conversationSubject; }
            set { _conversationSubject = value; }
        }


        /// <summary>
        /// 会话类型
        /// </summary>
        public ConversationTypes ConversationType
        {
            get { return _conversationType; }
            set { _conversationType = value; }
        }


        public int ConversationTypeValue
        {
            get
            {
                return _conversationTypeValue;

            }
            set
            {
                _conversationTypeValue = value;
            }
        }
        /// <summary>
        /// 会话的纯文本邮件
        /// </summary>
        public String ConversationTextContent
        {
            get { return _conversationTextContent; }
            set { _conversationTextContent = value; }
        }

        /// <summary>
        /// 会话的网页邮件
        /// </summary>
        public String ConversationHtmlContent
        {
            get { return _conversationHtmlContent; }
            set { _conversationHtmlContent = value; }
        }

        /// <summary>
        /// 获取或设置Html内容文件的路径
        /// </summary>
        public String ConversationHtmlFilePath
        {
            get { return _conversationHtmlFilePath; }
            set { _conversationHtmlFilePath = value; }
        }

        /// <summary>
        /// 是否需要回复
        /// </summary>
        public bool IsNeedReply
        {
            get { return _isNeedReply; }
            set { _isNeedReply = value; }
        }

        /// <summary>
        /// 是否需要回复的RelatedEmail
        /// </summary>
        public RelatedEmail NeedQuickReplyRelatedEmail
        {
            get { return _needQuickReplyRelatedEmail; }
            set { _needQuickReplyRelatedEmail = value; }
        }

        /// <summary>
        /// ActivitesRelatedEmail用于文章预览时的相应Header
        /// </summary>
        public RelatedEmail ActivitesRelatedEmail
        {
            get { return _activitesRelatedEmail; }
            set { _activitesRelatedEmail = value; }
        }

        /// <summary>
        /// ActivitesParticipants
        /// </summary>
        public ParticipantCollection ActivitesParticipants
        {
            get { return _activitesParticipants; }
            set { _activitesParticipants = value; }
        }

        /// <summary>
        /// 会话的相关邮件
        /// </summary>
        public RelatedEmailCollection RelatedEmails
        {
            get { return _relatedEmails; }
            set { _relatedEmails = value; }
        }

        /// <summary>
        /// 会话参与者集合
        /// </summary>
        public ParticipantCollection Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        /// <summary>
        /// The getter recomputes the list on each read. It returns null when there are no related
        /// emails, and otherwise a new collection with every related email's attachments in email
        /// order. In both cases a value assigned through the setter is not what comes back.
        /// </summary>
        public AttachmentCollection Attachments
        {
            get
            {
                if (_relatedEmails == null)
                {
                    return null;
                }
                this._attachments = new AttachmentCollection();
                foreach (RelatedEmail email in _relatedEmails)
                {
                    if (email.Attachments != null)
                    {
                        foreach (Attachment attachment in email.Attachments)
                        {
                            // Duplicates are dropped by Contains, so an attachment that the
                            // collection treats as equal and that appears on two replies is listed
                            // once.
                            if (!this._attachments.Contains(attachment))
                            {
                                this._attachments.Add(attachment);
                            }
                        }
                    }
                }
                return _attachments;
            }
            set
            {
                _attachments = value;
            }
        }



        /// <summary>
        /// Built from RelatedEmails on first read and then cached, so emails added later are not
        /// reflected until the setter assigns null. With no related emails the result is an empty
        /// collection, not null.
        /// </summary>
        public EmbedlmageCollection EmbedImages
        {
            get
            {
                // Assigning null through the setter clears the cache, and the next read rebuilds
                // it.
                if (this._embedImages == null)
                {
                    this._embedImages = new EmbedlmageCollection();
                    if (this._relatedEmails != null)
                    {
                        foreach (RelatedEmail email in this._relatedEmails)
                        {
                            if (email.EmbedImages != null)
                            {
                                foreach (EmbedImage embedImage in email.EmbedImages)
                                {
                                    if (!this._embedImages.Contains(embedImage))
                                    {
                                        this._embedImages.AddSample(embedImage);
                                    }
                                }
                            }
                        }
                    }
                }
                return _embedImages;
            }
            set
            {
                _embedImages = value;
            }
        }


        /// <summary>
        /// 获取或设置该会话是否还有更多的AEM
        /// </summary>
        public bool HasMoreAEM
        {
            get { return _hasMoreAEM; }
            set { _hasMoreAEM = value; }
        }


        public int AEMCount
        {
            get { return _aemCount; }
            set { _aemCount = value; }
        }

        public AEMSortWay AemSortType
        {
            get
            {
                return _aemSortType;
            }
            set
            {
                _aemSortType = value;
            }
        }

        public AEMCollection AEMs
        {
            get
            {
                return _AEMs;
            }
            set
            {
                this._AEMs = value;
            }

        }
        /// <summary>
        /// 参与者地址，一共的参与者。
        /// </summary>
        public Dictionary<string, string> ParticipantAddressList
        {
            get
            {
                return _participantAddressList;
            }
            set
            {
                _participantAddressList = value;
            }
        }

        #endregion




        #region ICloneable 成员

        /// <summary>
        /// Reading Attachments and EmbedImages here runs their getters on the source, so cloning
        /// rebuilds its attachment list and may fill its embedded image cache.
        /// NeedQuickReplyRelatedEmail and ActivitesRelatedEmail end up as the same objects in both
        /// conversations.
        /// </summary>
        public object Clone()
        {
            Conversation newConversation = new Conversation();
            newConversation.IsAnalyzed = this.IsAnalyzed;
            newConversation.ConversationID = this.ConversationID;
            newConversation.ConversationSubject = this.ConversationSubject;
            newConversation.ConversationType = this.ConversationType;
            newConversation.ConversationTextContent = this.ConversationTextContent;
            newConversation.ConversationHtmlContent = this.ConversationHtmlContent;
            newConversation.ConversationHtmlFilePath = this.ConversationHtmlFilePath;
            newConversation.IsNeedReply = this.IsNeedReply;
            newConversation.NeedQuickReplyRelatedEmail = this.NeedQuickReplyRelatedEmail;
            newConversation.ActivitesRelatedEmail = this.ActivitesRelatedEmail;
            // A null collection on the source stays null on the copy, because the copy's fields
            // start out null.
            if (this.ActivitesParticipants != null)
            {
                newConversation.ActivitesParticipants = (ParticipantCollection)this.ActivitesParticipants.Clone();
            }
            if (this.RelatedEmails != null)
            {
                newConversation.RelatedEmails = (RelatedEmailCollection)this.RelatedEmails.Clone();
            }
            if (this.Participants != null)
            {
                newConversation.Participants = (ParticipantCollection)this.Participants.Clone();
            }
            // The clone stores this copy, but its own Attachments getter will rebuild the list
            // from its cloned RelatedEmails on the next read.
            if (this.Attachments != null)
            {
                newConversation.Attachments = (AttachmentCollection)this.Attachments.Clone();
            }
            if (this.EmbedImages != null)
            {
                newConversation.EmbedImages = (EmbedlmageCollection)this.EmbedImages.Clone();
            }
            newConversation.HasMoreAEM = this.HasMoreAEM;
            newConversation.AEMCount = this.AEMCount;
            newConversation.AemSortType = this.AemSortType;
            if (this.AEMs != null)
            {
                newConversation.AEMs = (AEMCollection)this.AEMs.Clone();
            }
            // The new dictionary uses the default string comparer, so keys compare with
            // case-sensitive ordinal equality in the copy.
            if (this._participantAddressList != null)
            {
                newConversation._participantAddressList = new Dictionary<string, string>();
                foreach (string entryID in this._participantAddressList.Keys)
                {
                    newConversation._participantAddressList.Add(entryID, this._participantAddressList[entryID]);
                }
            }


            return newConversation;
        }

        #endregion




        #region Conversation内部定义的枚举常量

        /// <summary>
        /// Values are numbered explicitly from 0 to 4. Nothing in this class picks a type from the
        /// number of emails.
        /// </summary>
        public enum ConversationTypes
        {
            /// <summary>
            /// 表示一封普通的邮件，即不是一个会话。
            /// </summary>
            NormalEmail = 0,
            /// <summary>
            /// 大型会话（邮件数大于7封）
            /// </summary>
            LargeConversation = 1,
            /// <summary>
            /// 中型会话（邮件数大于3封小于或等于7封）
            /// </summary>
            MediumConversation = 2,
            /// <summary>
            /// 小型会话（邮件数小于或者等于3封）
            /// </summary>
            SmallConversation = 3,
            /// <summary>
            /// 自定义会话
            /// </summary>
            CustomConversation = 4
        }

        /// <summary>
        /// ASC is 0, the enum default, so a new Conversation sorts ascending until AemSortType is
        /// set.
        /// </summary>
        public enum AEMSortWay
        {
            /// <summary>
            /// 默认情况下使用升序排列，即旧邮件在前，新邮件在后，如邮件1，邮件2，邮件3。
            /// </summary>
            ASC = 0,

            /// <summary>
            /// Reverse of ASC: newest email first.
            /// </summary>
            DESC = 1
        }

        #endregion
    }
}
