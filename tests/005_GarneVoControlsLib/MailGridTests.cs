/*
 * Tests the related-email grid, the attachment grid and the queue bar with small in-memory
 * collections, checking the shown nodes after each call. Mail sets each received time a number of
 * days back from DateTime.Now, so the date order and the one-week attachment filter hold whenever
 * the test runs. Mails gives three messages whose newest-first order differs from their collection
 * order. Row clicks and menu items go through GridHelper, and each assertion reads the value the
 * grid passed out in its event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using GarneVo.ControlsLib;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataSource;
using Xunit;

namespace Tests
{
    public class MailGridTests
    {
        private static RelatedEmail Mail(string id, string subject, string from, int daysAgo, bool unread = false)
        {
            // The store is always "S" and the address is the lowercased sender at x.com, which the
            // grouping keys rely on; every mail is 3000 bytes.
            return new RelatedEmail { EntryID = id, StoreID = "S", Subject = subject, SendName = from, SendEmailAddress = from.ToLower() + "@x.com",
                ReceivedTime = DateTime.Now.AddDays(-daysAgo), Size = 3000, IsUnRead = unread };
        }

        private static RelatedEmailCollection Mails()
        {
            // Ages of 3, 1 and 2 days give the shown order E2, E3, E1 against the collection order
            // E1, E2, E3, so RealRelatedEmails[1] is E2.
            return new RelatedEmailCollection { Mail("E1", "Budget", "Ann", 3), Mail("E2", "RE: Agenda", "Ben", 1, true), Mail("E3", "Travel", "Ann", 2) };
        }

        private static string[] Texts(NodeCollection nodes)
        {
            return nodes.Cast<Node>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void RelatedEmailsShowNewestFirstSortByHeaderAndRaiseRowEventsWithTheirIds()
        {
            var grid = new RelatedEmailAdvTreeGrid();
            using (Form form = GridHelper.Show(grid))
            {
                AdvTree tree = GridHelper.Tree(grid);
                grid.RealRelatedEmails = Mails();
                grid.LoadRelatedEmails();
                // Newest first: Agenda (1 day), Travel (2), Budget (3).
                Assert.Equal(new[] { "RE: Agenda", "Travel", "Budget" }, Texts(grid.Nodes));
                Assert.Equal(new[] { "Subject", "From", "Received", "Size (KB)", "Replied" }, tree.Columns.Cast<DevComponents.AdvTree.ColumnHeader>().Where(c => c.Visible).Select(c => c.Text));
                // Rows carry their entry ID in the cell at advTreeColumnEntryIDIndex; the
                // 3000-byte size shows as 3 in the KB column, and the unread row is bold.
                Assert.Equal("E2", grid.Nodes[0].Cells[grid.advTreeColumnEntryIDIndex].Text);
                Assert.Equal("3", grid.Nodes[0].Cells[3].Text);
                Assert.True(grid.Nodes[0].Style.Font.Bold);

                // x 5 lands in the Subject header. The expected orders match sorting on the
                // subject without its "RE: " prefix: Agenda, Budget, Travel, then reversed on the
                // second click.
                GridHelper.ClickHeader(tree, 5);
                Assert.Equal(new[] { "RE: Agenda", "Budget", "Travel" }, Texts(grid.Nodes));
                GridHelper.ClickHeader(tree, 5);
                Assert.Equal(new[] { "Travel", "Budget", "RE: Agenda" }, Texts(grid.Nodes));

                string clicked = null, selected = null, doubled = null;
                grid.RelatedEmailRowSingleClick += (s, e) => clicked = e.EntryID + "/" + e.StoreID;
                grid.RelatedEmailAfterSelected += (s, e) => selected = e.EntryID;
                grid.RelatedEmailRowDoubleClick += (s, e) => doubled = e.EntryID;
                // After the descending sort, Nodes[1] is Budget, E1 in store S; one click raises
                // both the single-click and the after-select events.
                GridHelper.Click(tree, grid.Nodes[1]);
                Assert.Equal("E1/S", clicked);
                Assert.Equal("E1", selected);
                // Nodes[0] is now Travel, E3.
                GridHelper.Click(tree, grid.Nodes[0], clicks: 2);
                Assert.Equal("E3", doubled);

                RequestReplyRelatedEmailEventArgs reply = null;
                grid.RequestReply += (s, e) => reply = e;
                // The reply request is for the right-clicked row and carries the reply-all flag.
                GridHelper.Menu(tree, grid.Nodes[0], "Reply &All");
                Assert.Equal("E3", reply.EntryID);
                Assert.True(reply.IsReplyAll);
            }
        }

        [Fact]
        public void MarkingDeletingGroupingAndFilteringShowInTheRows()
        {
            var grid = new RelatedEmailAdvTreeGrid();
            using (Form form = GridHelper.Show(grid))
            {
                AdvTree tree = GridHelper.Tree(grid);
                grid.RealRelatedEmails = Mails();
                grid.LoadRelatedEmails();
                Node agenda = grid.Nodes[0];
                // The mark-read request names nodes by entry ID; afterwards the row's bold style
                // is gone (Style is null) and the E2 mail is no longer unread.
                Assert.Equal(new[] { "E2" }, GetMarked(grid, tree, agenda, "Mark as Rea&d"));
                Assert.Null(agenda.Style);
                Assert.False(grid.RealRelatedEmails[1].IsUnRead);
                // MarkNodeUnRead and MarkNodeReplied update the existing row for a mail object;
                // the replied mark goes in cell 4, the Replied column.
                grid.MarkNodeUnRead("", grid.RealRelatedEmails[1]);
                Assert.True(agenda.Style.Font.Bold);
                grid.MarkNodeReplied("", grid.RealRelatedEmails[1], true);
                Assert.Equal("\u2713", agenda.Cells[4].Text);

                Dictionary<string, string> deleting = null;
                grid.RequestDel += (s, e) => deleting = e.CurrentDictionary;
                // Nodes[2] is Budget, E1, and the request maps each entry ID to its store ID. The
                // test then calls DeleteRelatedEmail, which drops both the row and the mail from
                // RealRelatedEmails.
                GridHelper.Menu(tree, grid.Nodes[2], "D&elete");
                Assert.Equal("S", deleting["E1"]);
                grid.DeleteRelatedEmail("", grid.RealRelatedEmails[0]);
                Assert.Equal(new[] { "RE: Agenda", "Travel" }, Texts(grid.Nodes));
                Assert.Equal(2, grid.RealRelatedEmails.Count);

                grid.SearchToolsBarVisible = true;
                // Setting Text alone filters, with no button press; "trav" keeps only Travel, and
                // an empty text brings both rows back.
                GridHelper.SearchBox(grid).Text = "trav";
                Assert.Equal(new[] { "Travel" }, Texts(grid.Nodes));
                GridHelper.SearchBox(grid).Text = "";
                Assert.Equal(2, grid.Nodes.Count);

                grid.GroupCollection = new RelatedEmailAdvTreeGrid.RelatedEmailGridGroups();
                grid.GroupCollection.AddGroup(new RelatedEmailAdvTreeGrid.RelatedEmailGridGroup { Name = "g_ann", Key = "ann@x.com", Text = "Ann" });
                grid.GroupCollection.AddGroup(new RelatedEmailAdvTreeGrid.RelatedEmailGridGroup { Name = "g_b", Key = "b*", Text = "B" });
                grid.LoadRelatedEmails(Mails());
                GridHelper.Pump();
                Assert.Equal(new[] { "Ann", "B" }, Texts(grid.Nodes));
                Assert.Equal(new[] { "Travel", "Budget" }, Texts(grid.Nodes[0].Nodes));
                Assert.Equal(new[] { "RE: Agenda" }, Texts(grid.Nodes[1].Nodes));
                string group = null;
                grid.GroupNodeSelected += (s, e) => group = "selected";
                // Clicking a group header row raises GroupNodeSelected.
                GridHelper.Click(tree, grid.Nodes[1]);
                Assert.Equal("selected", group);
                // Selecting a mail inside a group makes it the current node, one level below a
                // top-level group, and CurrentRelatedEmailNode returns that row.
                grid.SelectNode(grid.Nodes[1].Nodes[0], true);
                Assert.Null(grid.CurrentNode.Parent.Parent);
                Assert.Equal("E2", grid.CurrentRelatedEmailNode.Cells[grid.advTreeColumnEntryIDIndex].Text);
            }
        }

        /// <summary>
        /// Subscribes before opening the menu and returns the node names the mark-read request
        /// carried, or null if the request was not raised.
        /// </summary>
        private static string[] GetMarked(RelatedEmailAdvTreeGrid grid, AdvTree tree, Node node, string item)
        {
            string[] marked = null;
            grid.RequestMarkRead += (s, e) => marked = e.Nodes.Cast<Node>().Select(n => n.Name).ToArray();
            GridHelper.Menu(tree, node, item);
            return marked;
        }

        private static AttachmentCollection Attachments()
        {
            // Budget is 20 days old and Plan 2 days, so only Plan falls inside the last week.
            RelatedEmail first = Mail("E1", "Budget", "Ann", 20), second = Mail("E2", "Plan", "Ben", 2);
            return new AttachmentCollection
            {
                new Attachment { FileName = "budget.xls", FileMD5 = "m1", FileSize = 5000, parentRelatedEmail = first },
                new Attachment { FileName = "plan.doc", FileMD5 = "m2", FileSize = 100, parentRelatedEmail = second },
            };
        }

        [Fact]
        public void AttachmentsShowFilterAndRequestOpenSaveForward()
        {
            var grid = new AttachmentAdvTreeGrid();
            using (Form form = GridHelper.Show(grid))
            {
                AdvTree tree = GridHelper.Tree(grid);
                grid.RealAttachments = Attachments();
                grid.LoadAttachments();
                grid.MarkActiveAttachment(new AttachmentCollection { grid.RealAttachments[0] });
                // Rows are newest first; cell 1 holds the sender and cell 3 the size, where 100
                // bytes shows as 1.
                Assert.Equal(new[] { "plan.doc", "budget.xls" }, Texts(grid.AttachmentNodes));
                Assert.Equal(new[] { "Ben", "1" }, new[] { grid.Nodes[0].Cells[1].Text, grid.Nodes[0].Cells[3].Text });
                // MarkActiveAttachment has made the budget.xls row bold.
                Assert.True(grid.Nodes[1].Style.Font.Bold);

                // The received-date filter keeps only plan.doc. A search for "budg" then matches
                // against all attachments, not just the filtered rows, so budget.xls comes back,
                // still bold; clearing the search shows both again with no date filter.
                new AttachmentAdvTreeGridFilter(grid).Filter(AttachmentAdvTreeGridFilter.FilterTypes.Received, AttachmentAdvTreeGridFilter.ReceivedDateTypes.LastOneWeek);
                Assert.Equal(new[] { "plan.doc" }, Texts(grid.Nodes));
                grid.SearchToolsBarVisible = true;
                GridHelper.SearchBox(grid).Text = "budg";
                Assert.Equal(new[] { "budget.xls" }, Texts(grid.Nodes));
                Assert.True(grid.Nodes[0].Style.Font.Bold);
                GridHelper.SearchBox(grid).Text = "";
                Assert.Equal(2, grid.Nodes.Count);

                string opened = null, doubled = null, email = null;
                AttachmentCollection saved = null, forwarded = null;
                grid.AttachmentRowDoubleClick += (s, e) => doubled = e.Attachment.FileName;
                grid.RequestOpenAttachment += (s, e) => opened = e.Attachment.FileName;
                grid.RequestOpenEmail += (s, e) => email = e.EntryID;
                grid.RequestSaveAsAttachment += (s, e) => saved = e.Attachments;
                grid.RequestForwardAttachment += (s, e) => forwarded = e.Attachments;
                // Nodes[1] is budget.xls; the double-click and Open Attachment both hand out that
                // attachment, and Open Email gives plan.doc's parent mail, E2.
                GridHelper.Click(tree, grid.Nodes[1], clicks: 2);
                Assert.Equal("budget.xls", doubled);
                GridHelper.Menu(tree, grid.Nodes[1], "&Open Attachment");
                Assert.Equal("budget.xls", opened);
                GridHelper.Menu(tree, grid.Nodes[0], "Open &Email");
                Assert.Equal("E2", email);
                // With budget.xls added to the selection, right-clicking plan.doc keeps both
                // selected, so Save As and Forward receive both, in row order.
                tree.SelectedNodes.Add(grid.Nodes[1]);
                GridHelper.Menu(tree, grid.Nodes[0], "&Save As...");
                Assert.Equal(new[] { "plan.doc", "budget.xls" }, saved.Select(a => a.FileName));
                GridHelper.Menu(tree, grid.Nodes[0], "&Forward");
                Assert.Equal(2, forwarded.Count);
            }
        }

        [Fact]
        public void QueueBarShowsTheQueuesInOrderWithTheirCountsAndRaisesTheClickedQueue()
        {
            var bar = new PriorityQueueBar();
            using (Form form = GridHelper.Show(bar, 600, 60))
            {
                // Queue 1 has 5 mails, 2 of them unread; queue 2 has 3.
                bar.LoadQueue(new CustomQueueCollection
                {
                    new CustomQueue { QueueID = 1, QueueName = "VIP", QueueOrder = 1, EmailsCount = 5, UnReadCount = 2 },
                    new CustomQueue { QueueID = 2, QueueName = "Team", QueueOrder = 2, EmailsCount = 3 },
                });
                // Item text reads name (unread/total): queue 2, updated to 4 mails with 1 unread,
                // becomes "Team (1/4)", and queue 1, renamed Boss and moved to order 3, comes
                // after Team.
                bar.UpdateQueueBarItemText(2, 4, 1);
                bar.ReNameQueueBarItem(1, "Boss");
                bar.MoveQueueBarItem(1, 3);
                GridHelper.Pump();
                Assert.Equal(new[] { "Team (1/4)", "Boss (2/5)" }, bar.Items.Cast<DevComponents.DotNetBar.BaseItem>().Select(i => i.Text));
                // Each item is backed by a Button inside the bar's first child control; clicking
                // it raises QueueItemClick with the queue's ID and its current name.
                Button button = bar.Controls[0].Controls.OfType<Button>().First(b => b.Text == "Boss (2/5)");
                Assert.True(button.Visible);
                EventQueueItemClickArgs clicked = null;
                bar.QueueItemClick += (s, e) => clicked = e;
                button.PerformClick();
                Assert.Equal(1, clicked.QueueID);
                Assert.Equal("Boss", clicked.QueueName);
            }
        }
    }
}
