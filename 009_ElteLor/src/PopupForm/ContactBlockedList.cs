/*
 * Builds the blocked-contacts popup from its designer layout, and closing it through buttonX2
 * disposes the form.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace ElteLor.PopupForm
{
    public partial class ContactBlockedList : Office2007Form
    {
        public ContactBlockedList()
        {
            this.InitializeComponent();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
    }
}
