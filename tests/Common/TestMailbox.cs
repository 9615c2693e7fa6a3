using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
    /// <summary>Tests that set MAILBOX_DIR (one value per process) run in this collection, one at a time.</summary>
    [CollectionDefinition("Mailbox", DisableParallelization = true)]
    public class MailboxCollection { }

    /// <summary>A temporary mailbox folder that MAILBOX_DIR names until disposed.</summary>
    public sealed class TestMailbox : IDisposable
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "mailbox-" + Guid.NewGuid().ToString("N"));
        public MailboxStore.Mailbox Mailbox { get; }

        public TestMailbox()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MAILBOX_DIR", Dir);
            Mailbox = new MailboxStore.Mailbox(Dir);
        }

        /// <summary>Writes folder/name.eml with the given categories; returns its EntryID.</summary>
        public string AddMail(string folder, string name, string categories)
        {
            Directory.CreateDirectory(Path.Combine(Dir, folder));
            File.WriteAllText(Path.Combine(Dir, folder, name + ".eml"), "From: Alice <alice@example.com>\r\nTo: bob@example.com\r\nSubject: " + name +
                "\r\nDate: Mon, 1 Jun 2026 10:00:00 +0000\r\nKeywords: " + categories + "\r\n\r\nText of " + name + ".\r\n");
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>The categories of folder/name.eml as a new process would read them.</summary>
        public string Categories(string folder, string name) =>
            Mailbox.GetFolder(folder).Items.Single(m => m.Subject == name).Categories;

        /// <summary>Runs a program's Main as its process would.</summary>
        public static void RunMain(string assembly, params string[] args) =>
            Assembly.Load(assembly).EntryPoint.Invoke(null, new object[] { args });

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MAILBOX_DIR", null);
            Directory.Delete(Dir, true);
        }
    }
}
