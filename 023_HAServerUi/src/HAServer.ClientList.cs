/*
 * Builds and fills the client list tab. The tab is a three-column ListView whose rows come from
 * Redis keys that look like IP addresses, with two values read per key. OnUpdateClinetStatus
 * clears the list, walks the keys and hands each row to AddClient, which marshals to the UI thread
 * when needed. Selection turns the detail button on or off, and both that button and a double
 * click call ShowClientDetailInfo, which opens a browser window through COM. InitClientListView
 * must run before LoadLanguageClientListView can relabel the column headers.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.LangLib;
using HAUtility.Util;
using HAServerUi.Handler;
using System.Collections.Generic;

namespace HAServerUi
{
    public partial class HAServer : Form
    {
        #region [View] - ClientList

        /// <summary>
        /// ClientList 관련 UI초기화 함수
        /// </summary>
        private void InitClientListView()
        {
            // Each column gets a third of the control width. With the designer width of 439 that
            // is 146 pixels for the first two columns, and 146 - 18 = 128 for the last.
            int nColWidth = ClientlistView.Width / 3;

            System.Windows.Forms.ColumnHeader columnHeader_ipAddress = new System.Windows.Forms.ColumnHeader();
            columnHeader_ipAddress.Text = string.Format("{0}", LangManager.TransLanguage(54));
            columnHeader_ipAddress.TextAlign = HorizontalAlignment.Center;
            columnHeader_ipAddress.Width = nColWidth;
            ClientlistView.Columns.Add(columnHeader_ipAddress);


            System.Windows.Forms.ColumnHeader columnHeader_mode = new System.Windows.Forms.ColumnHeader();
            columnHeader_mode.Text = string.Format("{0}", LangManager.TransLanguage(55));
            columnHeader_mode.TextAlign = HorizontalAlignment.Center;
            columnHeader_mode.Width = nColWidth;
            ClientlistView.Columns.Add(columnHeader_mode);


            System.Windows.Forms.ColumnHeader columnHeader_state = new System.Windows.Forms.ColumnHeader();
            columnHeader_state.Text = string.Format("{0}", LangManager.TransLanguage(56));
            columnHeader_state.TextAlign = HorizontalAlignment.Center;
            columnHeader_state.Width = nColWidth - 18;
            ClientlistView.Columns.Add(columnHeader_state);

            // Ends with the detail button disabled and nothing selected, the same state the
            // selection handler gives for an empty selection.
            UpdateClientListView();
        }

        /// <summary>
        /// ClientList 관련 Language 지원 함수(LoadLanguage 함수에서 호출)
        /// </summary>
        private void LoadLanguageClientListView()
        {
            ClientListPage.Text = string.Format("{0}", LangManager.TransLanguage(53));  //[ Client List ]

            // The columns exist only after InitClientListView has added them. Before that the
            // count is 0, the headers are skipped, and the tab text and button are still
            // translated.
            if (3 == ClientlistView.Columns.Count)
            {
                ClientlistView.Columns[0].Text = string.Format("{0}", LangManager.TransLanguage(54));
                ClientlistView.Columns[1].Text = string.Format("{0}", LangManager.TransLanguage(55));
                ClientlistView.Columns[2].Text = string.Format("{0}", LangManager.TransLanguage(56));
            }

            button_ClientList_Detail.Text = string.Format("{0}", LangManager.TransLanguage(57));
        }

        /// <summary>
        /// ClientList 관련 update
        /// </summary>
        private void UpdateClientListView()
        {
            button_ClientList_Detail.Enabled = false;
            ClientlistView.SelectedItems.Clear();
        }

        //[ UI componentt ListView.Item을 추가하는 부분 ]
        private void AddClient(ClientItem item)
        {
            if (ClientlistView.InvokeRequired)  //[ UI Compoennt의 ThreadID != UI component를 change하려는 ThreadID ]
            {
                //[ABN 검출 Delay로 인해 BeginInvoke로 변경]
                ClientlistView.BeginInvoke((MethodInvoker)(() =>
                {
                    ListViewItem listItem = new ListViewItem(item._ip);
                    listItem.SubItems.Add(item._mode);
                    listItem.SubItems.Add(item._state);
                    ClientlistView.Items.Add(listItem);
                }));
            }
            else  //[ UI Compoennt의 ThreadID == UI component를 change하려는 ThreadID ]
            {
                ListViewItem listItem = new ListViewItem(item._ip);
                listItem.SubItems.Add(item._mode);
                listItem.SubItems.Add(item._state);
                ClientlistView.Items.Add(listItem);
            }
        }

        /// <summary>
        /// 활성상태인 Client Listup하여 Client list화면을 갱신하는 함수(Event Driven)
        /// </summary>
        public void OnUpdateClinetStatus()
        {
            if (redisHandler == null)
            {
                // The handler is created lazily here when none exists yet; UIControlEnable also
                // replaces it.
                redisHandler = new RedisHandler(configurationHandler);
            }

            //[ Client list Clear ]
            //[ Redis - H.264 Encoder IP list in the Client List control ]
            ClientlistView.Items.Clear();
            // Items.Clear above runs on the calling thread without marshalling, so this method is
            // meant for the UI thread; only the per-row adds go through AddClient's thread check.
            // A null key list leaves the view empty.
            List<string> clientIpList = redisHandler.GetAllKeys();
            if (clientIpList == null)
            {
                return;
            }

            foreach (string ip in clientIpList)
            {
                // Keys that fail the IP check are skipped, so only IP-shaped keys become rows.
                if (!RedisHandler.IsValiedIP(ip))
                {
                    continue;
                }

                string enable = redisHandler.Get(ip, REDIS_KEY_DEF.ISHA_ENABLE.ToString());
                string active = redisHandler.Get(ip, REDIS_KEY_DEF.MODE.ToString());

                // The first value read fills the second column and the second value fills the
                // third, following the constructor's parameter order.
                ClientItem item = new ClientItem(ip, enable, active);

                //Client Add !!
                AddClient(item);
            }
        }

        #endregion

        #region	 [ Control Event 수신용 함수 ]

        /// <summary>
        /// ClientList item의 selection 상태 변경시 이벤트 수신 함수(이벤트 함수)
        /// </summary>
        private void ClientlistView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off in the designer, so the count here is 0 or 1.
            if (0 < ClientlistView.SelectedItems.Count)
                button_ClientList_Detail.Enabled = true;
            else
                button_ClientList_Detail.Enabled = false;
        }

        /// <summary>
        /// ClientList item의 double clik 이벤트 수신 함수(이벤트 함수)
        /// </summary>
        private void ClientlistView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowClientDetailInfo();
        }

        /// <summary>
        /// ClientInfo detail view button click 이벤트 수신 함수(이벤트 함수)
        /// </summary>
        private void button_ClientList_Detail_Click(object sender, EventArgs e)
        {
            ShowClientDetailInfo();
        }

        #endregion

        #region [ Client Detail View ]
        /// <summary>
        /// Client Detail Info. 보여주기 함수
        /// </summary>
        public void ShowClientDetailInfo()
        {
            try
            {
                button_ClientList_Detail.Enabled = false;
                // The button stays disabled while the window is created, and finally turns it back
                // on whether or not that worked. With no selection, SelectedItems[0] throws and
                // the empty catch ends the method with nothing opened.
                int nMax = ClientlistView.SelectedItems.Count;
                if (0 > ClientlistView.SelectedItems.Count)
                    return;

                string ipAddress = ClientlistView.SelectedItems[0].Text;
                Type type = Type.GetTypeFromCLSID(new Guid("0002DF01-0000-0000-C000-000000000046")); // InternetExplorer.
                // A COM object is created from the class id and used through its IWebBrowserApp
                // interface to size the window to 900 by 700 and show it.
                SHDocVw.InternetExplorer InternetExplorer = (SHDocVw.InternetExplorer)Activator.CreateInstance(type);
                SHDocVw.IWebBrowserApp objWeb = InternetExplorer;
                objWeb.Height = 700;
                objWeb.Width = 900;
                objWeb.Visible = true;
                // Missing.Value leaves each optional Navigate argument unset, so only the address
                // is passed.
                object args = System.Reflection.Missing.Value;
                object target = System.Reflection.Missing.Value;
                object postData = System.Reflection.Missing.Value;
                object headers = System.Reflection.Missing.Value;
                objWeb.Navigate("http://www.naver.com", ref args, ref target, ref postData, ref headers);
            }
			catch
			{
			}
            finally
            {
                button_ClientList_Detail.Enabled = true;
            }
        }

        #endregion
    }
}
