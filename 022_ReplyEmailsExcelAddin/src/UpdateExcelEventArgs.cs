/*
 * Immutable event data that pairs an XML participant element with a new address, a new alias and a
 * success flag. All four are fixed in the constructor and exposed only through getters.
 */
using System;
using System.Xml;

namespace ReplyEmailsExcelAddin
{
    public class UpdateExcelEventArgs : EventArgs
    {
        private readonly XmlElement mParticipant;
        private readonly string mNewAddress;
        private readonly string mNewAlias;
        private readonly bool mSuccessful;

        #region Constructors
        /// <summary>
        /// Values are stored as given without checks, so a null participant or address reaches the
        /// event handlers unchanged.
        /// </summary>
        public UpdateExcelEventArgs(XmlElement participant, string newAddress, string newAlias, bool successful)
        {
            mParticipant = participant;
            mNewAddress = newAddress;
            mNewAlias = newAlias;
            mSuccessful = successful;
        }
        #endregion

        #region Class Properties
        public XmlElement Participant
        {
            get { return mParticipant; }
        }
        public string NewAddress
        {
            get { return mNewAddress; }
        }
        public string NewAlias
        {
            get { return mNewAlias; }
        }
        public bool Successful
        {
            get { return mSuccessful; }
        }
        #endregion
    }
}
