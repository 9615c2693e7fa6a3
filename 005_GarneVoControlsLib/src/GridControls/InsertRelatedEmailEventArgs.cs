/*
 * Event data for inserting one related email into the tree; the constructor takes the
 * RelatedEmail, and the matching node is attached afterwards through CurrentNode.
 */
using System;
using DevComponents.AdvTree;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    public class InsertRelatedEmailEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Null until assigned, since the constructor fills only the email.
        /// </summary>
        private Node _currentNode;
        public Node CurrentNode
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

        public InsertRelatedEmailEventArgs(RelatedEmail relatedEmail)
        {
            _currentRelatedEmail = relatedEmail;
        }
    }
}
