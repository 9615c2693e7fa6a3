using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ElteLor.PopupForm;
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
        readonly ElteLorPanel p = new ElteLorPanel();

        public void Dispose() => p.Dispose();

        static string[] Items(Form f, string list) => Get<ListView>(f, list).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray();

        [Fact]
        public void TheConversationWindowShowsTheWholeThreadAndForwardsAndSavesIt()
        {
            p.Show(p.Agree);
            p.Run(() => Get<ButtonItem>(p.Panel, "btnPopOutFullConversation").RaiseClick());
            Form window = Window("Conversation");
            Assert.Equal("[Conversation] Budget (3)", Get<LabelX>(window, "lblConversationSubject").Text);
            Assert.Equal(new[] { "Ann", "Bob", "Me" }, Items(window, "lvParticipants"));
            Assert.Equal(new[] { "plan-v2.txt", "plan.txt" }, Items(window, "lvAttachments"));

            // Forward: a new mail of the thread to the checked participants, with the checked attachments, on screen.
            Get<ListView>(window, "lvParticipants").Items.Cast<ListViewItem>().Single(i => i.Text == "Ann").Checked = true;
            Get<DevComponents.DotNetBar.Controls.CheckBoxX>(window, "chkAllAttachments").Checked = true;
            p.Run(() => Get<ButtonItem>(window, "btnForward").RaiseClick());
            var forward = p.Box.Mailbox.GetFolder("Drafts").Items.Single();
            Assert.Equal(new[] { "[Conversation] Budget (3)", "ann@client.example", "plan-v2.txt|plan.txt" },
                new[] { forward.Subject, forward.To, string.Join("|", forward.Attachments.Select(a => a.FileName).OrderBy(n => n, StringComparer.Ordinal)) });
            Assert.NotNull(Window("[Conversation] Budget (3) - Message"));

            // Save: the thread as a mail in the folder picked, with its attachments and its mails.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(p.Box.Dir, "Archive"));
            p.Run(() => Get<ButtonItem>(window, "btnExport").RaiseClick(), Pick("Archive"));
            var saved = p.Box.Mailbox.GetFolder("Archive").Items.Single();
            Assert.Equal("[Conversation] Budget (3)", saved.Subject);
            Assert.Equal(new[] { "Budget.eml", "RE: Budget.eml", "Re: Budget.eml", "plan-v2.txt", "plan.txt" }, saved.Attachments.Select(a => a.FileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Matches("Agreed.*Yes, attached.*Is the plan ready", saved.HTMLBody);
            p.Run(() => Get<ButtonItem>(window, "btnClose").RaiseClick());
            Assert.True(window.IsDisposed);
        }

        static string[] Mails(RelatedEmailAdvTreeGrid grid) => grid.RealRelatedEmails.Cast<RelatedEmail>().Select(m => m.Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray();

        [Fact]
        public void TheContactNetworkShowsAPersonsMailsFromAndToWithHistoryDateFilterAndDeletesThem()
        {
            RegisterUtils.SetNetWorkRetentPeriod(30);
            p.Show(p.Agree);
            Participant ann = Get<ParticipantAdvTreeGrid>(p.Panel, "advTreeGridParticipant").RealParticipants.Cast<Participant>().Single(x => x.DisplayName == "Ann");
            // The panel's request: without activation (the trial is over) the expiry message, no window.
            var shown = new List<string>();
            p.Run(() => Call(p.Panel, "advTreeGridParticipant_RequestSearchEmailsWithAddress", null, new RequestSearchEmailsWithAddressEventArgs(ann)), Say(shown));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            Assert.Null(ContactNetwork.Instance);

            // Behind the check: the window as the request makes it.
            var network = (ContactNetwork)Activator.CreateInstance(typeof(ContactNetwork), p.PanelFields("_rdoMailComManager", "_CeMLibManager", "_outLookContactManager",
                "_conversationBusines", "_participantBusines", "_searchEmailBusines", "_searchAttachmentBusiness"));
            var mails = Get<RelatedEmailAdvTreeGrid>(network, "relatedEmailGrid");
            Action<Action> act = a => { p.Run(a, Say(shown)); Until(() => !Get<System.ComponentModel.BackgroundWorker>(network, "_bgWorker").IsBusy); };
            act(() => network.ShowFromPerson(ann));
            Assert.Equal(new[] { "Budget" }, Mails(mails));
            Assert.Equal("plan.txt", Get<AttachmentAdvTreeGrid>(network, "relatedAttachmentGrid").RealAttachments.Single().FileName);
            Assert.Equal(new[] { "Ann", "Me" }, Get<ParticipantAdvTreeGrid>(network, "relatedParticipantGrid").RealParticipants.Cast<Participant>().Select(x => x.DisplayName).OrderBy(x => x));
            // The date filter: "All" instead of the last 30 days.
            act(() => Get<DevComponents.DotNetBar.Controls.ComboBoxEx>(network, "cboRetentionPeriod").SelectedIndex = 0);
            Assert.Equal(new[] { "Budget", "Old news" }, Mails(mails));
            Assert.Equal(0, RegisterUtils.GetNetWorkRetentPeriod());
            // To her; back; forward.
            act(() => Get<ButtonItem>(network, "btnShowToPerson").RaiseClick());
            Assert.Equal(new[] { "RE: Budget" }, Mails(mails));
            act(() => Get<ButtonItem>(network, "btnBack").RaiseClick());
            Assert.Equal(new[] { "Budget", "Old news" }, Mails(mails));
            act(() => Get<ButtonItem>(network, "buttonItemForward").RaiseClick());
            Assert.Equal(new[] { "RE: Budget" }, Mails(mails));
            act(() => Get<ButtonItem>(network, "btnBack").RaiseClick());

            // Delete, with its progress window: Cancel there after the first mail stops it.
            shown.Clear();
            var both = mails.RealRelatedEmails.Cast<RelatedEmail>().OrderBy(m => m.Subject).ToDictionary(m => m.EntryID, m => m.StoreID);
            Action<MailboxStore.MailFolder, MailboxStore.StoredMail> cancel = (folder, mail) =>
                Application.OpenForms.OfType<GarneVo.Utils.Form.frmPrepareDataProgressbar>().Single().Controls.OfType<Button>().Single().PerformClick();
            MailboxStore.Mailbox.ItemAdded += cancel;
            try { act(() => Call(network, "relatedEmailGrid_RequestDel", null, new RequestDelRelatedEmailEventArgs(both))); }
            finally { MailboxStore.Mailbox.ItemAdded -= cancel; }
            Assert.Equal(new[] { "Budget" }, p.Subjects("Deleted Items"));
            Assert.Contains("Old news", p.Subjects("Inbox"));
            Assert.Equal(new[] { ResourceUtils.GetMessage("message020"), string.Format(ResourceUtils.GetMessage("Message_Delete_Emails_Success"), 1) }, shown);

            // Copy and move of her mails: refused without activation; behind the check the mails go to the folder.
            shown.Clear();
            act(() => Call(network, "relatedParticipantGrid_RequestMoveEmailsFromAddress", null, new RequestMoveEmailsWithAddressEventArgs(ann)));
            Assert.Equal(new[] { ResourceUtils.GetMessage("trailExpire") }, shown);
            Redemption.RDOFolder archive = p.Session.Stores.DefaultStore.IPMRootFolder.Folders.Add("Archive");
            Assert.Equal(1, Call(network, "moveEmails", new Dictionary<string, string> { { p.Old, p.Store } }, archive));
            Assert.Equal(new[] { "Old news" }, p.Subjects("Archive"));
        }
    }
}
