using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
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
    }
}
