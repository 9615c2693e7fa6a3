/*
 * Event data for deleting related emails, taking the dictionary of emails from the collection base
 * and adding a prompt flag and a first tree node.
 */
using System.Collections.Generic;
using DevComponents.AdvTree;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestDelRelatedEmailEventArgs : AdvTreeGridEmailCollectionEventArgs
    {
        #region Properties

        /// <summary>
        /// False by default; the constructor sets neither this flag nor FirstNode.
        /// </summary>
        private bool _isPrompt;
        public bool IsPrompt
        {
            get { return _isPrompt; }
            set { _isPrompt = value; }
        }

        private Node _firstNode;
        public Node FirstNode
        {
            get { return _firstNode; }
            set { _firstNode = value; }
        }

        #endregion

        public RequestDelRelatedEmailEventArgs(Dictionary<string, string> currentDictionary)
            : base(currentDictionary)
        {
        }
    }
}
