/*
 * Hosts a control in a docked, shown form and fakes user input on DevComponents AdvTree grids by
 * calling their protected mouse handlers through reflection. Each action ends in Pump, so queued
 * Windows messages run before the caller checks results. Click and Menu find the target row's y
 * with RowY, and Menu searches nested menus through All.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;

namespace Tests
{
    /// <summary>Shows a control in a form and drives it with the mouse and keyboard events a user would cause.</summary>
    internal static class GridHelper
    {
        /// <summary>
        /// Docking fills the form so the control gets the form's size; the form is shown and pumped
        /// so handles and layout exist before tests read rows.
        /// </summary>
        internal static Form Show(Control control, int width = 600, int height = 300)
        {
            var form = new Form { Width = width, Height = height };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Pump();
            return form;
        }

        internal static void Pump()
        {
            // Ten rounds is a fixed count; work queued after them is not waited for.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
            }
        }

        internal static AdvTree Tree(Control grid)
        {
            // Returns the single AdvTree child, or throws with a message listing the grid type,
            // child count, disposed flag and child type names; more than one AdvTree also throws,
            // from SingleOrDefault.
            return grid.Controls.OfType<AdvTree>().SingleOrDefault() ?? throw new InvalidOperationException(grid.GetType() + " " + grid.Controls.Count + " " + grid.IsDisposed + string.Join(",", grid.Controls.Cast<Control>().Select(c => c.GetType().FullName)));
        }

        internal static TextBox SearchBox(Control grid)
        {
            // Both the DotNetBar Bar and its TextBox must be the only ones of their type, or
            // Single throws.
            return grid.Controls.OfType<DevComponents.DotNetBar.Bar>().Single().Controls.OfType<TextBox>().Single();
        }

        /// <summary>The y of a row, found by asking the tree which node lies under each y.</summary>
        private static int RowY(AdvTree tree, Node node)
        {
            // Scans from the top, so the result is the first y that maps to the node, moved 3
            // pixels into the row; a node not shown within the tree's height throws.
            for (int y = 0; y < tree.Height; y++)
            {
                if (tree.GetNodeAt(y) == node)
                {
                    return y + 3;
                }
            }
            throw new InvalidOperationException("row not shown: " + node.Text);
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        internal static void Click(AdvTree tree, Node node, MouseButtons button = MouseButtons.Left, int clicks = 1)
        {
            // One event object at x 40 serves all three calls, in the down, up, click order a real
            // click produces; any clicks value other than 2 ends in OnMouseClick.
            var e = new MouseEventArgs(button, clicks, 40, RowY(tree, node), 0);
            Raise(tree, "OnMouseDown", e);
            Raise(tree, "OnMouseUp", e);
            Raise(tree, clicks == 2 ? "OnMouseDoubleClick" : "OnMouseClick", e);
            Pump();
        }

        internal static void ClickHeader(AdvTree tree, int x)
        {
            // Only a mouse-down at y 3 is sent, inside the column header; x picks the column.
            var e = new MouseEventArgs(MouseButtons.Left, 1, x, 3, 0);
            Raise(tree, "OnMouseDown", e);
            Pump();
        }

        /// <summary>Right-clicks the row, opens the grid's menu there and clicks the item with this text.</summary>
        internal static void Menu(AdvTree tree, Node node, string text)
        {
            // The right-click comes first so the row is selected before the menu opens for it.
            Click(tree, node, MouseButtons.Right);
            ContextMenuStrip menu = tree.ContextMenuStrip;
            menu.Show(tree, 40, RowY(tree, node));
            Pump();
            // Matching on Name or Text lets callers pass either a designer name or the caption
            // with its & mnemonic; All also searches submenus.
            ToolStripItem item = All(menu.Items).First(i => i.Name == text || i.Text == text);
            // PerformClick does nothing on a disabled item, so this check turns a silent no-op
            // into a clear failure.
            Assert(item.Enabled, text + " is disabled");
            item.PerformClick();
            menu.Close();
            Pump();
        }

        private static System.Collections.Generic.IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            // Depth-first: each item is yielded before the contents of its drop-down, and only
            // ToolStripMenuItem items are descended into.
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripMenuItem menuItem)
                {
                    foreach (ToolStripItem sub in All(menuItem.DropDownItems))
                    {
                        yield return sub;
                    }
                }
            }
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
