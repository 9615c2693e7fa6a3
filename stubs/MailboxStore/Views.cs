// Stand-in support, no outside product of its own: the windows that the Outlook and Redemption
// stand-ins show for Display() (a mail's window) and PickFolder() (the folder picker).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailboxStore
{
    public static class Views
    {
        /// <summary>A plain window showing the mail's header fields and text.</summary>
        public static Form MailForm(StoredMail mail)
        {
            var f = new Form { Text = (mail.Subject.Length > 0 ? mail.Subject : "Untitled") + " - Message", Size = new Size(640, 480) };
            var box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };
            box.Text = "From: " + mail.SenderName + " <" + mail.SenderEmailAddress + ">\r\nTo: " + mail.To + "\r\nCc: " + mail.CC +
                "\r\nSubject: " + mail.Subject + "\r\nCategories: " + mail.Categories + "\r\n\r\n" + mail.Body.Replace("\r\n", "\n").Replace("\n", "\r\n");
            f.Controls.Add(box);
            return f;
        }

        /// <summary>Lets the user choose a folder of the mailbox; null when cancelled.</summary>
        public static MailFolder PickFolder(Mailbox mailbox, string caption)
        {
            using (var f = new Form { Text = caption ?? "Select Folder", Size = new Size(360, 420), StartPosition = FormStartPosition.CenterScreen })
            {
                var tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var root = new TreeNode(mailbox.Name) { Tag = mailbox.RootFolder };
                Fill(root, mailbox.RootFolder);
                tree.Nodes.Add(root);
                root.Expand();
                f.Controls.Add(tree);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                // Read while the window closes: Mono's tree forgets its selection once the window is hidden.
                MailFolder chosen = null;
                f.FormClosing += (s, e) => chosen = tree.SelectedNode?.Tag as MailFolder;
                return f.ShowDialog() == DialogResult.OK ? chosen : null;
            }
        }

        static void Fill(TreeNode node, MailFolder folder)
        {
            foreach (MailFolder sub in folder.Folders)
            {
                var n = new TreeNode(sub.Name) { Tag = sub };
                Fill(n, sub);
                node.Nodes.Add(n);
            }
        }
    }
}
