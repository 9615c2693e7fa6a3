// Stand-in for DevComponents.DotNetBar2: DevComponents.DotNetBar.Controls.ListViewEx, a ListView with a border style.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }
}
