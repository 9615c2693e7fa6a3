/*
 * Base event data naming one email by an entry ID and a store ID; the click, selection and reply
 * argument classes derive from it and pass both strings up.
 */
using System;

namespace GarneVo.ControlsLib.GridControls
{
    public class AdvTreeGridSingleEmailEventArgs : EventArgs
    {
        #region Properties

        private string _entryID;
        public string EntryID
        {
            get { return _entryID; }
            set { _entryID = value; }
        }

        private string _storeID;
        public string StoreID
        {
            get { return _storeID; }
            set { _storeID = value; }
        }

        #endregion

        /// <summary>
        /// Both values are stored unchecked, so either may be null or empty.
        /// </summary>
        public AdvTreeGridSingleEmailEventArgs(string entryID, string storeID)
        {
            _entryID = entryID;
            _storeID = storeID;
        }
    }
}
