/*
 * Edits a semicolon-separated word list: the constructor splits it into the list box, and a
 * double-click or the Add button removes items. OK joins the remaining items back into exclWords,
 * while Cancel closes and leaves exclWords as it was passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Homework
{
    public partial class Exclusions : Form
    {
        public string exclWords;


        public Exclusions(string exl)
        {
            exclWords = exl;
            InitializeComponent();

            lstExclusions.Items.Clear();
            // Empty entries are dropped, so "a;;b;" shows two items.
            lstExclusions.Items.AddRange(exl.Split(new char[]{ ';'}, StringSplitOptions.RemoveEmptyEntries));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<string> words = new List<string>();
            foreach (object o in lstExclusions.Items)
                words.Add(o.ToString());
            exclWords = string.Join(";", words.ToArray());
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lstExclusions_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 2)
                lstExclusions.Items.Remove(lstExclusions.SelectedItem);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ListBox.SelectedObjectCollection sel = this.lstExclusions.SelectedItems;
            // Removing an item also shrinks SelectedItems, so walking from the end keeps the
            // remaining indexes valid.
            for (int i = sel.Count - 1; i >= 0; i--)
                lstExclusions.Items.Remove(sel[i]);
        }
    }
}
