/*
 * Tests the participant grid's row order, its linked synopsis cell, tooltips, search and request
 * events. Person builds an Outlook participant with one SMTP address and any number of active
 * mobile numbers. Loaded fills a grid with three people: Bob has an AEM, Carl is in the active set
 * and only Alice has a mobile, so each test can tell the ordering rules and the copy actions
 * apart.
 */
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using GarneVo.ControlsLib.GridControls;
using GarneVo.DataSource;
using Xunit;

namespace Tests
{
    public class ParticipantGridTests
    {
        internal static Participant Person(string id, string name, string address, params string[] mobiles)
        {
            var p = new Participant { ID = id, Name = name, DisplayName = name, ParticipantType = Participant.ParticipantTypes.Outlook,
                Emails = new ParticipantEmailAddressCollection(), Telephones = new ParticipantTelCollection() };
            p.Emails.AddSample(new ParticipantEmailAddress { Address = address, AddressType = ParticipantEmailAddress.ParticipantEmailAddressTypes.SMTP });
            foreach (string mobile in mobiles)
            {
                p.Telephones.AddSample(new ParticipantTel { TelNumber = mobile, TelClass = ParticipantTel.ParticipantTelClass.Mobile, TelStatus = ParticipantTel.ParticipantStatus.Active });
            }
            return p;
        }

        private static ParticipantAdvTreeGrid Loaded(out Form form)
        {
            var grid = new ParticipantAdvTreeGrid();
            form = GridHelper.Show(grid);
            Participant alice = Person("1", "Alice Able", "alice@a.com", "555-1"), bob = Person("2", "Bob Baker", "bob@b.com"), carl = Person("3", "Carl Cook", "carl@c.com");
            grid.RealParticipants = new ParticipantCollection { alice, bob, carl };
            // The AEM carries Bob's name and address, a synopsis with a line break, and a date
            // kept as text that reappears in his tooltip.
            grid.RealAems = new AEMCollection { new AEM { sendName = "Bob Baker", sendEmailAddress = "bob@b.com", ContentSynopsis = "Let us meet\r\non Monday", AemIndex = 2, RelatedEmailEntryID = "E2", sendEmailDate = "2024-01-02 10:00" } };
            grid.ActiveParticipants = new ParticipantCollection { carl };
            grid.LoadParticipants();
            GridHelper.Pump();
            return grid;
        }

        [Fact]
        public void ParticipantsShowWithSynopsisFirstTheirTooltipsAndTheAemLinkJumps()
        {
            ParticipantAdvTreeGrid grid = Loaded(out Form form);
            using (form)
            {
                AdvTree tree = GridHelper.Tree(grid);
                // The one with an AEM first, then the active one, then the rest.
                Assert.Equal(new[] { "Bob Baker", "Carl Cook", "Alice Able" }, grid.Nodes.Cast<Node>().Select(n => n.Text));
                // Only the active participant, Carl, gets image index 1.
                Assert.Equal(new[] { 0, 1, 0 }, grid.Nodes.Cast<Node>().Select(n => n.ImageIndex));
                // The synopsis shows as a LinkLabel hosted in cell 1 and parented to the tree; its
                // line break comes out as spaces, keeping the link on one line.
                var link = (LinkLabel)grid.Nodes[0].Cells[1].HostedControl;
                Assert.Equal("Let us meet   on Monday", link.Text);
                Assert.True(link.Visible);
                Assert.Same(tree, link.Parent);

                // Environment.NewLine is folded to \r\n so the comparison holds on any platform;
                // Alice's tip is her name, a blank line, her address, then her mobile.
                string tip = GetTip(grid, grid.Nodes[2]);
                Assert.Equal("Alice Able\r\n\r\nalice@a.com\r\nMobile: 555-1", tip.Replace(System.Environment.NewLine, "\r\n"));
                Assert.Contains("2024-01-02 10:00", GetTip(grid, grid.Nodes[0]));

                int aem = -1;
                grid.GotoAEMClick += (s, e) => aem = e.AemIndex;
                // OnLinkClicked is protected, so it is invoked by reflection with the label's
                // first link to act as a user click.
                typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                Assert.Equal(2, aem);
            }
        }

        private static string GetTip(ParticipantAdvTreeGrid grid, Node node)
        {
            // The tooltip component is a private field; GetSuperTooltip returns the tip set for
            // that node, and PlainText gives its text without formatting.
            var field = typeof(ParticipantAdvTreeGrid).GetField("superTooltipParticipantsWithLink", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return ((DevComponents.DotNetBar.SuperTooltip)field.GetValue(grid)).GetSuperTooltip(node).PlainText;
        }

        [Fact]
        public void WithoutAnActiveSetTheSynopsisRowComesFirstAndTheOthersFollow()
        {
            var grid = new ParticipantAdvTreeGrid();
            using (Form form = GridHelper.Show(grid))
            {
                grid.RealParticipants = new ParticipantCollection { Person("1", "Alice Able", "alice@a.com"), Person("2", "Bob Baker", "bob@b.com"), Person("3", "Carl Cook", "carl@c.com") };
                grid.RealAems = new AEMCollection { new AEM { sendName = "Bob Baker", sendEmailAddress = "bob@b.com", ContentSynopsis = "Hi", AemIndex = 2, RelatedEmailEntryID = "E2", sendEmailDate = "2024-01-02 10:00" } };
                var shown = new System.Collections.Generic.List<string>();
                // Loading runs inside ModalDialogs.Answer, whose handler records and closes any
                // form it is given; the empty list shows that loading with ActiveParticipants
                // unset opened no dialog.
                ModalDialogs.Answer(() => { grid.LoadParticipants(); GridHelper.Pump(); }, f => { shown.Add(f.Text); f.Close(); });
                Assert.Empty(shown);
                // With no active set, the AEM row leads and the others keep their collection
                // order.
                Assert.Equal(new[] { "Bob Baker", "Alice Able", "Carl Cook" }, grid.Nodes.Cast<Node>().Select(n => n.Text));
            }
        }

        [Fact]
        public void SearchFiltersAndClearingShowsAllAgain()
        {
            ParticipantAdvTreeGrid grid = Loaded(out Form form);
            using (form)
            {
                int searches = 0;
                // Each assignment to the search text counts as one search, so "carl" and the
                // clearing give 2.
                grid.AfterSearch += (s, e) => searches++;
                grid.SearchToolsBarVisible = true;
                GridHelper.SearchBox(grid).Text = "carl";
                Assert.Equal(new[] { "Carl Cook" }, grid.Nodes.Cast<Node>().Select(n => n.Text));
                GridHelper.SearchBox(grid).Text = "";
                Assert.Equal(3, grid.Nodes.Count);
                Assert.Equal(2, searches);
            }
        }

        [Fact]
        public void ClicksAndMenuItemsRaiseTheirRequestsAndCopyPutsAddressesOnTheClipboard()
        {
            ParticipantAdvTreeGrid grid = Loaded(out Form form);
            using (form)
            {
                AdvTree tree = GridHelper.Tree(grid);
                string clicked = null, doubled = null, latest = null, search = null;
                ParticipantCollection send = null;
                grid.ParticipantClick += (s, e) => clicked = e.Participant.Name;
                grid.ParticipantDoubleClick += (s, e) => doubled = e.Participant.Name;
                grid.RequestLatesEmailInConversation += (s, e) => latest = e.EntryID;
                grid.RequestSearchEmailsWithDomain += (s, e) => search = e.Participant.Name;
                grid.RequestSendEmai += (s, e) => send = e.Participants;

                // Rows are Bob, Carl, Alice: a click on Alice raises ParticipantClick and makes
                // her row the current one, and a double-click on Carl raises
                // ParticipantDoubleClick.
                GridHelper.Click(tree, grid.Nodes[2]);
                Assert.Equal("Alice Able", clicked);
                Assert.Same(grid.Nodes[2], grid.CurrentSelectParticipantNode);
                GridHelper.Click(tree, grid.Nodes[1], clicks: 2);
                Assert.Equal("Carl Cook", doubled);

                // These items are found by Name. The latest-email request carries the related
                // entry ID from Bob's AEM, E2, while search and send carry Bob himself.
                GridHelper.Menu(tree, grid.Nodes[0], "menuItemLatesEmailInConversation");
                Assert.Equal("E2", latest);
                GridHelper.Menu(tree, grid.Nodes[0], "menuItemSearchEmailsWithDomain");
                Assert.Equal("Bob Baker", search);
                GridHelper.Menu(tree, grid.Nodes[0], "menuItemSendEmail");
                Assert.Equal("Bob Baker", send.Single().Name);

                // The copy actions write to the system clipboard; Trim allows for a line break
                // around the copied value.
                GridHelper.Menu(tree, grid.Nodes[2], "menuItemCopyPhoneNumber");
                Assert.Equal("555-1", Clipboard.GetText().Trim());
                GridHelper.Menu(tree, grid.Nodes[2], "menuItemCopyEmailAddress");
                Assert.Equal("alice@a.com", Clipboard.GetText().Trim());
            }
        }
    }
}
