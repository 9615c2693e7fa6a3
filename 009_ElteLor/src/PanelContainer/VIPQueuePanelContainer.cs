/*
 * Fills the queue bar from the stored queue list at construction, then tracks later changes by
 * subscribing to CustomQueueBusines' static events. Because those events are static, they keep a
 * reference to this control until RemoveDelegateMethod is called. A click first passes the
 * activation and trial check. It then either reuses the open PriorityQueueManage window found
 * through its ActiveInstanceHandle or builds a new one from the managers and database operators
 * kept in the fields.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.ControlsLib;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using ElteLor.PopupForm;

namespace ElteLor.PanelContainer
{
    public delegate void DelegateQueuePanelDelRelatedEmailComplated(int queueID);

    /// <summary>
    /// The VIP queue strip that VIPQueuePanelManager docks into Outlook: one button per queue
    /// ("Name (unread/e-mails)"), kept current through CustomQueueBusines' queue events; a click opens that
    /// queue in the priority-queue window (behind the same trial gate as the panel's VIP button).
    /// </summary>
    internal class VIPQueuePanelContainer : UserControl
    {
        /// <summary>Raised with the queue's ID when a mail of a queue was deleted from the strip's side.</summary>
        public static event DelegateQueuePanelDelRelatedEmailComplated QueuePanelDelRelatedEmailComplated;

        private readonly PriorityQueueBar queueBar;
        /// <summary>
        /// These four are read only when a click has to build a new PriorityQueueManage window.
        /// </summary>
        private readonly RdoMailManager _rdoMailManager;
        private readonly CeMLibManager _CeMLibManager;
        private readonly IDataBaseOperator _iElmDBOperator;
        private readonly IDataBaseOperator _iContentDBOperator;
        /// <summary>
        /// Both are built on the ELM operator. They read the queue list and each queue, and the
        /// same instances are handed to any window a click opens.
        /// </summary>
        private readonly CustomQueueBusines _queueBusines;
        private readonly CustomQueueSatusBusines _queueStatusBusines;

        public XPanelContainer ConversationPanelContainer { get; set; }
        public VIPQueuePanelManager QueuePanelManager { get; set; }

        public VIPQueuePanelContainer(RdoMailManager rdoMailManager, CeMLibManager CeMLibManager,
            IDataBaseOperator iElmDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _rdoMailManager = rdoMailManager;
            _CeMLibManager = CeMLibManager;
            _iElmDBOperator = iElmDBOperator;
            _iContentDBOperator = iContentDBOperator;
            _queueBusines = new CustomQueueBusines(iElmDBOperator);
            _queueStatusBusines = new CustomQueueSatusBusines(iElmDBOperator);

            this.queueBar = new PriorityQueueBar();
            this.queueBar.Dock = DockStyle.Fill;
            this.queueBar.QueueItemClick += new EventQueueItemClick(queueBar_QueueItemClick);
            this.Controls.Add(this.queueBar);
            this.Name = "VIPQueuePanelContainer";

            // The current queues are loaded first, and the subscriptions below carry only later
            // changes.
            LoadQueues();
            // Rename, retention, move and delete go straight to the bar's own methods. Add and
            // count changes go through local handlers that adapt their arguments.
            CustomQueueBusines.DelegateQueueAdded += queueAdded;
            CustomQueueBusines.DelegateQueueReName += queueBar.ReNameQueueBarItem;
            CustomQueueBusines.DelegateRetentPeriodChanged += queueBar.ChangeRetentPeriod;
            CustomQueueBusines.DelegateQueueMoved += queueBar.MoveQueueBarItem;
            CustomQueueBusines.DelegateQueueDeleted += queueBar.RemoveQueueBarItem;
            CustomQueueBusines.DelegateQueueEmailCountUpdated += queueEmailCountUpdated;
        }

        /// <summary>The queues in their order, as the database holds them.</summary>
        public void LoadQueues()
        {
            // If GetQueueList returns null or no rows, LoadQueue is still called, with an empty
            // collection.
            CustomQueueCollection queues = new CustomQueueCollection();
            DataTable table = _queueBusines.GetQueueList();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // A row supplies only QueueId, and the queue itself comes from one GetQueue
                    // call per row, added in the table's row order.
                    queues.Add(_queueStatusBusines.GetQueue(Convert.ToInt32(row["QueueId"])));
                }
            }
            this.queueBar.LoadQueue(queues);
        }

        /// <summary>Stops following the queue events (the strip is closed).</summary>
        public void RemoveDelegateMethod()
        {
            // queueBar is readonly, so queueBar.X here makes delegates equal to the ones
            // subscribed in the constructor (same target and method), and each removal matches its
            // subscription.
            CustomQueueBusines.DelegateQueueAdded -= queueAdded;
            CustomQueueBusines.DelegateQueueReName -= queueBar.ReNameQueueBarItem;
            CustomQueueBusines.DelegateRetentPeriodChanged -= queueBar.ChangeRetentPeriod;
            CustomQueueBusines.DelegateQueueMoved -= queueBar.MoveQueueBarItem;
            CustomQueueBusines.DelegateQueueDeleted -= queueBar.RemoveQueueBarItem;
            CustomQueueBusines.DelegateQueueEmailCountUpdated -= queueEmailCountUpdated;
        }

        /// <summary>
        /// Only queueID is used, and the queue is fetched again through _queueStatusBusines instead
        /// of being built from the other arguments.
        /// </summary>
        private void queueAdded(int queueID, string queueName, int queueOrder, int queueType, int retentPeriod)
        {
            this.queueBar.AddQueueBarItem(_queueStatusBusines.GetQueue(queueID));
        }

        /// <summary>
        /// unrepliedCount is dropped. For example, emailsCount 12 and unreadCount 3 give the button
        /// text "(3/12)" after the queue name.
        /// </summary>
        private void queueEmailCountUpdated(int queueID, int emailsCount, int unrepliedCount, int unreadCount)
        {
            this.queueBar.UpdateQueueBarItemText(queueID, emailsCount, unreadCount);
        }

        private void queueBar_QueueItemClick(object sender, EventQueueItemClickArgs e)
        {
            // Activated copies skip the check. Otherwise an expired trial opens the expiry notice
            // and the click goes no further.
            if (!ProjectUtils.IsActived() && ProjectUtils.IsTrailExpire(out int remainDays))
            {
                ProjectUtils.OpenTrailExpire();
                return;
            }
            PriorityQueueManage priorityQueueManage = null;
            // A non-zero handle means a window was opened earlier. OpenForms returns null when no
            // open form has that name, for example after the window closed, and a new window is
            // then built.
            if (PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero)
            {
                priorityQueueManage = (PriorityQueueManage)Application.OpenForms["PriorityQueueManage"];
            }
            // An open window is reused and moved to the clicked queue through ActiveForm, so a
            // second window is never created.
            if (priorityQueueManage != null)
            {
                priorityQueueManage.ActiveForm(e.QueueID, e.QueueName);
                return;
            }
            // Each new window gets fresh conversation, participant, priority-queue and
            // scoring-rule business objects. It shares this strip's two queue business objects and
            // opens on the clicked queue.
            priorityQueueManage = new PriorityQueueManage(_rdoMailManager, _CeMLibManager,
                new ConversationBusiness(_iElmDBOperator, _iContentDBOperator), new ParticipantBusiness(_iElmDBOperator),
                new PriorityQueueBusines(_iElmDBOperator, _iContentDBOperator), _queueStatusBusines, _queueBusines,
                new ScoringRulesBusiness(_iElmDBOperator), e.QueueID);
            // Recording the handle lets the next click find and reuse this window.
            PriorityQueueManage.ActiveInstanceHandle = priorityQueueManage.Handle;
            priorityQueueManage.Show();
        }
    }
}
