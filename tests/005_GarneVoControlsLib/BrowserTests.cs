/*
 * Exercises the two conversation browser controls by hosting each in a shown form through
 * GridHelper.Show and acting on their inner controls. Protected handlers such as
 * OnMouseDoubleClick and OnNavigating are called through Raise by reflection, so events fire
 * without real input. The text test covers search hits, open and delete requests and RTF loading;
 * the HTML test covers navigation URIs turning into AEM and attachment events.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarneVo.ControlsLib.ConversationBrowser;
using Xunit;

namespace Tests
{
    public class BrowserTests
    {
        /// <summary>
        /// Finds a non-public instance method by name whose one parameter matches the runtime type
        /// of e, then calls it on the control; if no method matches, GetMethod returns null and the
        /// call fails with NullReferenceException.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void TextBrowserShowsTheLicencePageFindsEachHitAndRaisesOpenAndDelete()
        {
            var browser = new ConversationTextBrowser();
            using (Form form = GridHelper.Show(browser))
            {
                RichTextBox text = form.Controls.Find("richTextBoxMailTextBody", true).OfType<RichTextBox>().Single();
                browser.Rest();
                Assert.Contains("not activated", text.Text);

                browser.Load("Plan: meet Ann. Then plan the trip.");
                browser.IsConversation = true;
                browser.SearchToolsBarVisible = true;
                TextBox box = GridHelper.SearchBox(browser);
                box.Text = "plan";
                Button search = box.Controls.OfType<Button>().First();
                search.PerformClick();
                // Matching ignores case: the first click lands on "Plan" at index 0, and the
                // second moves on to "plan" at 21, since "Plan: meet Ann. Then " is 21 characters.
                Assert.Equal(0, text.SelectionStart);
                search.PerformClick();
                Assert.Equal(21, text.SelectionStart);
                Assert.Equal("plan", text.SelectedText);

                int opened = 0, deleted = 0;
                browser.RequestOpenConversation += s => opened++;
                browser.RequestDelConversation += s => deleted++;
                Raise(text, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                ContextMenuStrip menu = text.ContextMenuStrip;
                // The menu is shown so its delete item is live; that item is then found by its
                // Name among the top-level items.
                menu.Show(text, 5, 5);
                GridHelper.Pump();
                menu.Items.Cast<ToolStripItem>().First(i => i.Name == "delConversationToolStripMenuItem").PerformClick();
                menu.Close();
                Assert.Equal(1, opened);
                Assert.Equal(1, deleted);

                // A GUID keeps the temporary file name unique, and the file is deleted right after
                // LoadFTFFile, so the check also shows the file was read by then.
                string rtf = Path.Combine(Path.GetTempPath(), "noreplies-" + Guid.NewGuid().ToString("N") + ".rtf");
                File.WriteAllText(rtf, @"{\rtf1\ansi No replies yet.\par}");
                browser.LoadFTFFile(rtf);
                File.Delete(rtf);
                // Trim drops the line break that the closing \par adds.
                Assert.Equal("No replies yet.", text.Text.Trim());
            }
        }

        [Fact]
        public void HtmlBrowserTurnsClicksInThePageIntoAemAndAttachmentRequests()
        {
            var browser = new ConversationHtmlBrowser();
            using (Form form = GridHelper.Show(browser))
            {
                // The inner WebBrowser is private, so it is read from its field by reflection to
                // reach its navigation handler.
                var web = (WebBrowser)typeof(ConversationHtmlBrowser).GetField("webBrowserMailHtmlBody", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(browser);
                browser.FromName = "Ann";
                browser.Subject = "Budget";
                Label header = browser.Controls.OfType<Label>().Single();
                Assert.True(header.Visible);
                Assert.Contains("Budget", header.Text);

                AemSubjectClickEventArgs aem = null;
                AttachmentClickEventArgs attachment = null;
                browser.AemSubjectClick += (s, e) => aem = e;
                browser.AttachmentClick += (s, e) => attachment = e;
                // An outlook: URI acts as an AEM subject link: the part after the scheme comes
                // back as EntryID, and the navigation is cancelled so the page stays put.
                var click = new WebBrowserNavigatingEventArgs(new Uri("outlook:00000000ABCDEF"), "");
                Raise(web, "OnNavigating", click);
                Assert.Equal("00000000ABCDEF", aem.EntryID);
                Assert.True(click.Cancel);
                // A cid: URI comes back as an attachment click carrying the part after the scheme
                // as Md5.
                Raise(web, "OnNavigating", new WebBrowserNavigatingEventArgs(new Uri("cid:9e107d9d372bb6826bd81d3542a419d6"), ""));
                Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", attachment.Md5);
                // URIs with schemes other than outlook: and cid: are expected to be cancelled too.
                var other = new WebBrowserNavigatingEventArgs(new Uri("file:///etc/passwd"), "");
                Raise(web, "OnNavigating", other);
                Assert.True(other.Cancel);

                // Mono's WebBrowser has no engine here: navigations show nothing and raise no DocumentCompleted.
                browser.Rest(true);
                // Nothing is asserted after these two calls; they need only run without throwing.
                browser.Load(Path.Combine(Path.GetTempPath(), "conversation.htm"), "3");
            }
        }
    }
}
