// Stand-in for the outside control E2WebBrowser (E2future.Windows): a web browser control, here Windows Forms'
// WebBrowser. The panel uses Url, Document, ScrollBarsEnabled and DocumentCompleted. Where the WebBrowser has no
// engine (Mono here) it loads nothing and reports no address, so Url gives the address it was last told to show.
using System;
using System.Windows.Forms;

namespace E2future.Windows
{
    public class E2WebBrowser : WebBrowser
    {
        private Uri url;

        public new Uri Url
        {
            get { return base.Url ?? url; }
            set { url = value; base.Url = value; }
        }
    }
}
