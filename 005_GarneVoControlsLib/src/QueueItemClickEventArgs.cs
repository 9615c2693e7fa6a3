namespace GarneVo.ControlsLib
{
    /// <summary>The queue whose item was clicked on the queue bar.</summary>
    public class EventQueueItemClickArgs : System.EventArgs
    {
        public readonly int QueueID;
        public readonly string QueueName;

        public EventQueueItemClickArgs(int queueID, string queueName)
        {
            QueueID = queueID;
            QueueName = queueName;
        }
    }

    public delegate void EventQueueItemClick(object sender, EventQueueItemClickArgs e);
}
