/*
 * Drives ElteLor's windows end to end against a mailbox and database. Each fact shows a mail in
 * the panel, raises clicks or calls private handlers by name through p.Run, and answers any dialog
 * that opens with a callback. It then checks list texts, mailbox folders, database rows and
 * registry settings. Windows that load on background workers are awaited with Until before
 * anything is read from them. The "Mailbox" collection keeps these facts from running in parallel
 * with others in that collection, and xunit builds a new instance, and so a new ElteLorPanel, for
 * each fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using ElteLor.PopupForm;
using GarneVo.Business;
using GarneVo.ControlsLib.GridControls;
using GarneVo.Utils;
using GarneVo.DataSource;
using Xunit;
using static Tests.ElteLorPanel;

namespace Tests
{
    /// <summary>ElteLor's windows, each opened as the panel (or the add-in's menu) opens it, doing its job on the mailbox and database.</summary>
    [Collection("Mailbox")]
    public class WindowsTests : IDisposable
    {
        /// <summary>
        /// One ElteLorPanel per fact, because xunit constructs the class afresh for every fact.
        /// Each fact therefore starts from the same mailbox and database.
        /// </summary>
        readonly ElteLorPanel p = new ElteLorPanel();

        /// <summary>
        /// xunit calls this after each fact, so the panel and whatever it holds are released before
        /// the next fact builds its own.
        /// </summary>
        public void Dispose() => p.Dispose();

        /// <summary>
        /// Reads the texts of a named ListView and sorts them ordinally, so assertions do not
        /// depend on display order. Ordinal order puts capitals first, e.g. "Ann", "Bob", "Me".
        /// </summary>
        static string[] Items(Form f, string list) => Get<ListView>(f, list).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray();

        [Fact]
        public void TheConversationWindowShowsTheWholeThreadAndForwardsAndSavesIt()
        {
            // The pop-out below opens on the conversation of the mail shown here.
            p.Show(p.Agree);
            p.Run(() => Get<ButtonItem>(p.Panel, "btnPopOutFullConversation").RaiseClick());
            // The pop-out is looked up by its title once the click has run, so it must still be
            // open at this point.
            Form window = Window("Conversation");
            // The "(3)" agrees with the three .eml files the export below carries, one per mail of
            // the thread.
            Assert.Equal("[Conversation] Budget (3)", Get<LabelX>(window, "lblConversationSubject").Text);
            Assert.Equal(new[] { "Ann", "Bob", "Me" }, Items(window, "lvParticipants"));
            Assert.Equal(new[] { "plan-v2.txt", "plan.txt" }, Items(window, "lvAttachments"));

            // Forward: a new mail of the thread to the checked participants, with the checked attachments, on screen.
            Get<ListView>(window, "lvParticipants").Items.Cast<ListViewItem>().Single(i => i.Text == "Ann").Checked = true;
            // Ticking the "all attachments" box takes both files without ticking each row, which
            // is why the forward below carries plan-v2.txt and plan.txt.
            Get<DevComponents.DotNetBar.Controls.CheckBoxX>(window, "chkAllAttachments").Checked = true;
            p.Run(() => Get<ButtonItem>(window, "btnForward").RaiseClick());
            // Single() requires the forward to be the only item in Drafts: none or two would fail
            // here.
            var forward = p.Box.Mailbox.GetFolder("Drafts").Items.Single();
            // To holds only Ann's address because only her row was ticked; Bob and Me stay
            // unticked.
            Assert.Equal(new[] { "[Conversation] Budget (3)", "ann@client.example", "plan-v2.txt|plan.txt" },
                new[] { forward.Subject, forward.To, string.Join("|", forward.Attachments.Select(a => a.FileName).OrderBy(n => n, StringComparer.Ordinal)) });
            // Besides the draft, the forward opens a mail window titled with the subject followed
            // by " - Message".
            Assert.NotNull(Window("[Conversation] Budget (3) - Message"));

            // Save: the thread as a mail in the folder picked, with its attachments and its mails.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(p.Box.Dir, "Archive"));
            // The Archive directory is created first so that Pick has a folder by that name to
            // choose; the saved mail is then looked up in it.
            p.Run(() => Get<ButtonItem>(window, "btnExport").RaiseClick(), Pick("Archive"));
            var saved = p.Box.Mailbox.GetFolder("Archive").Items.Single();
            Assert.Equal("[Conversation] Budget (3)", saved.Subject);
            // Five names: the three thread mails as .eml files plus both files. In ordinal order
            // "Budget.eml" < "RE: Budget.eml" < "Re: Budget.eml", and "plan-v2.txt" < "plan.txt"
            // because '-' sorts before '.'.
            Assert.Equal(new[] { "Budget.eml", "RE: Budget.eml", "Re: Budget.eml", "plan-v2.txt", "plan.txt" }, saved.Attachments.Select(a => a.FileName).OrderBy(n => n, StringComparer.Ordinal));
            // The body lists the mails newest first, matching the panel's default order checked in
            // the menus fact: "Agreed" before "Yes, attached" before "Is the plan ready".
            Assert.Matches("Agreed.*Yes, attached.*Is the plan ready", saved.HTMLBody);
            p.Run(() => Get<ButtonItem>(window, "btnClose").RaiseClick());
            // btnClose closes the window, and IsDisposed shows it was not merely hidden.
            Assert.True(window.IsDisposed);
        }

        /// <summary>
        /// Subjects held by a related-mail grid's data, not its nodes, sorted ordinally so "RE:
        /// Budget" precedes "Re: Budget".
        /// </summary>
        static string[] Mails(RelatedEmailAdvTreeGrid grid) => grid.RealRelatedEmails.Cast<RelatedEmail>().Select(m => m.Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray();

        [Fact]
        public void TheContactNetworkShowsAPersonsMailsFromAndToWithHistoryDateFilterAndDeletesThem()
        {
            p.Show(p.Agree);
            // Ann is taken from the panel's own participant grid, so the requests below carry the
            // participant object the panel loaded.
            Participant ann = Get<ParticipantAdvTreeGrid>(p.Panel, "advTreeGridParticipant").RealParticipants.Cast<Participant>().Single(x => x.DisplayName == "Ann");
            // The panel's request: without activation (the trial is over) the expiry message, no window.
            var shown = new List<string>();
            // Call invokes the private handler by name with a null sender, and Say(shown) collects
            // the text of each message box. Without activation only the "trailExpire" message
            // appears.
            p.Run(() => Call(p.Panel, "advTreeGridParticipant_RequestSearchEmailsWithAddress", null, new RequestSearchEmailsWithAddressEventArgs(ann)), Say(shown));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            // ContactNetwork.Instance is static; staying null shows the refused request built no
            // window.
            Assert.Null(ContactNetwork.Instance);

            // Behind the check: the window as the request makes it.
            ContactNetwork network = ContactNetworkOf(p);
            // The network is built directly by ContactNetworkOf, bypassing the activation check
            // the panel's handler applies.
            var mails = Get<RelatedEmailAdvTreeGrid>(network, "relatedEmailGrid");
            // Each step runs with message boxes recorded, then waits until neither background load
            // is busy, since the grids fill only when those loads finish.
            Action<Action> act = a => { p.Run(a, Say(shown)); Until(() => !Busy(network)); };
            // From Ann: only "Budget", its file plan.txt, and the two people on it.
            act(() => network.ShowFromPerson(ann));
            Assert.Equal(new[] { "Budget" }, Mails(mails));
            Assert.Equal("plan.txt", Get<AttachmentAdvTreeGrid>(network, "relatedAttachmentGrid").RealAttachments.Single().FileName);
            Assert.Equal(new[] { "Ann", "Me" }, Get<ParticipantAdvTreeGrid>(network, "relatedParticipantGrid").RealParticipants.Cast<Participant>().Select(x => x.DisplayName).OrderBy(x => x));
            // The date filter: "All" instead of the last 30 days.
            act(() => Get<DevComponents.DotNetBar.Controls.ComboBoxEx>(network, "cboRetentionPeriod").SelectedIndex = 0);
            // "Old news" is older than the default 30-day window, so it appears only once "All" is
            // chosen.
            Assert.Equal(new[] { "Budget", "Old news" }, Mails(mails));
            // The choice is persisted: index 0, "All", is stored as 0.
            Assert.Equal(0, RegisterUtils.GetNetWorkRetentPeriod());
            // To her; back; forward.
            act(() => Get<ButtonItem>(network, "btnShowToPerson").RaiseClick());
            // To Ann there is only the reply "RE: Budget".
            Assert.Equal(new[] { "RE: Budget" }, Mails(mails));
            act(() => Get<ButtonItem>(network, "btnBack").RaiseClick());
            // Back restores the previous From list, still under the "All" filter.
            Assert.Equal(new[] { "Budget", "Old news" }, Mails(mails));
            act(() => Get<ButtonItem>(network, "buttonItemForward").RaiseClick());
            // Forward replays the To step popped by Back.
            Assert.Equal(new[] { "RE: Budget" }, Mails(mails));
            // Back to the From list so the delete below acts on "Budget" and "Old news".
            act(() => Get<ButtonItem>(network, "btnBack").RaiseClick());

            // Delete, with its progress window: Cancel there after the first mail stops it.
            shown.Clear();
            // Entry IDs mapped to store IDs for both listed mails, ordered by subject. The
            // assertions below expect "Budget" to be removed before the cancel takes effect.
            var both = mails.RealRelatedEmails.Cast<RelatedEmail>().OrderBy(m => m.Subject).ToDictionary(m => m.EntryID, m => m.StoreID);
            // When a mail lands in a folder, this clicks the single button of the open progress
            // window. The delete then stops after that first mail.
            Action<MailboxStore.MailFolder, MailboxStore.StoredMail> cancel = (folder, mail) =>
                Application.OpenForms.OfType<GarneVo.Utils.Form.frmPrepareDataProgressbar>().Single().Controls.OfType<Button>().Single().PerformClick();
            // ItemAdded is static, so the handler must be detached in the finally below. Otherwise
            // it would fire during later work in this or other facts.
            MailboxStore.Mailbox.ItemAdded += cancel;
            try { act(() => Call(network, "relatedEmailGrid_RequestDel", null, new RequestDelRelatedEmailEventArgs(both))); }
            finally { MailboxStore.Mailbox.ItemAdded -= cancel; }
            // One mail moved, one left: "Budget" is in Deleted Items and "Old news" is still in
            // the Inbox.
            Assert.Equal(new[] { "Budget" }, p.Subjects("Deleted Items"));
            Assert.Contains("Old news", p.Subjects("Inbox"));
            // The confirmation (message020) is answered first, then the success message reports a
            // count of 1, not 2.
            Assert.Equal(new[] { ResourceUtils.GetMessage("message020"), string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), 1) }, shown);

            // Copy and move of her mails: refused without activation; behind the check the mails go to the folder.
            shown.Clear();
            // Moving her mails from the participant grid is refused the same way as the panel's
            // request.
            act(() => Call(network, "relatedParticipantGrid_RequestMoveEmailsFromAddress", null, new RequestMoveEmailsWithAddressEventArgs(ann)));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            // The target folder is created in the session's default store so that moveEmails has a
            // folder object to take.
            Redemption.RDOFolder archive = p.Session.Stores.DefaultStore.IPMRootFolder.Folders.Add("Archive");
            // moveEmails is called directly with the entry ID in Old and its store, and returns
            // the number of mails moved, here 1.
            Assert.Equal(1, Call(network, "moveEmails", new Dictionary<string, string> { { p.Old, p.Store } }, archive));
            Assert.Equal(new[] { "Old news" }, p.Subjects("Archive"));

            // Deleting by address: refused too; behind the check SelectItems picks which of a person's addresses.
            shown.Clear();
            // Deleting by address is refused too; the address chooser is exercised directly below
            // instead.
            act(() => Call(network, "relatedParticipantGrid_RequestDeleteEmailsWithAddress", null, new RequestDeleteEmailsWithAddressEventArgs(ann)));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            // A participant with two addresses, built by hand, so the chooser has two rows to
            // offer.
            var two = new Participant { Name = "Ann", Emails = new ParticipantEmailAddressCollection() };
            foreach (string address in new[] { "ann@client.example", "ann@home.example" }) two.Emails.AddSample(new ParticipantEmailAddress { Address = address });
            ParticipantEmailAddressCollection chosen = null;
            // With false the dialog lists addresses; unticking the home one leaves only the client
            // address in chosen.
            p.Run(() => new SelectItems().ShowDialog(two, false, out chosen), f =>
            {
                Get<ListView>(f, "clvItems").Items.Cast<ListViewItem>().Single(i => i.Text == "ann@home.example").Checked = false;
                Get<ButtonX>(f, "btnContinue").PerformClick();
            });
            // chosen is set through the out parameter by ShowDialog, so it is read only after the
            // callback has pressed Continue.
            Assert.Equal("ann@client.example", chosen.Cast<ParticipantEmailAddress>().Single().Address);

            // By domain: unticking a longer domain that begins with the ticked one leaves its addresses out.
            two.Emails = new ParticipantEmailAddressCollection();
            // client.example.org begins with client.example, so a prefix match on the ticked
            // domain would wrongly keep its address.
            foreach (string address in new[] { "ann@client.example", "ann@client.example.org" }) two.Emails.AddSample(new ParticipantEmailAddress { Address = address });
            // With true the dialog lists domains rather than addresses.
            p.Run(() => new SelectItems().ShowDialog(two, true, out chosen), f =>
            {
                Get<ListView>(f, "clvItems").Items.Cast<ListViewItem>().Single(i => i.Text == "client.example.org").Checked = false;
                Get<ButtonX>(f, "btnContinue").PerformClick();
            });
            Assert.Equal("ann@client.example", chosen.Cast<ParticipantEmailAddress>().Single().Address);
        }

        [Fact]
        public void TheContactNetworksDeleteDropsTheMailsRowAndRecordBeforeOutlookTellsOfIt()
        {
            p.Show(p.Agree);
            Participant ann = Get<ParticipantAdvTreeGrid>(p.Panel, "advTreeGridParticipant").RealParticipants.Cast<Participant>().Single(x => x.DisplayName == "Ann");
            // Same setup as the previous fact, so the grid holds Ann's From mails before the
            // delete.
            ContactNetwork network = ContactNetworkOf(p);
            var shown = new List<string>();
            Action<Action> act = a => { p.Run(a, Say(shown)); Until(() => !Busy(network)); };
            act(() => network.ShowFromPerson(ann));
            // Outlook's ItemRemove as Connect passes it on (OnOutlookEmailDeleteComplated): the window selects its current row.
            Action<MailboxStore.MailFolder> removed = folder => Call(network, "Connect_OutlookEmailDeleteCompleted");
            MailboxStore.Mailbox.ItemRemoved += removed;
            // Only the mail in Ask is deleted; the detach in finally keeps the static ItemRemoved
            // event clean.
            try { act(() => Call(network, "relatedEmailGrid_RequestDel", null, new RequestDelRelatedEmailEventArgs(new Dictionary<string, string> { { p.Ask, p.Store } }))); }
            finally { MailboxStore.Mailbox.ItemRemoved -= removed; }
            Assert.Equal(new[] { ResourceUtils.GetMessage("message020"), string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), 1) }, shown);
            // After the handler has run mid-delete, the grid holds no row for the removed mail.
            Assert.Empty(Mails(Get<RelatedEmailAdvTreeGrid>(network, "relatedEmailGrid")));
            // An EmailID of 0 shows the mail's database record is gone as well.
            Assert.Equal(0, p.Conversations.EmailBusines.GetRelatedEmail(p.Ask).EmailID);
        }

        /// <summary>
        /// Node texts in tree order, unsorted, so assertions on them also check the order the tree
        /// shows.
        /// </summary>
        static string[] Nodes(DevComponents.AdvTree.NodeCollection nodes) => nodes.Cast<DevComponents.AdvTree.Node>().Select(n => n.Text).ToArray();

        [Fact]
        public void TheQueueWindowAddsRenamesAndDeletesQueuesAndMembersWithTheirCountsAndOpensAgain()
        {
            var shown = new List<string>();
            p.Show(p.Agree);
            // The panel's VIP button: refused without activation; its menu opens the window.
            p.Run(() => Get<ButtonX>(p.Panel, "btnShowVipQueues").PerformClick(), Say(shown));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            p.Run(() => Get<ButtonItem>(p.Panel, "menuPriorityQueueManager").RaiseClick());
            // The manager is found by form name in OpenForms, as the reopen check at the end does.
            var manage = (PriorityQueueManage)Application.OpenForms["PriorityQueueManage"];
            var tree = Get<DevComponents.AdvTree.AdvTree>(manage, "advTreeQueue");
            var grid = Get<RelatedEmailAdvTreeGrid>(manage, "relatedEmailGrid");
            // Texts of the "Queues" window's strip, in the form "name (a/b)", read fresh on each
            // call.
            Func<string[]> strip = () => All<GarneVo.ControlsLib.PriorityQueueBar>(Window("Queues")).Single().Items.Cast<BaseItem>().Select(i => i.Text).ToArray();
            Func<string[]> queues = () => Nodes(tree.Nodes);
            Assert.Equal(new[] { "Auto Queue" }, queues());
            // The built-in queue's members are addresses, each with its count in brackets.
            Assert.Equal(new[] { "ann@client.example (1)", "bob@client.example (1)", "bob@partner.example (1)" }, Nodes(tree.Nodes[0].Nodes));
            // Read by the answer callback when the add or rename dialog opens, so changing it
            // later changes the name typed.
            string name = "Clients";
            // Answers each dialog by type. The member dialog gets the domain, the add/rename
            // dialog (matched by type name) gets name through its plain TextBox and Button, and
            // any other dialog is recorded as a message.
            Action<Form> answer = f =>
            {
                if (f is PriorityQueueItemAdd)
                {
                    Get<DevComponents.DotNetBar.Controls.TextBoxX>(f, "txtInputMember").Text = "client.example";
                    Get<ButtonX>(f, "btnOK").PerformClick();
                }
                else if (f.GetType().Name == "PriorityQueueAddRename")
                {
                    ModalDialogs.Find<TextBox>(f, "txtQueueName").Text = name;
                    ModalDialogs.Find<Button>(f, "btnOK").PerformClick();
                }
                else Say(shown)(f);
            };
            // The wait ends when the worker is idle or missing: a null worker gives null, which is
            // not true.
            Action<Action> act = a => { p.Run(a, answer); Until(() => Get<System.ComponentModel.BackgroundWorker>(manage, "bgWorker")?.IsBusy != true); };

            // A new queue with a domain as its member: its unread mails counted, its mails (from it and sent to it) listed; the strip follows.
            act(() => Get<ButtonItem>(manage, "btnAddQueue").RaiseClick());
            // The member dialog's answer makes client.example the new queue's only member.
            act(() => Get<ButtonItem>(manage, "btnAddMember").RaiseClick());
            // Clients (3) counts the domain's three unread mails, and the member row shows the
            // same 3.
            Assert.Equal(new[] { "Auto Queue", "Clients (3)" }, queues());
            Assert.Equal(new[] { "client.example (3)" }, Nodes(tree.Nodes[1].Nodes));
            act(() => tree.SelectedNode = tree.Nodes[1]);
            // The mail grid groups by member, so its top level holds the single domain node.
            Assert.Equal(new[] { "client.example" }, Nodes(grid.Nodes));
            // Mails both from and to the domain: four subjects, "Old news" included while no date
            // limit applies.
            Assert.Equal(new[] { "Budget", "Old news", "RE: Budget", "Re: Budget" }, Nodes(grid.Nodes[0].Nodes).OrderBy(x => x, StringComparer.Ordinal));
            // The strip shows Clients as 3/3 and the empty Auto Queue as 0/0.
            Assert.Equal(new[] { "Auto Queue (0/0)", "Clients (3/3)" }, strip());

            // Its retention period: the last 30 days.
            act(() => Get<DevComponents.DotNetBar.Controls.ComboBoxEx>(manage, "cboRetentionPeriod").SelectedIndex = 1);
            Assert.Equal(new[] { "Auto Queue", "Clients (2)" }, queues());
            Assert.Equal(new[] { "Budget", "RE: Budget", "Re: Budget" }, Nodes(grid.Nodes[0].Nodes).OrderBy(x => x, StringComparer.Ordinal));
            Assert.Equal(new[] { "Auto Queue (0/0)", "Clients (2/2)" }, strip());

            // Renamed; its member removed; the queue deleted.
            name = "Key clients";
            act(() => Get<ButtonItem>(manage, "btnRenameQueue").RaiseClick());
            Assert.Equal(new[] { "Auto Queue", "Key clients (2)" }, queues());
            Assert.Equal("Key clients (2/2)", strip()[1]);
            // Selecting the member node makes the delete below remove the member, not the queue.
            act(() => tree.SelectedNode = tree.Nodes[1].Nodes[0]);
            act(() => Get<ButtonItem>(manage, "btnDelete").RaiseClick());
            // With no member the queue shows no count, and the member table is empty.
            Assert.Equal(new[] { "Auto Queue", "Key clients" }, queues());
            Assert.Equal(0L, p.Elm.GetSingleValue("SELECT count(*) FROM CustomQueueMember"));
            act(() => tree.SelectedNode = tree.Nodes[1]);
            // With the queue node selected, delete removes the queue itself, and the strip
            // follows.
            act(() => Get<ButtonItem>(manage, "btnDelete").RaiseClick());
            Assert.Equal(new[] { "Auto Queue" }, queues());
            Assert.Equal(new[] { "Auto Queue (0/0)" }, strip());

            // Closed, the window opens again from the panel's menu; so does the strip.
            p.Run(() => manage.Close());
            p.Run(() => Get<ButtonItem>(p.Panel, "menuPriorityQueueManager").RaiseClick());
            // The reopened manager is a new form, not the closed one brought back.
            Assert.NotSame(manage, Application.OpenForms["PriorityQueueManage"]);
            // The strip was showing, so this first click hides it and the second shows it again.
            p.Run(() => Get<ButtonItem>(p.Panel, "menuDisplayQueuePanel").RaiseClick());
            Assert.Null(Window("Queues"));
            p.Run(() => Get<ButtonItem>(p.Panel, "menuDisplayQueuePanel").RaiseClick());
            Assert.Equal(new[] { "Auto Queue (0/0)" }, strip());
            p.Run(() => Window("Queues").Close());
            Assert.Null(Window("Queues"));
            // Closing the strip window itself also unchecks the menu entry.
            Assert.False(Get<ButtonItem>(p.Panel, "menuDisplayQueuePanel").Checked);
        }

        /// <summary>
        /// Subjects of the panel's related-mail grid, sorted.
        /// </summary>
        string[] PanelMails() => Mails(Get<RelatedEmailAdvTreeGrid>(p.Panel, "advTreeGridRelatedEmail"));

        [Fact]
        public void ASubjectMaskSetFromThePanelRegroupsItsMailsAndIsEditedTriedAndDeleted()
        {
            // Carol's "Budget review" is outside the thread, so the panel at first lists only the
            // three thread mails.
            p.Analysed(p.Mail("Inbox", "review", "Carol <carol@other.example>", "Me <me@vendor.example>", null, "Budget review", null, "<p>Numbers.</p>", 0));
            p.Show(p.Agree);
            string[] thread = { "Budget", "RE: Budget", "Re: Budget" }, budgets = { "Budget", "Budget review", "RE: Budget", "Re: Budget" };
            Assert.Equal(thread, PanelMails());

            // The mask of the mail shown: the panel gathers the mails whose subject fits it.
            p.Run(() => Get<ButtonItem>(p.Panel, "menuConversationSetMode").RaiseClick(), f =>
            {
                // The mask dialog has one TextBox and an OK ButtonX.
                All<TextBox>(f).Single().Text = "Budget";
                All<ButtonX>(f).Single(b => b.Text == "OK").PerformClick();
            });
            // The typed text is stored wrapped as "*Budget*", which matches any subject containing
            // it and adds "Budget review" to the panel.
            Assert.Equal("*Budget*", p.Elm.GetSingleValue("SELECT CemCondition FROM CemCustMode"));
            Assert.Equal(budgets, PanelMails());

            // The masks' window: edited (it must still fit its mail's subject), tried, deleted; the panel follows.
            var shown = new List<string>();
            var tried = new List<string>();
            // The callback drives the manager and answers its sub-windows: the try window, and
            // message boxes recorded in shown.
            p.Run(() => Get<ButtonItem>(p.Panel, "menuTomCustomModeManager").RaiseClick(), f =>
            {
                if (f is ElteLor.CEMModeManager.CustomRelatedModeManage)
                {
                    Get<ListView>(f, "listViewExCustomMode").Items[0].Selected = true;
                    // "Budget r" is not contained in "Re: Budget", the subject of the mail in
                    // Agree that the mask was set on.
                    Get<TextBoxX>(f, "txtConditionString").Text = "Budget r";
                    Get<ButtonX>(f, "btnSave").PerformClick();
                    Get<TextBoxX>(f, "txtConditionString").Text = "Bud";
                    Get<ButtonX>(f, "btnSave").PerformClick();
                    // "Bud" fits all four budget subjects, so the try window lists all four.
                    Get<ButtonX>(f, "btnTryCondition").PerformClick();
                    Get<ButtonX>(f, "btnDel").PerformClick();
                    f.Close();
                }
                else if (f is ElteLor.CEMModeManager.CustomRelatedModeTry)
                {
                    tried.AddRange(All<ListView>(f).Single().Items.Cast<ListViewItem>().Select(i => i.Text));
                    f.Close();
                }
                else Say(shown)(f);
            });
            // Exactly two messages arrive during the edits, try and delete, in this order.
            Assert.Equal(new[] { ResourceUtils.GetMessage("message019"), ResourceUtils.GetMessage("message018") }, shown);
            Assert.Equal(budgets, tried.OrderBy(x => x, StringComparer.Ordinal));
            // After the delete no mask row is left, and the panel falls back to the plain thread.
            Assert.Equal(0L, p.Elm.GetSingleValue("SELECT count(*) FROM CemCustMode"));
            Assert.Equal(thread, PanelMails());
        }

        [Fact]
        public void ASubjectMaskSetOnTheMailShownAfterAMaskedOneIsStoredWithThatMail()
        {
            // Sets a mask through the dialog for whichever mail the panel shows at the time.
            Action<string> mask = text => p.Run(() => Get<ButtonItem>(p.Panel, "menuConversationSetMode").RaiseClick(), f =>
            {
                All<TextBox>(f).Single().Text = text;
                All<ButtonX>(f).Single(b => b.Text == "OK").PerformClick();
            });
            p.Show(p.Agree);
            mask("Budget");
            p.Show(p.Lunch);
            mask("Lunch");
            // The "*Lunch*" row carries Lunch's EmailID, not that of the earlier masked mail; the
            // cast matches the long that GetSingleValue returns.
            Assert.Equal((long)p.Conversations.EmailBusines.GetRelatedEmail(p.Lunch).EmailID, p.Elm.GetSingleValue("SELECT EmailID FROM CemCustMode WHERE CemCondition = '*Lunch*'"));
        }

        [Fact]
        public void SearchingAParticipantMergesTheContactBooksAndOpensTheMailsFromThem()
        {
            // Ann in Outlook's contacts with her home address; the engine's contact book has her work address.
            var home = new ParticipantEmailAddressCollection();
            home.AddSample(new ParticipantEmailAddress { Address = "ann@home.example" });
            // Saved to Outlook's contacts with only the home address; the engine's book holds
            // Ann's client address.
            p.Cem.RdoContactItemManager.AddContactItem(p.Store, "Ann", home, new ParticipantTelCollection()).Save();
            // Annabel, a contact without an address: her row has no address rows under it.
            p.Cem.RdoContactItemManager.AddContactItem(p.Store, "Annabel", new ParticipantEmailAddressCollection(), new ParticipantTelCollection()).Save();
            // The add-in's menu entry: refused without activation.
            var shown = new List<string>();
            // A new Connect is created only to reach the private menu handler; without activation
            // it shows "trailExpire".
            p.Run(() => Call(new ElteLor.Connect(), "SearchParticipantEmails", SearchParticipant.SearchParticipantTypes.FromPerson), Say(shown));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);

            // Behind the check: the search window as the entry opens it, its choice opening the contact network.
            string[] addresses = null;
            // The search window gets the panel's own search business object, taken from its
            // private field.
            using (var search = new SearchParticipant(p.Cem, (SearchEmailBusiness)p.PanelFields("_searchEmailBusines")[0]) { SearchType = SearchParticipant.SearchParticipantTypes.FromPerson })
            {
                // A choice closes the search and opens, or reuses, the contact network for the
                // chosen person.
                search.SearchComplated += (participant, type) => { search.Close(); ContactNetworkOf(p).ShowFromPerson(participant); };
                p.Run(() => search.ShowDialog(), f =>
                {
                    // Any other form is a message box and is recorded instead.
                    if (!(f is SearchParticipant)) { Say(shown)(f); return; }
                    Get<TextBoxX>(f, "txtSearchMember").Text = "Ann";
                    // The handler of the search box's button runs the search for "Ann", which also
                    // finds "Annabel".
                    Call(f, "txtSearchMember_ButtonCustomClick", null, EventArgs.Empty);
                    var tree = Get<DevComponents.AdvTree.AdvTree>(f, "advTreeSearchResult");
                    DevComponents.AdvTree.Node annabel = tree.Nodes.Cast<DevComponents.AdvTree.Node>().Single(n => n.Text == "Annabel");
                    // Annabel has no mails, so the window reports message032 and stays open.
                    Call(f, "advTreeSearchResult_NodeDoubleClick", tree, new DevComponents.AdvTree.TreeNodeMouseEventArgs(annabel, MouseButtons.Left, 2, 0, 0, 0));
                    DevComponents.AdvTree.Node ann = tree.Nodes.Cast<DevComponents.AdvTree.Node>().Single(n => n.Text == "Ann");
                    // Ann's address rows are read before her row is chosen, since choosing her
                    // closes the window.
                    addresses = Nodes(ann.Nodes).OrderBy(x => x).ToArray();
                    Call(f, "advTreeSearchResult_NodeDoubleClick", tree, new DevComponents.AdvTree.TreeNodeMouseEventArgs(ann, MouseButtons.Left, 2, 0, 0, 0));
                    // Closed only if still shown, so ShowDialog returns even when no choice closed
                    // it.
                    if (f.Visible) f.Close();
                });
            }
            // Both books merged under one Ann: the client address from the engine and the home
            // address from Outlook.
            Assert.Equal(new[] { "ann@client.example", "ann@home.example" }, addresses);
            // Annabel, chosen first, has no mails: the window said so and stayed open for Ann.
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire"), ResourceUtils.GetMessage("message032") }, shown);
            // The network opened by the choice loads in the background, so its grid is read only
            // once both loads are idle.
            Until(() => !Busy(ContactNetwork.Instance));
            Assert.Equal(new[] { "Budget" }, Mails(Get<RelatedEmailAdvTreeGrid>(ContactNetwork.Instance, "relatedEmailGrid")));
        }

        /// <summary>The contact network's two loads (mails and people, attachments) are running.</summary>
        static bool Busy(ContactNetwork network) => new[] { "_bgWorker", "_bgWorkerAttachment" }.Any(w => Get<System.ComponentModel.BackgroundWorker>(network, w)?.IsBusy == true);

        /// <summary>
        /// Reuses the static instance when one exists; otherwise builds the window from the panel's
        /// own private objects, fetched by field name in constructor order.
        /// </summary>
        static ContactNetwork ContactNetworkOf(ElteLorPanel p) => ContactNetwork.Instance ?? (ContactNetwork)Activator.CreateInstance(typeof(ContactNetwork), p.PanelFields("_rdoMailComManager",
            "_CeMLibManager", "_outLookContactManager", "_conversationBusines", "_participantBusines", "_searchEmailBusines", "_searchAttachmentBusiness"));

        [Fact]
        public void ThePanelRepliesAndWorksOnTheMailsAndAttachmentsOfItsGrids()
        {
            // Ann's mail, answered (as the analysis logs a reply): the panel lists its attachment and the answer's, its own as the active one.
            BusinessDb.Insert(p.Elm, "EmailReplyLog", "ReceivedEmailID", p.Conversations.EmailBusines.GetRelatedEmail(p.Ask).EmailID,
                "RepliedEmailID", p.Conversations.EmailBusines.GetRelatedEmail(p.Answer).EmailID);
            // The reply log row is inserted before the mail is shown, so the panel lists the
            // answer's attachment too.
            p.Show(p.Ask);
            var attachments = Get<AttachmentAdvTreeGrid>(p.Panel, "advTreeGridAttachment");
            Assert.Equal(new[] { "plan-v2.txt", "plan.txt" }, attachments.RealAttachments.Cast<Attachment>().Select(a => a.FileName).OrderBy(n => n, StringComparer.Ordinal));
            // Both files are listed, but only the shown mail's own plan.txt is active.
            Assert.Equal("plan.txt", Get<AttachmentCollection>(attachments, "ActiveAttachments").Single().FileName);
            // Quick reply, then reply all, to the mail the panel shows: sent through the mailbox.
            Get<TextBoxX>(p.Panel, "textBoxQuickReplayContent").Text = "Thanks.";
            p.Run(() => Get<ButtonX>(p.Panel, "btnSend").PerformClick());
            Get<TextBoxX>(p.Panel, "textBoxQuickReplayContent").Text = "Thanks, all.";
            p.Run(() => Get<ButtonItem>(p.Panel, "buttonItem_ReplyAll").RaiseClick());
            // "Thanks." is shorter than "Thanks, all.", so ordering by body length puts the quick
            // reply first.
            var sent = p.Box.Mailbox.GetFolder("Sent Items").Items.Where(m => m.HTMLBody.Contains("Thanks")).OrderBy(m => m.HTMLBody.Length).ToArray();
            Assert.Equal(new[] { "RE: Budget Ann Thanks.", "RE: Budget Ann Thanks, all." }, sent.Select(m => m.Subject + " " + m.To + " " + (m.HTMLBody.Contains("all.") ? "Thanks, all." : "Thanks.")));

            // The mail grid's requests: open, reply all, forward, forward as attachment (windows of new mails), mark read and unread.
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestOpen", null, new RequestOpenRelatedEmailEventArgs(p.Ask, p.Store)));
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestReply", null, new RequestReplyRelatedEmailEventArgs(p.Ask, p.Store) { IsReplyAll = true }));
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestForward", null, new RequestForwardRelatedEmailEventArgs(p.Ask, p.Store)));
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestForwardAsAttachment", null, new RequestForwardEmailAsAttachmentEventArgs(new Dictionary<string, string> { { p.Ask, p.Store } })));
            // Titles in opening order; the forward as attachment has no subject yet, so its window
            // is "Untitled".
            Assert.Equal(new[] { "Budget - Message", "RE: Budget - Message", "FW: Budget - Message", "Untitled - Message" }, Opened());
            var grid = Get<RelatedEmailAdvTreeGrid>(p.Panel, "advTreeGridRelatedEmail");
            // The grid finds its selection by node Name, so a bare node named with the entry ID is
            // enough to select that mail.
            grid.SelectNode(new DevComponents.AdvTree.Node { Name = p.Ask }, false);
            p.Run(() => Call(grid, "MarkSelectedRead"));
            // The read flag is checked on the mailbox's copy of the item, not on the grid.
            Assert.False(p.Box.Mailbox.ItemFromID(p.Ask, null).UnRead);
            p.Run(() => Call(grid, "MarkSelectedUnRead"));
            Assert.True(p.Box.Mailbox.ItemFromID(p.Ask, null).UnRead);

            // The attachment grid's requests: open (saved to the attachments' working folder), save as, forward.
            Attachment plan = attachments.RealAttachments.Cast<Attachment>().Single(a => a.FileName == "plan.txt");
            p.Run(() => Call(p.Panel, "advTreeGridAttachment_RequestOpenAttachment", null, new RequestOpenAttachmentEventArgs(plan)));
            // Opening writes the file under the working folder in a subfolder named by the file's
            // MD5.
            Assert.Equal("content of plan.txt", System.IO.File.ReadAllText(RegisterUtils.GetAttachmentWorkingFolder() + plan.FileMD5 + "/plan.txt"));
            string saved = System.IO.Path.Combine(p.Work, "saved.txt");
            p.Run(() => Call(p.Panel, "advTreeGridAttachment_RequestSaveAsAttachment", null, new RequestSaveAsAttachmentEventArgs(new AttachmentCollection { plan })), f =>
            {
                // The save dialog's editable combo box takes the full path, and its Save button is
                // found with the accelerator '&' stripped.
                All<ComboBox>(f).Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = saved;
                All<Button>(f).Single(b => b.Text.Replace("&", "") == "Save").PerformClick();
            });
            Assert.Equal("content of plan.txt", System.IO.File.ReadAllText(saved));
            p.Run(() => Call(p.Panel, "advTreeGridAttachment_RequestForwardAttachment", null, new RequestForwardAttachmentEventArgs(new AttachmentCollection { plan })));
            // Forwarding the attachment opens a fifth mail window.
            Assert.Equal(5, Opened().Length);

            // Delete one mail, then all the conversation's mails (each asked first): to Deleted Items.
            var shown = new List<string>();
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestDel", null, new RequestDelRelatedEmailEventArgs(new Dictionary<string, string> { { p.Agree, p.Store } })), Say(shown));
            // Deleting the mail in Agree moves "Re: Budget" alone to Deleted Items.
            Assert.Equal(new[] { "Re: Budget" }, p.Subjects("Deleted Items"));
            p.Run(() => Call(p.Panel, "advTreeGridRelatedEmail_RequestDelAll", null, new RequestDelAllRelatedEmailEventArgs()), Say(shown));
            // Delete-all moves the rest of the thread; each request first asks, and Say answers.
            Assert.Equal(new[] { "Budget", "RE: Budget", "Re: Budget" }, p.Subjects("Deleted Items").OrderBy(x => x, StringComparer.Ordinal));
            Assert.Equal(new[] { ResourceUtils.GetMessage("message020"), ResourceUtils.GetMessage("message021") }, shown);
        }

        /// <summary>The mail windows on screen.</summary>
        static string[] Opened() => Application.OpenForms.Cast<Form>().Select(f => f.Text).Where(t => t.EndsWith(" - Message")).ToArray();

        [Fact]
        public void ThePanelsMenusGroupItsMailsShowTextOrHtmlSortZoomAndCloseSections()
        {
            // Of the thread under another subject; of the subject in another thread.
            p.Analysed(p.Mail("Inbox", "detail", "Ann <ann@client.example>", "Me <me@vendor.example>", null, "Plan details", "ask", "<p>Details.</p>", 0));
            p.Analysed(p.Mail("Inbox", "other", "Carol <carol@other.example>", "Me <me@vendor.example>", null, "Budget", "z", "<p>Another budget.</p>", 0));
            p.Show(p.Agree);
            // Grouping: large (thread and subject), small (thread), medium (subject).
            Assert.Equal(new[] { "Budget", "Budget", "Plan details", "RE: Budget", "Re: Budget" }, PanelMails());
            // Checking the small mode drops the other thread's "Budget" and keeps "Plan details",
            // which is of this thread.
            p.Run(() => Get<ButtonItem>(p.Panel, "menuTopConversationSmailMode").Checked = true);
            Assert.Equal(new[] { "Budget", "Plan details", "RE: Budget", "Re: Budget" }, PanelMails());
            // Medium keeps mails by subject, so "Plan details" drops out and the other thread's
            // "Budget" returns.
            p.Run(() => Get<ButtonItem>(p.Panel, "menuTopConversationMediumMode").Checked = true);
            Assert.Equal(new[] { "Budget", "Budget", "RE: Budget", "Re: Budget" }, PanelMails());
            // The medium choice is persisted as 1.
            Assert.Equal(1, RegisterUtils.GetViewConversationWay());

            // Text instead of HTML, and back.
            Control top = Get<Control>(p.Panel, "TopContentPanelEx"), back = Get<Control>(p.Panel, "BackContentpanelEx");
            p.Run(() => Get<ButtonItem>(p.Panel, "menuTextMode").Checked = true);
            // Text mode shows the top panel, hides the back one, and stores true.
            Assert.True(top.Visible && !back.Visible && RegisterUtils.GetViewContainerModel());
            p.Run(() => Get<ButtonItem>(p.Panel, "menuHtmlMode").Checked = true);
            Assert.True(!top.Visible && back.Visible && !RegisterUtils.GetViewContainerModel());

            // Oldest first instead of newest first.
            Func<string> text = () => All<RichTextBox>(Get<Control>(p.Panel, "conversationText")).Single().Text;
            // By default the newest mail, "Agreed.", comes before the earlier answer.
            Assert.True(text().IndexOf("Agreed.") < text().IndexOf("Yes, attached."));
            p.Run(() => Get<ButtonItem>(p.Panel, "menuAEMOrder").RaiseClick());
            Assert.True(text().IndexOf("Is the plan ready?") < text().IndexOf("Yes, attached."));
            // Oldest first is stored as 0.
            Assert.Equal(0, RegisterUtils.GetAEMSortWay());

            // A section zoomed to the whole panel and back; the participants closed and opened.
            ButtonX zoom = Get<ButtonX>(p.Panel, "btnRelatedEmailZoom"), close = Get<ButtonX>(p.Panel, "btnParticipantClose");
            p.Run(() => zoom.PerformClick());
            // The display mode is a private field whose value is compared by its name.
            Assert.Equal("RelatedEmailFullScreen", Get<object>(p.Panel, "XPanelDisplayWay").ToString());
            p.Run(() => zoom.PerformClick());
            Assert.Equal("Standard", Get<object>(p.Panel, "XPanelDisplayWay").ToString());
            p.Run(() => close.PerformClick());
            // Closing hides the participants container and stores false; the second click reverses
            // both.
            Assert.False(Get<Control>(p.Panel, "ParticipantPanelContainer").Visible || RegisterUtils.GetViewParticipants());
            p.Run(() => close.PerformClick());
            Assert.True(Get<Control>(p.Panel, "ParticipantPanelContainer").Visible && RegisterUtils.GetViewParticipants());
        }
    }
}
