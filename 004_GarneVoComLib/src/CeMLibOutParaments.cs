/*
 * Carries a set of results between callers: participant collections, a string-keyed address
 * dictionary, an AEM collection with its count, a CEM count, a subject, text and HTML bodies, and
 * a read flag. Every property just reads or writes its backing field with no checks, so any value,
 * including null, is stored as given.
 */
using GarneVo.DataSource;
using System.Collections.Generic;

namespace GarneVo.ComLib
{
    public class CeMLibOutParaments
    {
        private ParticipantCollection _participants;
        public ParticipantCollection Participants
        {
            get { return _participants; }
            set { _participants = value; }
        }

        /// <summary>
        /// Stays null until assigned; nothing here creates an empty dictionary.
        /// </summary>
        private Dictionary<string, string> _conversationAddressList;
        public Dictionary<string, string> ConversationAddressList
        {
            get { return _conversationAddressList; }
            set { _conversationAddressList = value; }
        }

        /// <summary>
        /// Kept apart from Participants, with no link or sync between the two collections.
        /// </summary>
        private ParticipantCollection _currentEmailParticipants;
        public ParticipantCollection CurrentEmailParticipants
        {
            get { return _currentEmailParticipants; }
            set { _currentEmailParticipants = value; }
        }
        private AEMCollection _aems;
        public AEMCollection AEMs
        {
            get { return _aems; }
            set { _aems = value; }
        }

        /// <summary>
        /// Set independently of AEMs, so it can differ from how many items that collection holds.
        /// </summary>
        private int _aemCount;
        public int AEMCount
        {
            get { return _aemCount; }
            set { _aemCount = value; }
        }

        /// <summary>
        /// Held as a string, not a number, and never parsed here.
        /// </summary>
        private string _cemCount;

        public string CEMCount
        {
            get { return _cemCount; }
            set { _cemCount = value; }
        }

        private string _subject;
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        private string _textBody;

        public string TextBody
        {
            get { return _textBody; }
            set { _textBody = value; }
        }

        private string _htmlBody;

        public string HtmlBody
        {
            get { return _htmlBody; }
            set { _htmlBody = value; }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _isAllReaded;

        public bool IsAllReaded
        {
            get { return _isAllReaded; }
            set { _isAllReaded = value; }
        }
    }
}
