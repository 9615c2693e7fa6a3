/*
 * Builds a filter text box on a bar docked above a grid, plus a loading label centred in the grid,
 * and reports keywords through Search for the grid to filter by. Every text change raises Search
 * except while Rest clears the box. So clearing by the cross button or by hiding the bar also
 * raises Search with an empty keyword. The owner passes its keyboard hook calls to KeyboardProc so
 * that Backspace reaches the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GarneVo.Utils;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// The search bar and the loading label of the related-email and attachment grids, as the participant grid has
    /// them: typing filters (empty text reloads everything), the search button filters, the cross button clears.
    /// </summary>
    internal sealed class GridSearchBar
    {
        internal readonly Bar Bar = new Bar();
        internal readonly TextBoxItem Box = new TextBoxItem();
        internal readonly Label Loading = new Label();
        private readonly Control grid;
        /// <summary>
        /// Set only for the span of Rest, so TextChanged does not raise Search.
        /// </summary>
        private bool isRestConditions;
        /// <summary>
        /// Tracks focus for KeyboardProc, which acts only while the box has it.
        /// </summary>
        private bool isFocused;

        /// <summary>Raised with the keyword to filter by; an empty keyword means show everything.</summary>
        internal event Action<string> Search;

        internal GridSearchBar(UserControl owner, Control grid)
        {
            this.grid = grid;
            Box.ButtonCustom.Image = Properties.Resources.search;
            Box.ButtonCustom.Visible = true;
            Box.ButtonCustom2.Image = Properties.Resources.cross;
            Box.MaxLength = 20;
            Box.Stretch = true;
            Box.WatermarkText = "Input Search Text";
            Box.TextBox.TabStop = true;
            Box.TextBox.TextChanged += TextChanged;
            Box.ButtonCustomClick += (s, e) =>
            {
                // The search button shows a prompt for an empty box instead of raising Search; an
                // empty keyword comes only from text changes.
                if (string.IsNullOrEmpty(Box.TextBox.Text))
                {
                    MessageBoxEx.Show(ResourceUtils.GetMessage("message025"), ResourceUtils.GetMessage("prompt"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Search?.Invoke(Box.TextBox.Text);
            };
            // Emptying the text goes through TextChanged, which raises Search with an empty
            // keyword; the focus then returns to the grid.
            Box.ButtonCustom2Click += (s, e) => { Box.TextBox.Text = string.Empty; grid.Focus(); };
            Box.GotFocus += (s, e) => isFocused = true;
            Box.LostFocus += (s, e) => isFocused = false;
            Bar.Dock = DockStyle.Top;
            Bar.Font = new Font("Tahoma", 8.25F);
            Bar.Size = new Size(446, 23);
            Bar.Stretch = true;
            Bar.Style = eDotNetBarStyle.Office2007;
            Bar.TabStop = false;
            Bar.Visible = false;
            Bar.Items.Add(Box);
            Loading.AutoEllipsis = true;
            Loading.BackColor = Color.Transparent;
            Loading.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold);
            Loading.ForeColor = Color.FromArgb(0, 64, 0);
            Loading.Image = Properties.Resources.loading;
            Loading.Size = new Size(88, 93);
            Loading.Text = "\r\n\r\n\r\n\r\nLoading...";
            Loading.TextAlign = ContentAlignment.MiddleCenter;
            Loading.Visible = false;
            grid.Controls.Add(Loading);
            // Recentres on each resize: a 300 by 200 grid puts the 88 by 93 label at 106, 53.
            // Before the first resize the label keeps its default place.
            grid.SizeChanged += (s, e) => Loading.Location = new Point((grid.Width - Loading.Width) / 2, (grid.Height - Loading.Height) / 2);
            owner.Controls.Add(Bar);
            // Puts the grid in front of the bar. WinForms docks controls from the back of the
            // z-order, so the bar claims its top strip before the grid is laid out.
            owner.Controls.SetChildIndex(Bar, 0);
            owner.Controls.SetChildIndex(grid, 0);
        }

        /// <summary>Hiding the bar clears the keyword, which shows everything again.</summary>
        internal bool Visible
        {
            get { return Bar.Visible; }
            set
            {
                // Clears the box only when the bar goes from shown to hidden, so Search with an
                // empty keyword is raised once.
                if (!value && Bar.Visible)
                {
                    Box.TextBox.Text = string.Empty;
                }
                Bar.Visible = value;
            }
        }

        /// <summary>Clears the keyword without filtering or reloading.</summary>
        internal void Rest()
        {
            isRestConditions = true;
            Box.TextBox.Text = string.Empty;
            isRestConditions = false;
        }

        private void TextChanged(object sender, EventArgs e)
        {
            bool empty = string.IsNullOrEmpty(Box.TextBox.Text);
            Box.ButtonCustom2.Visible = !empty;
            Box.ButtonCustom.Visible = empty;
            if (!isRestConditions)
            {
                Search?.Invoke(Box.TextBox.Text);
            }
        }

        /// <summary>The keyboard hook's Backspace, re-sent to the search box while it has the focus.</summary>
        internal int KeyboardProc(bool isShift, bool isCtrl, int nCode, int wParam, int lParam)
        {
            // Acts only for nCode 0, Backspace and exactly these two lParam values while the box
            // has the focus. It returns 1 after re-sending the key to the box as WM_CHAR, and 0
            // otherwise.
            if (nCode == 0 && isFocused && wParam == (int)Keys.Back && (lParam == 0x000E0001 || lParam == 0x400E0001))
            {
                SafeNativeMethods.SendMessage(Box.TextBox.Handle, Win32Hook.WM_CHAR, new IntPtr(wParam), new IntPtr(lParam));
                return 1;
            }
            return 0;
        }
    }
}
