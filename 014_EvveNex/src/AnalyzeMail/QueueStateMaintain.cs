using System;

using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.DataOperator;
using GarneVo.Utils;

namespace EvveNex.AnalyzeMail
{
    public class QueueStateMaintain
    {
        public QueueStateMaintain(IDataBaseOperator iDBOperator)
        {
            _queueSatusBusiness = new CustomQueueSatusBusines(iDBOperator);
        }

        public void UpdateQueueAndQueueMemberState(RelatedEmail relatedEmail)
        {
            if (relatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                string emailAddress = relatedEmail.SendEmailAddress;

                if (string.IsNullOrEmpty(emailAddress))
                {
                    return;
                }

                int emailCount = 1;
                int unreadCount = relatedEmail.IsUnRead ? 1 : 0;
                DateTime sendOn = relatedEmail.SendOnTime;

                CustomQueueMemberCollection queueMembers =
                    _queueSatusBusiness.GetQueueMembers(emailAddress);

                // We don't update the DBVersion of current queue and queue members here
                //         for two reasons:
                //         1. When delete a queue and queue member, we didn't update their DBVersion .
                //         2. Their DBVersion are updated when the queue state has been changed.

                if (queueMembers != null && queueMembers.Count > 0)
                {
                    foreach (CustomQueueMember queueMember in queueMembers)
                    {
                        UpdateQueueAndQueueMemberState(queueMember,
                            sendOn,
                            emailCount,
                            unreadCount);
                    }
                }
            }
        }

        public void UpdateQueueAndQueueMemberState(CustomQueueMember queueMember,
            DateTime sendOn,
            int increaseEmailCount,
            int increaseUnReadCount)
        {
            if (queueMember.MemberID == 0)
            {
                return;
            }

            // check queue state
            if (increaseUnReadCount < 0 && increaseEmailCount == 0)
            {
                // 1. queue state should still in the data retention range.
                if (!allowUpdateQueueStateWithRetentPeriod(queueMember.ParentQueue, sendOn))
                {
                    return;
                }

                // 2. queue state and queue member state should be valid
                if (!allowUpdateQueueUnReadCount(queueMember.ParentQueue))
                {
                    return;
                }

                if (!allowUpdateQueueMemberUnReadCount(queueMember))
                {
                    return;
                }
            }
            _queueSatusBusiness.UpdateQueueAndQueueMemberState(queueMember.QueueID,
           queueMember.MemberID,
           increaseEmailCount,
           increaseUnReadCount);
        }

        private bool allowUpdateQueueStateWithRetentPeriod(CustomQueue queue,
            DateTime sendOn)
        {
            long sendOnTime = ProjectUtils.CalculateUTCSeconds(sendOn);
            int rentPeriod = queue.RetentPerionDays;

            if (rentPeriod == 0)
            {
                return true;
            }

            long earilliestTime = ProjectUtils.GetLastDays(-rentPeriod);

            return sendOnTime >= earilliestTime;
        }

        private bool allowUpdateQueueUnReadCount(CustomQueue queue)
        {
            // 1. queue state and queue member state should be valid
            if (queue.UnReadCount == 0)
            {
                return false;
            }

            return true;
        }

        private bool allowUpdateQueueMemberUnReadCount(CustomQueueMember queueMember)
        {
            if (queueMember.UnreadCount == 0)
            {
                return false;
            }

            return true;
        }

        private CustomQueueSatusBusines _queueSatusBusiness;
    }
}
