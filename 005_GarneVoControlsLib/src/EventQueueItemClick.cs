/*
 * Defines the argument object and delegate for a queue item click; the item and action ID are
 * readonly and set only by the constructor.
 */
using System;

namespace GarneVo.ControlsLib
{
    #region EventQueueItemClickArgs
    public class EventQueueItemClickArgs : System.EventArgs
    {
        public readonly QueueItem QueueItem;
        public readonly CustomBrowser.ActionID ActionId;
        public EventQueueItemClickArgs(QueueItem queueItem, CustomBrowser.ActionID actionId)
        {
            this.QueueItem = queueItem;
            this.ActionId = actionId;
        }
    }
    #endregion
    public delegate void EventQueueItemClick(object sender, EventQueueItemClickArgs e);
}
