// Stand-in for the outside control E2WebBrowser (E2future.Windows): a web browser control. The panel uses only
// what Windows Forms' WebBrowser has (Url, Document, ScrollBarsEnabled, DocumentCompleted), so it is that control.
namespace E2future.Windows
{
    public class E2WebBrowser : System.Windows.Forms.WebBrowser
    {
    }
}
