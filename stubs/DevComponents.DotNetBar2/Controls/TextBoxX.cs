// Stand-in for DevComponents.DotNetBar2: DevComponents.DotNetBar.Controls.TextBoxX, a TextBox with
// custom buttons at its right end that raise ButtonCustomClick / ButtonCustom2Click.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// InputButtonSettings wraps a plain Windows Forms Button that is docked inside the box.
    /// DotNetBar's TextBoxX instead draws its custom buttons itself.
    /// </summary>
    public class InputButtonSettings
    {
        private readonly Button button;
        private bool visible;

        internal InputButtonSettings(Button button)
        {
            this.button = button;
            button.Visible = false;
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; button.Visible = value; }
        }

        public string Text
        {
            get { return button.Text; }
            set { button.Text = value; }
        }

        public System.Drawing.Image Image
        {
            get { return button.Image; }
            set { button.Image = value; }
        }
    }

    public class TextBoxX : TextBox
    {
        public TextBoxX()
        {
            ButtonCustom = new InputButtonSettings(AddButton((s, e) => ButtonCustomClick?.Invoke(this, e)));
            ButtonCustom2 = new InputButtonSettings(AddButton((s, e) => ButtonCustom2Click?.Invoke(this, e)));
        }

        /// <summary>
        /// Border is only stored, and nothing paints it here, unlike DotNetBar's TextBoxX, which
        /// draws the border it describes.
        /// </summary>
        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; }
        public InputButtonSettings ButtonCustom2 { get; }
        public event EventHandler ButtonCustomClick;
        public event EventHandler ButtonCustom2Click;

        /// <summary>The hint an empty box shows (kept; Windows Forms' TextBox draws none).</summary>
        public string WatermarkText { get; set; }
        /// <summary>
        /// WatermarkFont and WatermarkEnabled are only stored, like the watermark text. DotNetBar's
        /// TextBoxX uses them to draw its watermark.
        /// </summary>
        public System.Drawing.Font WatermarkFont { get; set; }
        public bool WatermarkEnabled { get; set; } = true;

        private Button AddButton(EventHandler click)
        {
            var button = new Button { Dock = DockStyle.Right, Width = 24, Cursor = Cursors.Default, TabStop = false };
            button.Click += click;
            Controls.Add(button);
            return button;
        }
    }
}
