/*
 * Shows each CustomQueue as a ButtonItem on a DotNetBar Bar and keeps the queue in the item's Tag,
 * which the lookup, the ordering, the caption and the click event all read. Items are inserted by
 * QueueOrder. Rename, count and retention edits go through Change, which finds the item by
 * QueueID, edits the queue and redraws it with Show. Every item on the bar must carry a
 * CustomQueue Tag, or the casts in Find and in the ordering loop fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.DataSource;

namespace GarneVo.ControlsLib
{
    /// <summary>
    /// The bar of the priority queues: one button per queue, in queue order, reading "Name (unread/e-mails)" with
    /// the retention period as its tooltip. A click raises QueueItemClick with the queue's ID and name.
    /// </summary>
    [DefaultEvent("QueueItemClick")]
    [ToolboxItem(true)]
    public class PriorityQueueBar : UserControl
    {
        private readonly Bar bar = new Bar { Dock = DockStyle.Fill, Style = eDotNetBarStyle.Office2007, TabStop = false };

        public PriorityQueueBar()
        {
            Height = 26;
            Controls.Add(bar);
        }

        public event EventQueueItemClick QueueItemClick;

        /// <summary>The queue buttons, in the order shown.</summary>
        [Browsable(false)]
        public SubItemsCollection Items
        {
            get { return bar.Items; }
        }

        public void ClearQueueBarItem()
        {
            bar.Items.Clear();
        }

        public void LoadQueue(CustomQueueCollection queues)
        {
            // Clearing first makes a reload replace the buttons instead of adding to them; a null
            // collection leaves the bar empty.
            ClearQueueBarItem();
            if (queues == null)
            {
                return;
            }
            foreach (CustomQueue queue in queues)
            {
                AddQueueBarItem(queue);
            }
        }

        public void AddQueueBarItem(CustomQueue queue)
        {
            var item = new ButtonItem("queue_" + queue.QueueID, "");
            // The handler reads Tag at click time rather than the captured queue, so the ID and
            // name it raises reflect any later Change.
            item.Click += (s, e) =>
            {
                CustomQueue clicked = (CustomQueue)item.Tag;
                QueueItemClick?.Invoke(this, new EventQueueItemClickArgs(clicked.QueueID, clicked.QueueName));
            };
            Show(item, queue);
            // Stops at the first item whose order is greater, so the new button goes after equal
            // orders: with orders 1, 3, 3, 5, a new 3 gets index 3, before the 5. QueueID is not
            // checked, so adding a queue twice gives two buttons.
            int index = 0;
            while (index < bar.Items.Count && ((CustomQueue)bar.Items[index].Tag).QueueOrder <= queue.QueueOrder)
            {
                index++;
            }
            bar.Items.Insert(index, item);
        }

        public void RemoveQueueBarItem(int queueID)
        {
            ButtonItem item = Find(queueID);
            if (item != null)
            {
                bar.Items.Remove(item);
            }
        }

        /// <summary>Gives the queue the new order and places its button by it.</summary>
        public void MoveQueueBarItem(int queueID, int newOrder)
        {
            ButtonItem item = Find(queueID);
            if (item == null)
            {
                return;
            }
            CustomQueue queue = (CustomQueue)item.Tag;
            queue.QueueOrder = newOrder;
            // Removing before re-adding keeps the insertion loop from comparing the queue with its
            // own button; the re-add builds a new ButtonItem and click handler.
            bar.Items.Remove(item);
            AddQueueBarItem(queue);
        }

        public void ReNameQueueBarItem(int queueID, string name)
        {
            Change(queueID, (ref CustomQueue queue) => queue.QueueName = name);
        }

        public void UpdateQueueBarItemText(int queueID, int emails, int unread)
        {
            Change(queueID, (ref CustomQueue queue) =>
            {
                queue.EmailsCount = emails;
                queue.UnReadCount = unread;
            });
        }

        public void ChangeRetentPeriod(int queueID, int retentPeriod)
        {
            Change(queueID, (ref CustomQueue queue) => queue.RetentPerionDays = retentPeriod);
        }

        private delegate void QueueChange(ref CustomQueue queue);

        private void Change(int queueID, QueueChange change)
        {
            ButtonItem item = Find(queueID);
            if (item != null)
            {
                CustomQueue queue = (CustomQueue)item.Tag;
                // Show stores the edited queue back in Tag, so the edit reaches the item even if
                // CustomQueue is a struct, where ref changes only this local copy.
                change(ref queue);
                Show(item, queue);
            }
        }

        private static void Show(ButtonItem item, CustomQueue queue)
        {
            item.Tag = queue;
            item.Text = queue.QueueName + " (" + queue.UnReadCount + "/" + queue.EmailsCount + ")";
            item.Tooltip = queue.RetentPerionDays + " days";
        }

        private ButtonItem Find(int queueID)
        {
            foreach (BaseItem item in bar.Items)
            {
                // Linear search where the first match wins; returns null when no item has the ID.
                if (((CustomQueue)item.Tag).QueueID == queueID)
                {
                    return (ButtonItem)item;
                }
            }
            return null;
        }
    }
}
