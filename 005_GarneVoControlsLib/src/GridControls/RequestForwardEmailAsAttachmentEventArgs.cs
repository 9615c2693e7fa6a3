/*
 * Forwarding-as-attachment request that carries the same dictionary of emails as its base, adding
 * nothing.
 */
using System.Collections.Generic;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestForwardEmailAsAttachmentEventArgs : AdvTreeGridEmailCollectionEventArgs
    {
        public RequestForwardEmailAsAttachmentEventArgs(Dictionary<string, string> currentDictionary)
            : base(currentDictionary)
        {
        }
    }
}
