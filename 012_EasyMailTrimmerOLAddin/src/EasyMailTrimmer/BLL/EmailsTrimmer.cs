using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using EasyMailTrimmer.Common;
using GarneVo.Utils.Form;
using Microsoft.Win32;
using Redemption;

namespace EasyMailTrimmer.BLL
{
    /// <summary>
    /// The trimming engine. In each conversation (same topic) of the mailbox, a sent mail whose
    /// whole text stands quoted in a later mail of the thread is redundant: it gets the "Redundant
    /// Email" category and the latest mail that quotes it "Retained Email" (in the add-in's
    /// language). Every mail so marked is recorded under HKCU\...\TrimmedEmails\&lt;EntryID&gt;
    /// (value StoreID; a redundant one also RetainedEntryID), which the category cleaner (010)
    /// reads to undo the marks. The trim runs in the background and can be cancelled.
    /// </summary>
    public class EmailsTrimmer
    {
        /// <summary>One trim at a time: false while a trim runs (the caller clears it before
        /// starting), set back when the trim ends.</summary>
        public static bool end = true;

        private BackgroundWorker worker;
        private frmPrepareDataProgressbar progressbar;
        private string workingFolder;

        /// <summary>
        /// Starts the trim in the background and returns at once. workingFolder receives the
        /// trim's list of redundant mails (EasyMailTrimmer.log); showProgress shows a progress
        /// window whose Cancel stops the trim.
        /// </summary>
        public bool TrimEmail(string workingFolder, bool showProgress)
        {
            this.workingFolder = workingFolder;
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            if (showProgress)
            {
                progressbar = new frmPrepareDataProgressbar(PublicClass.GetMessage("trimming"));
                progressbar.RequestCancel += new delegateRequestCancel(CancelBackgroundWorker);
                progressbar.Show();
            }
            worker.RunWorkerAsync();
            return true;
        }

        public void CancelBackgroundWorker()
        {
            if (worker != null && worker.IsBusy)
                worker.CancelAsync();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            end = true;
            if (progressbar != null)
            {
                if (progressbar.InvokeRequired)
                    progressbar.BeginInvoke(new System.Windows.Forms.MethodInvoker(progressbar.Close));
                else
                    progressbar.Close();
            }
            if (e.Error != null)
                EasyMailTrimmerOLAddin.Common.Utils.ShowError(e.Error);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            RDOSession session = new RDOSessionClass();
            session.Logon("", "", false, true, null, false);
            Dictionary<string, string> crashed = PublicClass.ReadCrashEmailList();
            Dictionary<string, List<RDOMail>> threads = new Dictionary<string, List<RDOMail>>(StringComparer.OrdinalIgnoreCase);
            foreach (RDOStore store in session.Stores)
                CollectMails(store.IPMRootFolder, threads, crashed);

            string redundant = PublicClass.GetMessage("RedundantEmail");
            string retained = PublicClass.GetMessage("RetainedEmail");
            using (StreamWriter log = new StreamWriter(Path.Combine(workingFolder, "EasyMailTrimmer.log"), false))
            {
                foreach (List<RDOMail> thread in threads.Values)
                {
                    thread.Sort((a, b) => a.SentOn.CompareTo(b.SentOn));
                    List<string> texts = thread.ConvertAll(m => QuotableText(m.Body));
                    for (int i = 0; i < thread.Count - 1; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        if (texts[i].Length == 0)
                            continue;
                        // A crash while this mail is handled leaves its EntryID for the crash
                        // report at the next start.
                        PublicClass.SetCrashedEmailEntryID(thread[i].EntryID);
                        // The latest mail that quotes it holds it.
                        for (int j = thread.Count - 1; j > i; j--)
                        {
                            if (thread[j].SentOn > thread[i].SentOn && texts[j].Contains(texts[i]))
                            {
                                Mark(thread[i], redundant, retained, thread[j].EntryID);
                                Mark(thread[j], retained, redundant, null);
                                log.WriteLine(thread[i].Subject + "\t" + thread[i].SentOn + "\t" + thread[j].SentOn);
                                break;
                            }
                        }
                        PublicClass.SetCrashedEmailEntryID("");
                    }
                }
            }
            session.Logoff();
        }

        /// <summary>The sent mails of the folder and its subfolders, by conversation topic.</summary>
        private static void CollectMails(RDOFolder folder, Dictionary<string, List<RDOMail>> threads, Dictionary<string, string> crashed)
        {
            foreach (RDOMail mail in folder.Items)
            {
                if (!mail.Sent || !mail.MessageClass.StartsWith("IPM.Note") || crashed.ContainsKey(mail.EntryID))
                    continue;
                List<RDOMail> thread;
                if (!threads.TryGetValue(mail.ConversationTopic, out thread))
                    threads[mail.ConversationTopic] = thread = new List<RDOMail>();
                thread.Add(mail);
            }
            foreach (RDOFolder sub in folder.Folders)
                CollectMails(sub, threads, crashed);
        }

        /// <summary>The text as it stands when quoted: quote marks at line starts dropped, white
        /// space made single spaces.</summary>
        private static string QuotableText(string body)
        {
            string text = Regex.Replace(body ?? "", @"(?m)^[ \t>]+", "");
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>Gives the mail the category (in place of the other one) and records it.</summary>
        private static void Mark(RDOMail mail, string category, string other, string retainedEntryID)
        {
            List<string> categories = new List<string>();
            foreach (string c in (mail.Categories ?? "").Split(','))
            {
                if (c.Trim().Length > 0 && c.Trim() != other)
                    categories.Add(c.Trim());
            }
            if (!categories.Contains(category))
            {
                categories.Add(category);
            }
            string value = string.Join(", ", categories.ToArray());
            if (value != mail.Categories)
            {
                mail.Categories = value;
                mail.Save();
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PublicClass.TrimmedEmailsKey + "\\" + mail.EntryID))
            {
                key.SetValue(PublicClass.Item_StoreID, mail.Store.EntryID);
                if (retainedEntryID != null)
                    key.SetValue(PublicClass.Item_RetainedEntryID, retainedEntryID);
            }
        }
    }
}
