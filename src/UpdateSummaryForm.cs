/*
 * Shows the names of the updated modules in a sorted list box. When the form is shown, focus moves
 * to the list, and entering the list selects its first item.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;

namespace FSRInstaller
{
    public partial class UpdateSummaryForm : Form
    {
        public UpdateSummaryForm()
        {
            InitializeComponent();
        }

        internal void AddList(List<String> l)
        {
            // Items show in sorted order because the list box has Sorted set.
            foreach (var e in l)
                UpdateSummaryListBox.Items.Add(e);
        }

        private void UpdateSummaryListBox_Enter(object sender, EventArgs e)
        {
            UpdateSummaryListBox.SelectedIndex = 0;
        }

        private void UpdateSummaryForm_Shown(object sender, EventArgs e)
        {
            UpdateSummaryListBox.Focus();
        }
    }
}
