/*
 * Delegate types for notifications about queues, queue members and the replied state of a mail.
 * Each carries only ids and the changed values, so a handler looks up anything else it needs
 * itself.
 */
namespace GarneVo.Business
{
    // Notifications raised by CustomQueueBusines when a queue or its members change.
    public delegate void QueueAdded(int queueID, string queueName, int queueOrder, int queueType, int retentPeriod);
    public delegate void QueueReName(int queueID, string queueName);
    public delegate void QueueRetentPeriodChanged(int queueID, int retentPeriod);
    public delegate void QueueMoved(int queueID, int newOrder);
    public delegate void QueueDeleted(int queueID);
    public delegate void QueueEmailCountUpdated(int queueID, int emailsCount, int unrepliedCount, int unreadCount);
    public delegate void QueueMemberAdded(int queueID, int memberID);
    public delegate void QueueMemberDeleted(int queueID, int memberID);
    public delegate void EmailRepliedChanged(int emailID);
}
