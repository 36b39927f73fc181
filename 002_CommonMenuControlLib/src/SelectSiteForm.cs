/*
 * Dialog that lets the user pick one site from a combo box. The caller fills it with
 * SetMgmtInfoList, shows it, checks DialogResult set by OK or Cancel, then reads GetSelectedUID,
 * which maps the combo's selected index onto a parallel list of UIDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonCustomControlLib;
using CommonLib;
using CommonMenuControlLib.Properties;
using LogLib;

namespace CommonMenuControlLib
{
    public partial class SelectSiteForm : CustomForm
    {
        private readonly string DefualtFont = CommUtil.GetDefaultFont();

        /// <summary>
        /// Entry i holds the UID of combo item i, so both must be filled in the same order.
        /// </summary>
        List<uint> lstMgmtUid = new List<uint>();

        public SelectSiteForm()
        {
            InitializeComponent();
        }

        public int GetSelectedIndex()
        {
            return m_cbSelectSM.SelectedIndex;
        }

        public uint GetSelectedUID()
        {
            if (lstMgmtUid.Count != 0 && m_cbSelectSM.SelectedIndex >= 0 && m_cbSelectSM.SelectedIndex < lstMgmtUid.Count)
            {
                return lstMgmtUid[m_cbSelectSM.SelectedIndex];
            }
            else
            {
                // When the selection is out of range (for example -1), a single-site list still
                // yields its one UID; otherwise 0.
                if (lstMgmtUid.Count == 1)
                    return lstMgmtUid[0];
                else
                    return 0;
            }
            
        }

        /// <summary>
        /// Both lists are appended to rather than replaced, so repeated calls accumulate items.
        /// </summary>
        public void SetMgmtInfoList(Dictionary<uint, string> srcMgmtInfoList, List<string> lstSiteName, List<uint> lstUid)
        {
            for (int i = 0; i < lstSiteName.Count; i++)
            {
                m_cbSelectSM.Add(lstSiteName[i]);
            }
            for (int i = 0; i < lstUid.Count; i++)
            {
                lstMgmtUid.Add(lstUid[i]);
            }   
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void FormHeader_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every header repaint, drawing the dialog title over the header background
            // image.
            e.Graphics.DrawString("Site 선택", new Font(DefualtFont, 12, FontStyle.Bold, GraphicsUnit.Pixel), Brushes.White, new PointF(2, 10));
        }

    }
}
