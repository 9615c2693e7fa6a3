/*
 * Event data carrying a whole RelatedEmailCollection for loading the grid; the constructor keeps
 * the reference it is given, and the setter lets a handler swap in another collection.
 */
using System;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    public class LoadRelatedEmailsEventArgs : EventArgs
    {
        #region Properties

        private RelatedEmailCollection _currentRelatedEmails;
        public RelatedEmailCollection CurrentRelatedEmails
        {
            get { return _currentRelatedEmails; }
            set { _currentRelatedEmails = value; }
        }

        #endregion

        public LoadRelatedEmailsEventArgs(RelatedEmailCollection relatedEmails)
        {
            _currentRelatedEmails = relatedEmails;
        }
    }
}
