/*
 * Event data raised while a single related email is loading, pairing the RelatedEmail with its
 * tree node in the same shape as the insert arguments, with both properties writable by handlers.
 */
using System;
using DevComponents.AdvTree;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    public class LoadingRelatedEmailEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Null until assigned after construction, as the constructor sets only the email.
        /// </summary>
        private DevComponents.AdvTree.Node _currentNode;
        public DevComponents.AdvTree.Node CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }

        private RelatedEmail _currentRelatedEmail;
        public RelatedEmail CurrentRelatedEmail
        {
            get { return _currentRelatedEmail; }
            set { _currentRelatedEmail = value; }
        }

        #endregion
        
        public LoadingRelatedEmailEventArgs(RelatedEmail relatedEmail)
        {
            _currentRelatedEmail = relatedEmail;
        }
    }
}
