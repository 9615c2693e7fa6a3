/*
 * Event data carrying an item's string ID, set when constructed and read-only afterwards.
 */
using System;

namespace EasyMailTrimmerOLAddin
{
    class CloseInspectorEventArg : EventArgs
    {
        private readonly string id;

        public CloseInspectorEventArg(string itemID)
        {
            id = itemID;
        }

        public string ID
        {
            get { return id; }
        }
    }
}
