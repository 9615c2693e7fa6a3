// Stand-in for DevComponents.DotNetBar2 (namespace DevComponents.Editors): the item of the editors' combo boxes.
namespace DevComponents.Editors
{
    public class ComboItem
    {
        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
