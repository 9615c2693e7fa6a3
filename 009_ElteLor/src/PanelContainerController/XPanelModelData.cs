/*
 * Holds the state for one email as a plain data object: analysis and reply flags, subject, related
 * emails, attachments, participants, embedded images, and the body in text, HTML and HTML-file
 * form, each exposed through a get/set property over its own field.
 */
using GarneVo.DataSource;

namespace ElteLor.PanelContainerController
{
    /// <summary>
    /// XPanelModelData
    /// </summary>
    public class XPanelModelData
    {
        /// <summary>
        /// With no constructor, each field starts at its language default, false for flags and null
        /// for everything else.
        /// </summary>
        private bool _isAnalyzed;
        private string _subject;
        private bool _isNeedReply;
        private RelatedEmail _activitesRelatedEmail;
        /// <summary>
        /// The collections stay null until assigned, since nothing here creates empty ones, so
        /// readers must check for null.
        /// </summary>
        private RelatedEmailCollection _relatedEmails;
        private AttachmentCollection _attachments;
        private ParticipantCollection _participants;

        private EmbedlmageCollection _embedImages;

        /// <summary>
        /// The text, HTML and file-path forms of the content are set independently, and nothing
        /// keeps them in step.
        /// </summary>
        private string _EmailTextContent;
        private string _EmailHtmlContent;
        private string _EmailHtmlFilePath;

        public bool IsAnalyzed
        {
            get { return _isAnalyzed; }
            set { _isAnalyzed = value; }
        }
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        public bool IsNeedReply
        {
            get { return _isNeedReply; }
            set { _isNeedReply = value; }
        }

        /// <summary>
        /// Holds a single RelatedEmail kept apart from RelatedEmails; this class does not link the
        /// two.
        /// </summary>
        public RelatedEmail ActivitesRelatedEmail1
        {
            get { return _activitesRelatedEmail; }
            set { _activitesRelatedEmail = value; }
        }
        public RelatedEmailCollection RelatedEmails
        {
            get { return _relatedEmails; }
            set { _relatedEmails = value; }
        }
        public AttachmentCollection Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }
        public ParticipantCollection Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        public EmbedlmageCollection EmbedImages
        {
            get { return _embedImages; }
            set { _embedImages = value; }
        }

        public string EmailTextContent
        {
            get { return _EmailTextContent; }
            set { _EmailTextContent = value; }
        }

        public string EmailHtmlContent
        {
            get { return _EmailHtmlContent; }
            set { _EmailHtmlContent = value; }
        }

        public string EmailHtmlFilePath
        {
            get { return _EmailHtmlFilePath; }
            set { _EmailHtmlFilePath = value; }
        }
    }
}
