/*
 * Holds output values as a plain container: each property reads and writes its own backing field
 * with no validation or copying, so every value stays null, zero or false until a caller sets it.
 */
using System.Collections.Generic;
using GarneVo.DataSource;

namespace GarneVo.ComLib
{
    public class SbmLibOutParaments
    {
        #region member variable
        private ParticipantCollection _participants;
        private Dictionary<string, string> _conversationAddressList;
        private ParticipantCollection _currentEmailParticipants;
        private AEMCollection _aems;
        private int _aemCount;
        private string _cemCount;
        private string _subject;
        private string _textBody;
        private string _htmlBody;
        private bool _isAllReaded;
        #endregion

        #region Property
        public ParticipantCollection Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        /// <summary>
        /// The setter keeps the caller's dictionary reference, so later changes made through either
        /// reference are seen by both.
        /// </summary>
        public Dictionary<string, string> ConversationAddressList
        {
            get { return _conversationAddressList; }
            set { _conversationAddressList = value; }
        }

        public ParticipantCollection CurrentEmailParticipants
        {
            get { return _currentEmailParticipants; }
            set { _currentEmailParticipants = value; }
        }

        public AEMCollection AEMs
        {
            get { return _aems; }
            set { _aems = value; }
        }

        /// <summary>
        /// AEMCount is stored separately and is not computed from AEMs, so the two can disagree
        /// unless the caller sets both.
        /// </summary>
        public int AEMCount
        {
            get { return _aemCount; }
            set { _aemCount = value; }
        }

        /// <summary>
        /// CEMCount is held as a string, so no numeric conversion or range check happens here.
        /// </summary>
        public string CEMCount
        {
            get { return _cemCount; }
            set { _cemCount = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string TextBody
        {
            get { return _textBody; }
            set { _textBody = value; }
        }

        public string HtmlBody
        {
            get { return _htmlBody; }
            set { _htmlBody = value; }
        }

        /// <summary>
        /// IsAllReaded is false on a new instance until assigned.
        /// </summary>
        public bool IsAllReaded
        {
            get { return _isAllReaded; }
            set { _isAllReaded = value; }
        }
        #endregion
    }
}
