/*
 * Carries a string-to-string dictionary for grid events that act on several emails at once; the
 * delete and forward request arguments reuse it through this base constructor.
 */
using System;
using System.Collections.Generic;

namespace GarneVo.ControlsLib.GridControls
{
    public class AdvTreeGridEmailCollectionEventArgs : EventArgs
    {
        #region Properties

        private Dictionary<string, string> _currentDictionary;
        public Dictionary<string, string> CurrentDictionary
        {
            get { return _currentDictionary; }
            set { _currentDictionary = value; }
        }

        #endregion

        /// <summary>
        /// Stores the caller's dictionary reference as given, without copying or checking it, so
        /// null is kept as null.
        /// </summary>
        public AdvTreeGridEmailCollectionEventArgs(Dictionary<string, string> currentDictionary)
        {
            _currentDictionary = currentDictionary;
        }
    }
}
