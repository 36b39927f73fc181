/*
 * Lets the user pick one IP address with its subnet mask for an adapter from a two-column checkbox
 * list. SetMacAddress loads the adapter's current address/mask pairs. SetSelectIP checks the pairs
 * already in use or appends them. The Add button appends a typed pair unchecked. The ItemCheck
 * handler allows only one checked row, and Ok copies each checked row's address and mask into
 * iPSubnetList for GetIPSubnetList. Call SetMacAddress before SetSelectIP, since SetSelectIP only
 * checks rows that already exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using HAUtility;
using HAUtility.Network;

namespace HAClientUi
{
    public partial class AddIPSubnetForm : Form
    {
        public AddIPSubnetForm()
        {
            InitializeComponent();
            InitForm();
        }

        public void InitForm()
        {
            // -----------------------------------------------------
            // InitListView
            listViewlIPAdd_IPList.Columns.Add("IP Address");
            listViewlIPAdd_IPList.Columns.Add("Subnet Mask");
            // Two equal columns share the width less 18 pixels; a 254-pixel list gives (254 - 18)
            // / 2 = 118 per column.
            int columnWidth = (listViewlIPAdd_IPList.Width - 18) / 2;
            listViewlIPAdd_IPList.Columns[0].Width = columnWidth;
            listViewlIPAdd_IPList.Columns[1].Width = columnWidth;
        }

        public void SetMacAddress(string mac)
        {
            Dictionary<string, List<KeyValuePair<string, string>>> dicIPList;
            if (NetworkConfigurator.GetIPSubnetDic(mac, out dicIPList) == false)
            {
                return;
            }

            // Search : Mac
            List<KeyValuePair<string, string>> lstIPList = null;
            // The dictionary is keyed by MAC. A failed call, a missing key or a null list leaves
            // the list empty.
            if (dicIPList.TryGetValue(mac, out lstIPList) == false || lstIPList == null) return;
            foreach (KeyValuePair<string, string> kv in lstIPList)
            {
                // The first string becomes the row text that the duplicate and selection checks
                // compare. The second becomes SubItems[1], which Ok reads as the mask.
                string[] ipSubnet = { kv.Key, kv.Value };

                // AddListView
                ListViewItem lvItem = new ListViewItem(ipSubnet);
                listViewlIPAdd_IPList.Items.Add(lvItem);
            }
        }
        public void SetSelectIP(string ipArray, string subnetArray)
        {
            // Parsing Param
            string[] ipList = ipArray.Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());
            string[] subnetList = subnetArray.Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());

            // Addresses and masks are paired by position, so the counts must match: two addresses
            // with one mask shows message 1028 and checks nothing. Two empty strings each split
            // into one empty entry, pass this check and are skipped below.
            if (ipList.Length != subnetList.Length)
            {
                string message = HAUtility.LangLib.LangManager.TransLanguage(1028); // IP count is different with subnet count.
                MessageBox.Show(message);
                return;
            }

            for (int i = 0; i < ipList.Length; i++)
            {
                string ip = ipList[i];
                string subnet = subnetList[i];

                // empty check
                if (string.IsNullOrEmpty(ip)) continue;

                // Search & Set Check
                bool bExit = false;
                // Matching uses only the address text, so an existing row that matches keeps its
                // own mask rather than the one from subnetArray.
                foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
                {
                    if (string.Compare(l.Text, ip) != 0) continue;

                    // Is Exist
                    bExit = true;
                    l.Checked = true;
                }

                // If is not Exist, Case Add
                if (!bExit)
                {
                    string[] ipSubnet = { ip, subnet };
                    ListViewItem lvItem = new ListViewItem(ipSubnet);
                    lvItem.Checked = true;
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
        /// Checks run in order: address format, then mask format, then duplicate address. Each
        /// failure shows a message and adds nothing.
        /// </summary>
        private void buttonlIPAdd_Add_Click(object sender, EventArgs e)
        {
            if (InvaliedIP(this.maskedTextBoxlIPAdd_IP.Text) == false)
            {
                MessageBox.Show("Invalid IP Address Format");
                return;
            }
            if (InvaliedIP(this.maskedTextBoxlIPAdd_Subnet.Text) == false)
            {
                MessageBox.Show("Invalid Subnet Msak Format");
                return;
            }


            // Insert Validation

            if (DuplicateCheck(this.maskedTextBoxlIPAdd_IP.Text))
            {
                MessageBox.Show("Duplicate IP");
                return;
            }

            // Make Temp IP
            string[] ipSubnet = { this.maskedTextBoxlIPAdd_IP.Text, this.maskedTextBoxlIPAdd_Subnet.Text };
            // The new row is left unchecked and no count is checked here, so the one-row cap
            // applies only when the user checks it.
            ListViewItem lvItem = new ListViewItem(ipSubnet);

            // Add Temp IP
            listViewlIPAdd_IPList.Items.Add(lvItem);
        }
        private void buttonlIPAdd_Ok_Click(object sender, EventArgs e)
        {
            // Foreach Checked Item
            foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
            {
                if (l.Checked == false) continue;

                // Every row is built from two strings, so SubItems[1] always holds the mask.
                KeyValuePair<string, string> ipSubnet = new KeyValuePair<string, string>(l.Text, l.SubItems[1].Text);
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

        private readonly int maxIpCount = 1;

        private void listViewlIPAdd_IPList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                // Check Checked Count
                int i = 0;
                foreach (ListViewItem l in listViewlIPAdd_IPList.Items)
                {
                    if (l.Checked == false) continue;

                    ++i;
                }

                // During ItemCheck the changing row still reports its old state, so i counts only
                // the other checked rows. With one already checked, any further check is reverted
                // to Unchecked.
                if (i >= maxIpCount)
                {
                    MessageBox.Show("Possible to select the one IP.");
                    e.NewValue = CheckState.Unchecked;
                }
            }
        }
    }
}
