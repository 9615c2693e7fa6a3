///日期：2011/5/8 11:28:10
///文件名：Conversation.cs
///描述：会话结构体 

using System;
using System.Collections.Generic;

namespace GarneVo.DataSource
{
    /// <summary>
    /// Holds one mail conversation: its subject, type, content, the mails in it, participants,
    /// attachments, embedded images and timeline mails. Most members are plain get/set pairs over a
    /// backing field with no checks, so a collection stays null until a caller assigns it. Only
    /// Attachments and EmbedImages compute their value from RelatedEmails.
    /// </summary>
    public class Conversation : ICloneable
    {
        private string _conversationSubject;
        /// <summary>
        ///会话主题
        /// </summary>
        public string ConversationSubject
        {
            get { return _conversationSubject; }
            set { _conversationSubject = value; }
        }

        private string _conversationID;
        /// <summary>
        /// 会话标识
        /// </summary>
        public string ConversationID
        {
            get { return _conversationID; }
            set { _conversationID = value; }
        }

        private bool _isAnalyzed;
        /// <summary>
        /// 会话是否已经被分析
        /// </summary>
        public bool IsAnalyzed
        {
            get { return _isAnalyzed; }
            set { _isAnalyzed = value; }
        }

        /// <summary>
        /// A plain int with no range check; it starts at 0 for a new instance and keeps whatever
        /// the caller stores.
        /// </summary>
        private int _conversationTypeValue;
        /// <summary>
        /// 自定义邮件拥有的邮件分析模式ModelID
        /// </summary>
        public int ConversationTypeValue
        {
            get { return _conversationTypeValue; }
            set { _conversationTypeValue = value; }
        }

        /// <summary>
        /// 会话分析时的类型值
        /// <para>0 NormalEmail</para>
        /// <para>1 LargeConversation</para>
        /// <para>2 MediumConversation</para>
        /// <para>3 SmallConversation</para>
        /// <para>4 CustomConversation</para>
        /// </summary>
        public enum ConversationTypes
        {
            /// <summary>
            /// 普通邮件
            /// </summary>
            NormalEmail = 0,
            /// <summary>
            /// 邮件等于数目10以上
            /// </summary>
            LargeConversation = 1,
            /// <summary>
            /// 邮件等于数目10及以下
            /// </summary>
            MediumConversation = 2,
            /// <summary>
            /// 邮件等于数目3及以下
            /// </summary>
            SmallConversation = 3,
            /// <summary>
            /// 用户定义的某种类型邮件
            /// </summary>
            CustomConversation = 4,
            // 009's names: L/M/S/U by size, N/COMMON a single mail; the message manager's thread names.
            L = LargeConversation, M = MediumConversation, S = SmallConversation, U = CustomConversation,
            /// <summary>
            /// N, COMMON and SingleConversation all have the value 0, the same as NormalEmail, so
            /// comparing against any of them gives the same result. A switch may use only one name
            /// per value, and ToString on 0 may return any of these names.
            /// </summary>
            N = NormalEmail, COMMON = NormalEmail,
            /// <summary>
            /// Each thread name equals one size value: LongThread is 1, MediumThread 2 and
            /// ShortThread 3. Only the number is stored, so a property set to LongThread reads back
            /// as LargeConversation.
            /// </summary>
            LongThread = LargeConversation, MediumThread = MediumConversation, ShortThread = SmallConversation,
            CustomThread = CustomConversation, SingleConversation = NormalEmail
        }

        /// <summary>
        /// Defaults to NormalEmail (0) for a new Conversation until a caller sets it.
        /// </summary>
        private ConversationTypes _conversationType;
        /// <summary>
        /// 会话分析时的类型值
        /// </summary>
        public ConversationTypes ConversationType
        {
            get { return _conversationType; }
            set { _conversationType = value; }
        }

        private string _conversationTextContent;
        /// <summary>
        /// 会话内容
        /// </summary>
        public string ConversationTextContent
        {
            get { return _conversationTextContent; }
            set { _conversationTextContent = value; }
        }

        private string _conversationHtmlContent;
        /// <summary>
        /// 会话Html格式的内容
        /// </summary>
        public string ConversationHtmlContent
        {
            get { return _conversationHtmlContent; }
            set { _conversationHtmlContent = value; }
        }

        private string _conversationHtmlFilePath;
        /// <summary>
        /// 会话Html文件全路径
        /// </summary>
        public string ConversationHtmlFilePath
        {
            get { return _conversationHtmlFilePath; }
            set { _conversationHtmlFilePath = value; }
        }
       /// <summary>
        /// 邮件的内容类型
        /// <para>原件</para>
        /// <para>回复</para>
        /// <para>转发</para>
        /// </summary>
        public enum ConversationContentTypes
        {

            /// <summary>
            /// 原件邮件
            /// </summary>
            Originality = 0,
            /// <summary>
            /// 回复邮件
            /// </summary>
            Reply = 1,
            /// <summary>
            /// 转发邮件
            /// </summary>
            Foward = 2,
            // 009's names.
            N = Originality, E = Reply, F = Foward,
            /// <summary>
            /// All, Replied and Forwarded are further names for 0, 1 and 2. Because All equals
            /// Originality, a stored All cannot be told apart from an original mail.
            /// </summary>
            All = Originality, Replied = Reply, Forwarded = Foward
        }

        private bool _isNeedReply;
        /// <summary>
        /// 是否需要回复
        /// </summary>
        public bool IsNeedReply
        {
            get { return _isNeedReply; }
            set { _isNeedReply = value; }
        }

        /// <summary>
        /// Defaults to Originality (0) for a new instance.
        /// </summary>
        private ConversationContentTypes _conversationContentType;
        /// <summary>
        /// 邮件的内容类型
        /// </summary>
        public ConversationContentTypes ConversationContentType
        {
            get { return _conversationContentType; }
            set { _conversationContentType = value; }
        }


        private RelatedEmail _needQuickReplyRelatedEmail;
        /// <summary>
        /// 需要快捷回复的邮件
        /// </summary>
        public RelatedEmail NeedQuickReplyRelatedEmail
        {
            get { return _needQuickReplyRelatedEmail; }
            set { _needQuickReplyRelatedEmail = value; }
        }
        




        private RelatedEmail _activitesRelatedEmail;
        /// <summary>
        /// 会话栏的主邮件
        /// </summary>
        public RelatedEmail ActivitesRelatedEmail
        {
            get { return _activitesRelatedEmail; }
            set { _activitesRelatedEmail = value; }
        }


        private ParticipantCollection _activitesParticipants;
        /// <summary>
        /// 该会话 参与人 列表
        /// </summary>
        public ParticipantCollection ActivitesParticipants
        {
            get { return _activitesParticipants; }
            set { _activitesParticipants = value; }
        }

        private RelatedEmail _activitesReplyRelatedEmail;
        /// <summary>
        /// 用于动态生成会话的回复邮件
        /// </summary>
        public RelatedEmail ActivitesReplyRelatedEmail
        {
            get { return _activitesReplyRelatedEmail; }
            set { _activitesReplyRelatedEmail = value; }
        }
        
        private RelatedEmailCollection _relatedEmails;
        /// <summary>
        /// 当前邮件会话的所有邮件
        /// </summary>
        public RelatedEmailCollection RelatedEmails
        {
            get { return _relatedEmails; }
            set { _relatedEmails = value; }
        }

        #region 区别是否是非原件邮件
        /// <summary>
        /// Filled by the caller; nothing here derives it from RelatedEmails, so the two lists are
        /// kept in step only by whoever sets them.
        /// </summary>
        private RelatedEmailCollection _replyRelatedEmails;
        /// <summary>
        /// 当前邮件会话的非原件邮件
        /// </summary>
        public RelatedEmailCollection ReplyRelatedEmails
        {
            get { return _replyRelatedEmails; }
            set { _replyRelatedEmails = value; }
        }
        #endregion

        private ParticipantCollection _participants;
        /// <summary>
        /// 该会话邮件的参加人
        /// </summary>
        public ParticipantCollection Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        private AttachmentCollection _attachments;
        /// <summary>
        /// 该会话的附件
        /// </summary>
        public AttachmentCollection Attachments
        {
            get
            {
                // With no RelatedEmails the getter returns null, even when a collection was
                // assigned through the setter.
                if (_relatedEmails == null)
                {
                    return null;
                }
                // The list is rebuilt on every read, replacing any assigned or earlier-built
                // value. Edits made to a returned collection are therefore lost at the next read,
                // and each read walks every attachment of every mail.
                _attachments = new AttachmentCollection();
                foreach (RelatedEmail analyzedEmail in _relatedEmails)
                {
                    if (analyzedEmail.Attachments != null)
                    {
                        foreach (Attachment attachment in analyzedEmail.Attachments)
                        {
                            // An attachment already gathered from an earlier mail is skipped, so
                            // one attached to several mails appears once, in first-seen order.
                            // What counts as the same attachment is decided by the attachment's
                            // own equality.
                            if (_attachments.Contains(attachment))
                            {
                                continue;
                            }
                            _attachments.Add(attachment);
                        }
                    }
                }
                return _attachments;
            }
            set { _attachments = value; }
        }

        private EmbedlmageCollection _embedImages;
        /// <summary>
        /// 该会话邮件包含图片列表
        /// </summary>
        public EmbedlmageCollection EmbedImages
        {
            get {
                // Unlike Attachments, the image list is built only on a read while the field is
                // null, and is then cached. Later changes to RelatedEmails are not seen until null
                // is assigned through the setter.
                if (_embedImages == null)
                {
                    // When RelatedEmails is null the cached result is an empty collection, so this
                    // getter never returns null.
                    _embedImages = new EmbedlmageCollection();
                    if (_relatedEmails != null)
                    {
                        foreach (RelatedEmail analyzedEmail in _relatedEmails)
                        {
                            if (analyzedEmail.EmbedImages == null)
                            {
                                continue;
                            }
                            foreach (EmbedImage image in analyzedEmail.EmbedImages)
                            {
                                // Duplicates are dropped before AddSample, so an image embedded in
                                // several mails of the conversation is listed once.
                                if (_embedImages.Contains(image))
                                {
                                    continue;
                                }
                                _embedImages.AddSample(image);
                            }
                        }
                    }
                } return _embedImages;
            }
            set { _embedImages = value; }
        }

        private bool _hasMoreAEM;
        /// <summary>
        /// 是否有更多的时间轴邮件
        /// </summary>
        public bool HasMoreAEM
        {
            get { return _hasMoreAEM; }
            set { _hasMoreAEM = value; }
        }

        /// <summary>
        /// Stored as given; it is not computed from AEMs, so callers keep it in step with
        /// HasMoreAEM and the collection.
        /// </summary>
        private int _aemCount;
        /// <summary>
        /// 时间轴邮件的数目
        /// </summary>
        public int AEMCount
        {
            get { return _aemCount; }
            set { _aemCount = value; }
        }




        /// <summary>
        /// 会话邮件的时间排序方式
        /// <para>ASC 由早到晚</para>
        /// <para>DESC 由晚到早</para>
        /// </summary>
        public enum AEMSortWay
        {
            /// <summary>
            /// 由早到晚
            /// </summary>
            ASC = 0,
            /// <summary>
            /// 由晚到早
            /// </summary>
            DESC = 1,
            // 004's name: the engine's index 0 first, which is the newest.
            BreathFirst = DESC,
            // 009's names: newest first is DESC.
            NewestFirst = DESC, ByDESC = DESC, latestLast = ASC, ByASC = ASC
        }

        /// <summary>
        /// Defaults to ASC (0), earliest first, for a new instance.
        /// </summary>
        private AEMSortWay _aemSortType; 
        /// <summary>
        /// 会话邮件的排序方式
        /// </summary>
        public AEMSortWay AemSortType
        {
            get { return _aemSortType; }
            set { _aemSortType = value; }
        }

        private AEMCollection _AEMs;
        /// <summary>
        /// 会话栏之间的邮件集合
        /// </summary>
        public AEMCollection AEMs
        {
            get { return _AEMs; }
            set { _AEMs = value; }
        }


        private Dictionary<string, string> _participantAddressList;
        /// <summary>
        /// 会话参与人的地址和名称的字典列表。 
        /// <para>{key = 参与人地址, value = 参与人名称}</para>
        /// </summary>
        public Dictionary<string, string> ParticipantAddressList
        {
            get { return _participantAddressList; }
            set { _participantAddressList = value; }
        }

        /// <summary>
        /// Values and strings are copied directly, and the three single RelatedEmail members are
        /// assigned as they are, not cloned. Each non-null collection goes through its own Clone,
        /// so the copy gets new collection objects; how deep each copy goes depends on those Clone
        /// methods.
        /// </summary>
        public object Clone()
        {
            Conversation conversation = new Conversation();

            conversation.IsAnalyzed = this.IsAnalyzed;
            conversation.ConversationID = this.ConversationID;
            conversation.ConversationSubject = this.ConversationSubject;
            conversation.ConversationType = this.ConversationType;
            conversation.ConversationTypeValue = this.ConversationTypeValue;
            conversation.ConversationTextContent = this.ConversationTextContent;
            conversation.ConversationHtmlContent = this.ConversationHtmlContent;
            conversation.ConversationHtmlFilePath = this.ConversationHtmlFilePath;
            conversation.IsNeedReply = this.IsNeedReply;
            conversation.NeedQuickReplyRelatedEmail = this.NeedQuickReplyRelatedEmail;
            conversation.ActivitesRelatedEmail = this.ActivitesRelatedEmail;
            conversation.ActivitesReplyRelatedEmail = this.ActivitesReplyRelatedEmail;
            conversation.ConversationContentType = this.ConversationContentType;
            
            // Null collections are skipped, which leaves the copy's field null, as in a new
            // instance.
            if (this.ActivitesParticipants != null)
            {
                conversation.ActivitesParticipants = (ParticipantCollection)this.ActivitesParticipants.Clone();
            }
            if (this.RelatedEmails != null)
            {
                conversation.RelatedEmails = (RelatedEmailCollection)this.RelatedEmails.Clone();
            }
            if (this.ReplyRelatedEmails != null)
            {
                conversation.ReplyRelatedEmails = (RelatedEmailCollection)this.ReplyRelatedEmails.Clone();
            }
            if (this.Participants != null)
            {
                conversation.Participants = (ParticipantCollection)this.Participants.Clone();
            }
            // Reading Attachments here rebuilds the list from RelatedEmails, so the copy gets the
            // derived list rather than an assigned one. In the copy, the next read of Attachments
            // rebuilds it again from the copy's own RelatedEmails.
            if (this.Attachments != null)
            {
                conversation.Attachments = (AttachmentCollection)this.Attachments.Clone();
            }
            // Reading EmbedImages builds and caches the source's image list if it was not built
            // yet. Since that getter never yields null, this branch always runs.
            if (this.EmbedImages != null)
            {
                conversation.EmbedImages = (EmbedlmageCollection)this.EmbedImages.Clone();
            }
            conversation.HasMoreAEM = this.HasMoreAEM;
            conversation.AEMCount = this.AEMCount;
            conversation.AemSortType = this.AemSortType;
            if (this.AEMs != null)
            {
                conversation.AEMs = (AEMCollection)this.AEMs.Clone();
            }
            if (this.ParticipantAddressList != null)
            {
                // The new dictionary gets the same key/value pairs but uses the default string
                // comparer, not the source's. Because the strings are shared and immutable, adding
                // or removing entries on either side leaves the other unchanged.
                conversation.ParticipantAddressList = new Dictionary<string, string>();
                foreach (string key in this.ParticipantAddressList.Keys)
                {
                    conversation.ParticipantAddressList.Add(key, this.ParticipantAddressList[key]);
                }
            }
            return conversation;
        }
    }
}
