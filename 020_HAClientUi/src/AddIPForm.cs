/*
 * Lets the user choose up to two IP addresses for one network adapter from a checkbox list.
 * SetMacAddress loads the adapter's current addresses. SetSelectIP checks the addresses already in
 * use or appends them. The Add button appends typed addresses tagged "Temp", and the ItemCheck
 * handler drops those rows as soon as they are unchecked. Ok copies every checked row into
 * iPSubnetList with the default mask, which the caller reads through GetIPSubnetList.
 * SetMacAddress should run before SetSelectIP, because SetSelectIP only checks rows that already
 * exist and adds its own rows otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using HAUtility;
using HAUtility.Network;

namespace HAClientUi
{
    public partial class AddIPForm : Form
    {
        public AddIPForm()
        {
            InitializeComponent();
            InitForm();
        }

        public void InitForm()
        {
            // -----------------------------------------------------
            // InitListView
            listViewlIPAdd_IPList.Columns.Add("IP Address");
            listViewlIPAdd_IPList.Columns[0].Width = listViewlIPAdd_IPList.Width - 18;
        }

        public void SetMacAddress(string mac)
        {
            Dictionary<string, List<string>> dicIPList;
            // The result is a dictionary keyed by MAC, so the same mac string picks this adapter's
            // list. A failed call, a missing key or a null list leaves the list empty.
            if (NetworkConfigurator.GetIPAddressList(mac, out dicIPList) == false)
            {
                return;
            }

            // Search : Mac
            List<string> lstIPList = null;
            if (dicIPList.TryGetValue(mac, out lstIPList) == false || lstIPList == null) return;
            foreach (string ip in lstIPList)
            {
                // AddListView
                listViewlIPAdd_IPList.Items.Add(ip);
            }
        }
        public void SetSelectIP(string ipArray, string subnetArray)
        {
            // Parsing Param
            string[] splitIPList = ipArray.Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());
            
            foreach (string ip in splitIPList)
            {
                // empty check
                if (string.IsNullOrEmpty(ip)) continue;

                // Search & Set Check
                bool bExit = false;
                foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
                {
                    if (string.Compare(l.Text, ip) != 0) continue;

                    // Is Exist
                    bExit = true;
                    l.Checked = true;
                }

                // If is not Exist, Case Add
                if(!bExit)
                {
                    ListViewItem lvItem = new ListViewItem(ip);
                    lvItem.Checked = true;
                    // An empty Tag, unlike "Temp", keeps this row in the list if it is later
                    // unchecked.
                    lvItem.Tag = "";
                    listViewlIPAdd_IPList.Items.Add(lvItem);
                }
            }
        }

        private bool DuplicateCheck(string ip)
        {
            foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
            {
                if (string.Compare(l.Text, ip) != 0) continue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false once two or more rows are checked, so an Add click cannot push the checked
        /// count past maxIpCount.
        /// </summary>
        private bool CheckCountCheck()
        {
            int i = 0;
            foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
            {
                if (l.Checked == false) continue;

                ++i;
            }

            if (i >= maxIpCount)
            {
                return false;
            }

            return true;
        }
        private bool InvaliedIP(string ip)
        {
            string[] splitIp = ip.Split('.');

            if (splitIp.Length != 4) return false;

            int result;
            foreach (string offset in splitIp)
            {
                if (!int.TryParse(offset, out result)) return false;

                if (result < 0 || result > 255) return false;
            }
            return true;
        }

        /// <summary>
        /// Checks run in order: format, then duplicate, then the checked-row cap. The first failure
        /// shows a message and adds nothing.
        /// </summary>
        private void buttonlIPAdd_Add_Click(object sender, EventArgs e)
        {
            // Insert Validation
            if (InvaliedIP(this.maskedTextBoxlIPAdd_IP.Text) == false)
            {
                MessageBox.Show("Invalid IP Address Format");
                return;
            }

            if (DuplicateCheck(this.maskedTextBoxlIPAdd_IP.Text))
            {
                MessageBox.Show("Duplicate IP");
                return;
            }


            // Check Count Check.
            if (CheckCountCheck() == false)
            {
                MessageBox.Show("Possible to select the two IP.");
                return;
            }
            
            // Make Temp IP
            ListViewItem lvItem = new ListViewItem(this.maskedTextBoxlIPAdd_IP.Text);
            lvItem.Checked = true;
            // The "Temp" tag is what lets the ItemCheck handler remove this row once it is
            // unchecked.
            lvItem.Tag = "Temp";

            // Add Temp IP
            listViewlIPAdd_IPList.Items.Add(lvItem);
        }
        private void buttonlIPAdd_Ok_Click(object sender, EventArgs e)
        {
            // Foreach Checked Item
            foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
            {
                if (l.Checked == false) continue;

                // No mask is entered in this form, so every checked address gets
                // HAEnvironment.DEFAULT_SUBNET_MASK.
                KeyValuePair<string, string> ipSubnet = new KeyValuePair<string, string>(l.Text, HAEnvironment.DEFAULT_SUBNET_MASK);
                iPSubnetList.Add(ipSubnet);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void buttonlIPAdd_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private IPSubnetList iPSubnetList = new IPSubnetList();
        public IPSubnetList GetIPSubnetList()
        {
            return this.iPSubnetList;
        }

        private readonly int maxIpCount = 2;

        private void listViewlIPAdd_IPList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                // Check Checked Count
                int i = 0;
                // During ItemCheck the row being changed still reports its old state, so this
                // counts only the other checked rows. With two already checked, a third check is
                // turned back to Unchecked.
                foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
                {
                    if (l.Checked == false) continue;

                    ++i;
                }

                if (i >= maxIpCount)
                {
                    MessageBox.Show("Possible to select the two IP.");
                    e.NewValue = CheckState.Unchecked;
                    return;
                }
            }
            else
            {
                if (string.Compare((string)listViewlIPAdd_IPList.Items[e.Index].Tag, "Temp") == 0)
                {
                    ListViewItem tempItem = listViewlIPAdd_IPList.Items[e.Index];
                    // Removal is posted with BeginInvoke so it runs after this ItemCheck event
                    // finishes, instead of changing Items while the event for that row is still in
                    // progress.
                    this.BeginInvoke((MethodInvoker)delegate { listViewlIPAdd_IPList.Items.Remove(tempItem); });
                }
            }
        }
    }
}
