/*
 * These tests run ELMService.exe under mono as a separate process and check the rows it writes to
 * its SQLite database. ServiceRun writes .eml files into a TestMailbox, sets HOME to a fresh work
 * folder, and starts the process. With no arguments the service listens for requests, which each
 * test sends as RQ codes through a TestClient; with arguments it runs one command-line mode and
 * exits. TestClient.Next removes each response it returns, so a second Next for the same code
 * waits for a later response. Dispose kills a service that is still running and deletes both
 * folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EvveNex.Command;
using GarneVo.DataOperator;
using GarneVo.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A mailbox of two threads (Inbox 3 mails, Sent Items 1 reply) and ELMService.exe run on it as
    /// its own process, as a user of its own (HOME): its registry is empty, so its databases are
    /// made in the default working folder under that home.
    /// </summary>
    public sealed class ServiceRun : IDisposable
    {
        /// <summary>
        /// Creating the TestMailbox sets MAILBOX_DIR in this process; the child process takes its
        /// environment from this process at Start, so the mailbox has to exist before Start.
        /// </summary>
        public readonly TestMailbox Box = new TestMailbox();
        /// <summary>
        /// A new folder per run keeps databases from earlier runs out of Query, which expects
        /// exactly one database file under it.
        /// </summary>
        public readonly string Work = Path.Combine(Path.GetTempPath(), "elmwork-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds only the last process started; when a test calls Start several times, Dispose
        /// waits for or kills only that one.
        /// </summary>
        public Process Service;

        public ServiceRun()
        {
            Directory.CreateDirectory(Work);
            // Sets PIPE_DIR before any Start, so the service inherits it and uses the same pipe
            // folder as the TestClient.
            TestClient.UsePipeDir();
            // The first three mails form one subject thread across Inbox and Sent Items; the
            // fourth, from another sender, stands alone, which gives four mails in all.
            Mail("Inbox", "a1", "Alice <alice@client.example>", "Me <me@home.example>", "Budget plan", "Mon, 1 Jun 2026 09:00:00 +0000", "AQIDBAUGBwgJCgsMDQ4PEBESExQV");
            Mail("Sent Items", "s1", "Me <me@home.example>", "Alice <alice@client.example>", "RE: Budget plan", "Mon, 1 Jun 2026 10:00:00 +0000", "AQIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGQ==");
            Mail("Inbox", "a3", "Alice <alice@client.example>", "Me <me@home.example>", "RE: Budget plan", "Mon, 1 Jun 2026 12:00:00 +0000", "AQIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGRoaGhoa");
            Mail("Inbox", "a2", "Bob <bob@partner.example>", "Me <me@home.example>", "Meeting Friday", "Tue, 2 Jun 2026 09:00:00 +0000", "AgIDBAUGBwgJCgsMDQ4PEBESExQV");
            // The single line names the address that sends the Sent Items mail.
            File.WriteAllText(Path.Combine(Box.Dir, "accounts.txt"), "Me <me@home.example>\n");
        }

        /// <summary>
        /// Writes a minimal message with CRLF line ends and a blank line before the body, then
        /// returns the Hex of its path relative to the mailbox. Tests compare that value with
        /// EntryIDs read back from the database.
        /// </summary>
        public string Mail(string folder, string name, string from, string to, string subject, string date, string threadIndex)
        {
            Directory.CreateDirectory(Path.Combine(Box.Dir, folder));
            File.WriteAllText(Path.Combine(Box.Dir, folder, name + ".eml"), "From: " + from + "\r\nTo: " + to + "\r\nSubject: " + subject + "\r\nDate: " + date +
                "\r\nThread-Index: " + threadIndex + "\r\n\r\nText of " + name + ".\r\n");
            return MailboxStore.Mailbox.Hex(folder + "/" + name + ".eml");
        }

        /// <summary>Runs ELMService.exe; with no arguments waits until it listens for requests.</summary>
        public Process Start(string args = "")
        {
            // The pipe file is deleted first, so its appearance after Start shows that the new
            // process is listening rather than a leftover from an earlier run.
            string pipe = Path.Combine(TestClient.PipeDir, "pipe.AddInPipe");
            File.Delete(pipe);
            // "ELMService.exe" is a relative path, so it is resolved against the test assembly's
            // folder set as the working directory.
            var start = new ProcessStartInfo("mono", "ELMService.exe " + args) { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            start.EnvironmentVariables["HOME"] = Work;
            // Removed so that a value from the test's own environment cannot point the service's
            // configuration away from the new HOME.
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            Service = Process.Start(start);
            // Fails the test if the pipe has not appeared within 30 seconds. Callers that pass
            // arguments wait with WaitForExit instead.
            if (args == "") Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(pipe), 30000));
            return Service;
        }

        /// <summary>The EntryIDs of the mails in the service's database.</summary>
        public string[] Stored() => Query("SELECT EntryID FROM Email").Cast<string>().ToArray();

        /// <summary>The first column of each row a query reads from the service's database.</summary>
        public object[] Query(string sql)
        {
            var db = new SqlLiteDataOperator();
            // Single throws when the service has made no database or more than one, so a test
            // cannot read a stale file by accident.
            db.ConnectDB("data source= " + Directory.GetFiles(Work, "*ELM3.2.db3", SearchOption.AllDirectories).Single() + ";useutf16encoding=True");
            // The finally block closes the connection even when the query throws.
            try { return db.GetDataTable(sql).Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray(); }
            finally { db.CloseDB(); }
        }

        public void Dispose()
        {
            // Gives the process 100 ms to end on its own, for example after RQ10 or a command-line
            // run, before it is killed.
            if (Service != null && !Service.WaitForExit(100)) Service.Kill();
            Box.Dispose();
            // Deletion errors are swallowed, so a file still held open in the folder cannot fail a
            // test that has already passed.
            try { Directory.Delete(Work, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The collection runs these tests one at a time, because MAILBOX_DIR and PIPE_DIR are set once
    /// for the whole test process.
    /// </summary>
    [Collection("Mailbox")]
    public class ElmServiceTests
    {
        [Fact]
        public void SimpleAnalyzeRequestStoresTheNewestMailsAndRq10EndsTheService()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                // Responses are awaited in this order: RP11, RP01, RP06, RP10. Each Next waits up
                // to 60 seconds for its code.
                Process service = run.Start();
                client.Send("RQ01");
                client.Next("RP11");
                Assert.Equal(3, client.Next("RP01").CommondParas);
                object[] done = (object[])client.Next("RP06").CommondParas;
                Assert.Equal("SimpleAnalyze", done[0]);
                // The third entry of RP06's parameters matches the four mails written by the
                // ServiceRun constructor.
                Assert.Equal(4, done[2]);
                client.Next("RP10");
                Assert.Equal(4, run.Stored().Length);
                client.Send("RQ10");
                Assert.True(service.WaitForExit(10000));
            }
        }

        [Fact]
        public void FullAnalyzeRequestReportsEachFolderAndStoresEveryMail()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                run.Start();
                client.Send("RQ03");
                Assert.Equal(new[] { "2" }, client.Next("RPF0102").CommondParas);
                Assert.Equal(4, client.Next("RP01").CommondParas);
                Assert.Equal("FullAnalyze", ((object[])client.Next("RP06").CommondParas)[0]);
                // RPF0101 responses are read with All only after RP06 has arrived. Their third
                // parameter, a folder name, is sorted because the arrival order is not checked.
                string[] folders = client.All("RPF0101").Select(c => ((string[])c.CommondParas)[2]).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "Inbox", "Sent Items" }, folders);
                Assert.Equal(4, run.Stored().Length);
            }
        }

        [Fact]
        public void DefaultStoreRequestStoresTheMailsOfItsFolders()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                run.Start();
                client.Send("RQ02");
                Assert.Equal("AnalyzeDefaultStoreFolders", ((object[])client.Next("RP06").CommondParas)[0]);
                Assert.Equal(4, run.Stored().Length);
            }
        }

        [Fact]
        public void OneMailRequestStoresThatMail()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                string entry = MailboxStore.Mailbox.Hex("Inbox/a2.eml");
                run.Start();
                // A single-mail request takes the mail's EntryID and the mailbox's StoreID; the
                // database must end up holding only that EntryID.
                client.Send("RQ05", entry, run.Box.Mailbox.StoreID);
                Assert.True((int)client.Next("RP05").CommondParas > 0);
                Assert.Equal(new[] { entry }, run.Stored());
            }
        }

        [Fact]
        public void AMailRequestedWhileASentMailIsAnalysedRunsAfterIt()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                string sent = MailboxStore.Mailbox.Hex("Sent Items/s1.eml"), shown = MailboxStore.Mailbox.Hex("Inbox/a2.eml");
                run.Start();
                // Both requests are sent before any response is read, so the second arrives while
                // the first is still running.
                client.Send("RQ0501", sent, run.Box.Mailbox.StoreID);
                client.Send("RQ05", shown, run.Box.Mailbox.StoreID);
                // The sent mail's run ends as itself, then the shown mail's run goes.
                Assert.Equal("AutoSend", ((object[])client.Next("RP06").CommondParas)[0]);
                client.Next("RP07");
                client.Next("RP07");
                // Both sides are sorted because the database's row order is not checked.
                Assert.Equal(new[] { sent, shown }.OrderBy(x => x), run.Stored().OrderBy(x => x));
            }
        }

        [Fact]
        public void APausedAnalysisStaysPausedWhenAMonitorRequestComes()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                // Twenty more mails, so that the pause comes while the analysis goes on.
                for (int i = 0; i < 20; i++) run.Mail("Inbox", "p" + i, "Alice <alice@client.example>", "Me <me@home.example>", "Note " + i, "Wed, 3 Jun 2026 09:00:00 +0000", "BQIDBAUGBwgJCgsMDQ4PEBESEx" + (char)('A' + i) + "V");
                run.Start();
                client.Send("RQ03");
                client.Next("RPF0102");
                client.Send("RQ06");
                client.Next("RP12");
                // A sent mail's run goes on during the pause; the full analysis waits for RQ07.
                client.Send("RQ0501", MailboxStore.Mailbox.Hex("Sent Items/s1.eml"), run.Box.Mailbox.StoreID);
                Assert.Equal("AutoSend", ((object[])client.Next("RP06").CommondParas)[0]);
                // After two seconds with the full analysis paused, no further RP06 may have
                // arrived; only after RQ07 does its RP06 come.
                System.Threading.Thread.Sleep(2000);
                Assert.Empty(client.All("RP06"));
                client.Send("RQ07");
                Assert.Equal("FullAnalyze", ((object[])client.Next("RP06").CommondParas)[0]);
            }
        }

        [Fact]
        public void NewMailsListedForAnalysisAreStoredAndTakenOffTheList()
        {
            using (var run = new ServiceRun())
            using (var client = new TestClient())
            {
                string entry = run.Mail("Inbox", "n1", "Carol <carol@client.example>", "Me <me@home.example>", "New order", "Wed, 3 Jun 2026 09:00:00 +0000", "AwIDBAUGBwgJCgsMDQ4PEBESExQV");
                // The mail is put on the new-mail list before the service starts, and
                // ReadNewEmails must return nothing once the service has handled it.
                RegisterUtils.AddNewMail(entry, run.Box.Mailbox.StoreID);
                run.Start();
                client.Send("RQ0500", entry, run.Box.Mailbox.StoreID);
                string[] stored = (string[])client.Next("RP0500").CommondParas;
                Assert.Equal(entry, stored[1]);
                Assert.Equal("AutoReceived", ((object[])client.Next("RP06").CommondParas)[0]);
                Assert.Equal(new[] { entry }, run.Stored());
                Assert.Empty(ProjectUtils.ReadNewEmails());
            }
        }

        /// <summary>
        /// string.Format fills {0} and {1} only in the /O case, with a2's EntryID and the StoreID;
        /// the other argument strings have no placeholders and pass through unchanged.
        /// </summary>
        [Theory]
        [InlineData("/S", 4)]
        [InlineData("-S /SC /Top:1", 2)]
        [InlineData("/S /StartEmails:2 /EndEmails:3", 2)]
        [InlineData("/DS", 4)]
        [InlineData("/FS", 4)]
        [InlineData("/O /EID:{0} /SID:{1}", 1)]
        public void CommandLineModesStoreTheirMails(string args, int stored)
        {
            using (var run = new ServiceRun())
            {
                Process p = run.Start(string.Format(args, MailboxStore.Mailbox.Hex("Inbox/a2.eml"), run.Box.Mailbox.StoreID));
                // Each command-line mode must end on its own within 60 seconds; the stored count
                // is read only after that.
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(stored, run.Stored().Length);
            }
        }

        [Fact]
        public void AReplyIsScoredAlikeWhicheverMailIsAnalysedFirst()
        {
            // A fresh ServiceRun for each order, so the second pass starts with its own database.
            // Each mail is analysed by a separate /O process run that must exit before the next
            // starts.
            foreach (bool receivedFirst in new[] { true, false })
                using (var run = new ServiceRun())
                {
                    // A received mail and the reply sent 12 hours later; the reply's Thread-Index adds 5 bytes to the received mail's.
                    string received = run.Mail("Inbox", "c1", "Carol <carol@client.example>", "Me <me@home.example>", "Price list", "Wed, 3 Jun 2026 08:00:00 +0000", "AwIDBAUGBwgJCgsMDQ4PEBESExQVFg==");
                    string reply = run.Mail("Sent Items", "c2", "Me <me@home.example>", "Carol <carol@client.example>", "RE: Price list", "Wed, 3 Jun 2026 20:00:00 +0000", "AwIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGRob");
                    foreach (string entry in receivedFirst ? new[] { received, reply } : new[] { reply, received })
                        Assert.True(run.Start("/O /EID:" + entry + " /SID:" + run.Box.Mailbox.StoreID).WaitForExit(60000));
                    // Rule 2 for the sent mail, rule 5 (a reply within a day) for the pair, which leaves the received mail unreplied.
                    Assert.Equal(new long[] { 2, 5 }, run.Query("SELECT EventID FROM EmailAddrPoint ORDER BY EventID").Select(Convert.ToInt64));
                    // The one row with EmailType 0 must have isReplied 0 in both orders.
                    Assert.Equal(0L, Convert.ToInt64(run.Query("SELECT isReplied FROM Email WHERE EmailType = 0").Single()));
                }
        }

        [Fact]
        public void EachLaterReplyIsScoredByItsOwnDelay()
        {
            // Replies sent after 12 hours, 30 hours (in no band) and 2 hours, analysed before their mail.
            foreach (string[] order in new[] { new[] { "d12", "d30", "d2" }, new[] { "d30", "d12", "d2" } })
                using (var run = new ServiceRun())
                {
                    string me = "Me <me@home.example>", dan = "Dan <dan@client.example>";
                    string received = run.Mail("Inbox", "d1", dan, me, "Order", "Wed, 3 Jun 2026 08:00:00 +0000", "BAIDBAUGBwgJCgsMDQ4PEBESExQVFg==");
                    var replies = new System.Collections.Generic.Dictionary<string, string> {
                        { "d12", run.Mail("Sent Items", "d12", me, dan, "RE: Order", "Wed, 3 Jun 2026 20:00:00 +0000", "BAIDBAUGBwgJCgsMDQ4PEBESExQVFhcYGRob") },
                        { "d30", run.Mail("Sent Items", "d30", me, dan, "RE: Order", "Thu, 4 Jun 2026 14:00:00 +0000", "BAIDBAUGBwgJCgsMDQ4PEBESExQVFicYGRob") },
                        { "d2", run.Mail("Sent Items", "d2", me, dan, "RE: Order", "Wed, 3 Jun 2026 10:00:00 +0000", "BAIDBAUGBwgJCgsMDQ4PEBESExQVFjcYGRob") } };
                    // The replies go first, in the listed order, and the received mail comes last.
                    // The two orders differ only in which of the 12-hour and 30-hour replies is
                    // analysed first.
                    foreach (string entry in order.Select(r => replies[r]).Concat(new[] { received }))
                        Assert.True(run.Start("/O /EID:" + entry + " /SID:" + run.Box.Mailbox.StoreID).WaitForExit(60000));
                    // Rule 2 for each sent mail, rule 5 for the 12-hour reply, rule 3 for the 2-hour one.
                    Assert.Equal(new long[] { 2, 2, 2, 3, 5 }, run.Query("SELECT EventID FROM EmailAddrPoint ORDER BY EventID").Select(Convert.ToInt64));
                }
        }
    }
}
