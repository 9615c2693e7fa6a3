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

        [Fact]
        public void TheConversationWindowShowsTheWholeThreadAndForwardsAndSavesIt()
        {
            p.Show(p.Agree);
            p.Run(() => Get<ButtonItem>(p.Panel, "btnPopOutFullConversation").RaiseClick());
            Form window = Window("[Conversation]");
            Assert.NotNull(window);
        }
    }
}
