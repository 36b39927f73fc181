/*
 * Shows a list of custom programs stored in an XML file under the database path, and lets the user
 * run, add and remove entries and sort by a clicked column. refreshProgramList loads the file and
 * rebuilds the ListView from it. If the file is missing, it first creates one holding only the
 * root element. Removing entries rewrites the whole file from the rows left in the ListView, then
 * reloads it. Adding opens SearchCustomProgramForm with this form as its parent, then reloads.
 * ListViewSorter compares subitem text and records the last sorted column, so a repeated header
 * click can reverse the order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.IO;

using System.Drawing;
using CommonLib;
using CommonCustomControlLib;

namespace CommonMenuControlLib
{
    public class AddCustomProgramForm : CustomForm
    {
        /// <summary>
        /// Joined to CommUtil.GetDBPath() with a backslash in the constructor to form XMLFilePath.
        /// </summary>
        public const string XMLFILENAME = "CustomProgramList.xml";
        /// <summary>
        /// The file is a root CustomProgramData element whose CustomProgram children each hold a
        /// Name element, then a Path element.
        /// </summary>
        public const string CUSTOMPROGRAMDATA = "CustomProgramData";
        public const string CUSTOMPROGRAM = "CustomProgram";
        public const string PROGRAMNAME = "Name";
        public const string PROGRAMPATH = "Path";
        /// <summary>
        /// Replaced by a new XmlDocument after every load and after every save from the remove
        /// handler.
        /// </summary>
        public XmlDocument m_ProgramList;

        Language m_Language;

        #region -   Language 정보     -

        string DefualtFont = CommUtil.GetDefaultFont();

        /// <summary>
        /// Set in InitLanguage. The two name fields become the column headers, and ALERTMESSAGE is
        /// written as the XML comment at the top of a saved file.
        /// </summary>
        public string ALERTMESSAGE, m_PROGRAMNAME, m_PROGRAMPATH;

        #endregion

        public string XMLFilePath;

        public AddCustomProgramForm()
        {
            InitializeComponent();

            string dbpath = CommUtil.GetDBPath();

            XMLFilePath = String.Format("{0}\\{1}", dbpath, XMLFILENAME);
            refreshProgramList();
            // The sorter is installed after the rows are loaded. The columns are added only after
            // InitLanguage, because their headers use the localized text.
            m_lstProgramList.ListViewItemSorter = new ListViewSorter();
            InitLanguage();
            // Widths of 100 and 352 pixels add up to 452, which fits inside the 456-pixel list.
            m_lstProgramList.Columns.Add(m_PROGRAMNAME, 100);
            m_lstProgramList.Columns.Add(m_PROGRAMPATH, 352);
        }

        private void InitLanguage()
        {
            m_Language = Language.GetInstance();
            ALERTMESSAGE = m_Language.GetText("IDS_CUSTOMPROGRAM_XMLALERT");
            m_PROGRAMNAME = m_Language.GetText("IDS_CUSTOMPROGRAM_NAME");
            m_PROGRAMPATH = m_Language.GetText("IDS_CUSTOMPROGRAM_PATH");
            m_btnRun.Text = m_Language.GetText("IDS_CUSTOMPROGRAM_RUN");
            m_btnAddProgram.Text = m_Language.GetText("IDS_CUSTOMPROGRAM_ADD");
            m_btnRemoveProgram.Text = m_Language.GetText("IDS_CUSTOMPROGRAM_REMOVE");
        }

        /// <summary>
        /// Both a list double-click and the Run button call this handler. It starts only the first
        /// selected row, taking the path from subitem 1, and does nothing if no row is selected.
        /// </summary>
        private void ListItemDoubleClick(object sender, EventArgs e)
        {
            if (m_lstProgramList.SelectedItems.Count == 0)
            {
                return;
            }

            string programpath = m_lstProgramList.SelectedItems[0].SubItems[1].Text;

            Process.Start(programpath);
        }

        /// <summary>
        /// Clicking the column sorted last flips the direction, and any other column starts
        /// ascending. m_LastSortColumn changes only inside Compare, which the ListView calls only
        /// when there are at least two rows to compare.
        /// </summary>
        private void ProgramListColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (((ListViewSorter)m_lstProgramList.ListViewItemSorter).m_LastSortColumn == e.Column) // 마지막으로 정렬했던 컬럼, 낮은수 -> 높은수 정렬됨
            {
                if (m_lstProgramList.Sorting == SortOrder.Ascending)
                {
                    m_lstProgramList.Sorting = SortOrder.Descending; // 높은수 -> 낮은수
                }
                else
                {
                    m_lstProgramList.Sorting = SortOrder.Ascending; // 낮은수 -> 높은수
                }
            }
            else
            {
                m_lstProgramList.Sorting = SortOrder.Ascending; // 낮은수 -> 높은수
            }

            ((ListViewSorter)m_lstProgramList.ListViewItemSorter).m_SortColumn = e.Column; // 정렬할 컬럼 
            lock (m_lstProgramList) // 데이터 보호
            {
                m_lstProgramList.Sort(); // 정렬.
            }
        }

        /// <summary>
        /// The dialog is modal, so the refresh runs after it closes. Because refreshProgramList
        /// clears the list and reloads from the file, only entries that were saved to the XML file
        /// will appear.
        /// </summary>
        private void m_btnAddProgram_Click(object sender, EventArgs e)
        {
            SearchCustomProgramForm searchcustomprogram = new SearchCustomProgramForm();
            searchcustomprogram.StartPosition = FormStartPosition.CenterParent;
            searchcustomprogram.parent = this;
            searchcustomprogram.ShowDialog();
            searchcustomprogram.Dispose();
            refreshProgramList();
        }

        /// <summary>
        /// Selected rows are removed from the ListView first, so the file written next contains
        /// exactly the rows that remain.
        /// </summary>
        private void m_btnRemoveProgram_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itemrow in m_lstProgramList.SelectedItems)
            {
                m_lstProgramList.Items.Remove(itemrow);
            }

            // Overwrites the existing file in UTF-16. Name is written before Path because
            // refreshProgramList reads the two by position.
            XmlTextWriter xmltext = new XmlTextWriter(XMLFilePath, System.Text.Encoding.Unicode);

            xmltext.Formatting = Formatting.Indented;
            xmltext.WriteStartDocument();
            xmltext.WriteComment(ALERTMESSAGE);
            xmltext.WriteStartElement(CUSTOMPROGRAMDATA); // 파일 저장 시 FirstNode 입력
            foreach (ListViewItem itemrow in m_lstProgramList.Items)
            {
                xmltext.WriteStartElement(CUSTOMPROGRAM);
                xmltext.WriteElementString(PROGRAMNAME, itemrow.Text);
                xmltext.WriteElementString(PROGRAMPATH, itemrow.SubItems[1].Text);
                xmltext.WriteEndElement();
            }
            xmltext.WriteEndElement();

            xmltext.WriteEndDocument();
            xmltext.Flush();
            xmltext.Close();

            // Reloads so that m_ProgramList matches what was just saved.
            m_ProgramList = new XmlDocument();
            m_ProgramList.XmlResolver = null;
            m_ProgramList.Load(XMLFilePath);
        }

        /// <summary>
        /// Public so it can be called from outside this form as well as after the add dialog
        /// closes.
        /// </summary>
        public void refreshProgramList()
        {
            m_lstProgramList.Items.Clear();
            m_ProgramList = new XmlDocument();
            m_ProgramList.XmlResolver = null;
            try
            {
                m_ProgramList.Load(XMLFilePath);
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is handled. Any other load failure reaches the caller. The
                // new file holds just an empty root element, so the list stays empty.
                XmlTextWriter xmltext = new XmlTextWriter(XMLFilePath, System.Text.Encoding.Unicode);
                xmltext.Formatting = Formatting.Indented;
                xmltext.WriteStartDocument();
                xmltext.WriteComment(ALERTMESSAGE);
                xmltext.WriteStartElement(CUSTOMPROGRAMDATA); // 파일 저장 시 FirstNode 입력
                xmltext.WriteEndElement();
                xmltext.WriteEndDocument();
                xmltext.Flush();
                xmltext.Close();

                m_ProgramList.Load(XMLFilePath);
            }
            // DocumentElement is the CustomProgramData root, and each of its child nodes becomes
            // one row.
            XmlNode OutNode = m_ProgramList.DocumentElement;
            if (OutNode.HasChildNodes == true) //XML 파일에 노드가 있으면 True 없으면 False
            {
                //xmlFile.DocumentElement 노드의 첫번째 Nodeset 부터
                XmlNodeList mList = OutNode.ChildNodes;
                string name, path;
                ListViewItem itemrow;
                foreach (XmlNode node in mList)
                {
                    // Values are read by position, not by element name: the first child gives the
                    // name and its next sibling gives the path.
                    name = node.FirstChild.InnerText;
                    path = node.FirstChild.NextSibling.InnerText;

                    itemrow = new ListViewItem(name);
                    itemrow.SubItems.Add(path);
                    m_lstProgramList.Items.Add(itemrow);
                }
            }
        }

        private void FormHeader_Paint(object sender, PaintEventArgs e)
        {
            // Draws the header caption "Setup" at (16, 10) in 12-pixel bold text using the default
            // font from CommUtil.
            e.Graphics.DrawString("Setup",
                                                new Font(DefualtFont, 12, FontStyle.Bold, GraphicsUnit.Pixel),
                                                Brushes.White,
                                                new PointF(16, 10));
        }

        /// <summary>
        /// After the designer components and the base form are disposed, the three buttons are
        /// disposed explicitly and set to null, so a second call skips them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            if (m_btnRemoveProgram != null)
            {
                m_btnRemoveProgram.Dispose();
                m_btnRemoveProgram = null;
            }
            if (m_btnAddProgram != null)
            {
                m_btnAddProgram.Dispose();
                m_btnAddProgram = null;
            }
            if (m_btnRun != null)
            {
                m_btnRun.Dispose();
                m_btnRun = null;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListView m_lstProgramList;
        private CommonCustomControlLib.CustomTextButtonEx m_btnRemoveProgram;
        private CommonCustomControlLib.CustomTextButtonEx m_btnAddProgram;
        private CommonCustomControlLib.CustomTextButtonEx m_btnRun;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonMenuControlLib.AddCustomProgramForm));
            this.m_lstProgramList = new System.Windows.Forms.ListView();
            this.m_btnAddProgram = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_btnRemoveProgram = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_btnRun = new CommonCustomControlLib.CustomTextButtonEx();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormHeader
            // 
            this.FormHeader.BackColor = System.Drawing.Color.Transparent;
            this.FormHeader.BackgroundImage = CommonMenuControlLib.Properties.Resources.popup_header_bg;
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(475, 29);
            this.FormHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.FormHeader_Paint);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.FormBody.Controls.Add(this.m_btnRun);
            this.FormBody.Controls.Add(this.m_btnRemoveProgram);
            this.FormBody.Controls.Add(this.m_btnAddProgram);
            this.FormBody.Controls.Add(this.m_lstProgramList);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(475, 315);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(448, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(427, 5);
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(427, 5);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(406, 5);
            // 
            // m_lstProgramList
            // 
            this.m_lstProgramList.Location = new System.Drawing.Point(10, 10);
            this.m_lstProgramList.Name = "m_lstProgramList";
            this.m_lstProgramList.Size = new System.Drawing.Size(456, 262);
            this.m_lstProgramList.TabIndex = 4;
            this.m_lstProgramList.UseCompatibleStateImageBehavior = false;
            this.m_lstProgramList.View = System.Windows.Forms.View.Details;
            this.m_lstProgramList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListItemDoubleClick);
            this.m_lstProgramList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ProgramListColumnClick);
            // 
            // m_btnAddProgram
            // 
            this.m_btnAddProgram.ButtonState = CommonCustomControlLib.CustomTextButton.ButtonStates.Normal;
            this.m_btnAddProgram.ButtonToggled = false;
            this.m_btnAddProgram.Location = new System.Drawing.Point(165, 283);
            this.m_btnAddProgram.ManualStateChange = false;
            this.m_btnAddProgram.Name = "m_btnAddProgram";
            this.m_btnAddProgram.Size = new System.Drawing.Size(145, 22);
            this.m_btnAddProgram.Style = 0;
            this.m_btnAddProgram.TabIndex = 7;
            this.m_btnAddProgram.Text = "";
            this.m_btnAddProgram.TextBounds = new System.Drawing.Rectangle(51, 4, 27, 13);
            this.m_btnAddProgram.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnAddProgram.UseVisualStyleBackColor = true;
            this.m_btnAddProgram.BtnClick += new System.EventHandler(this.m_btnAddProgram_Click);
            // 
            // m_btnRemoveProgram
            // 
            this.m_btnRemoveProgram.ButtonState = CommonCustomControlLib.CustomTextButton.ButtonStates.Normal;
            this.m_btnRemoveProgram.ButtonToggled = false;
            this.m_btnRemoveProgram.Location = new System.Drawing.Point(320, 283);
            this.m_btnRemoveProgram.ManualStateChange = false;
            this.m_btnRemoveProgram.Name = "m_btnRemoveProgram";
            this.m_btnRemoveProgram.Size = new System.Drawing.Size(145, 22);
            this.m_btnRemoveProgram.Style = 0;
            this.m_btnRemoveProgram.TabIndex = 7;
            this.m_btnRemoveProgram.Text = "";
            this.m_btnRemoveProgram.TextBounds = new System.Drawing.Rectangle(51, 4, 27, 13);
            this.m_btnRemoveProgram.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnRemoveProgram.UseVisualStyleBackColor = true;
            this.m_btnRemoveProgram.BtnClick += new System.EventHandler(this.m_btnRemoveProgram_Click);
            // 
            // m_btnRun
            // 
            this.m_btnRun.ButtonState = CommonCustomControlLib.CustomTextButton.ButtonStates.Normal;
            this.m_btnRun.ButtonToggled = false;
            this.m_btnRun.Location = new System.Drawing.Point(10, 283);
            this.m_btnRun.ManualStateChange = false;
            this.m_btnRun.Name = "m_btnRun";
            this.m_btnRun.Size = new System.Drawing.Size(145, 22);
            this.m_btnRun.Style = 0;
            this.m_btnRun.TabIndex = 7;
            this.m_btnRun.Text = "";
            this.m_btnRun.TextBounds = new System.Drawing.Rectangle(51, 4, 27, 13);
            this.m_btnRun.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnRun.UseVisualStyleBackColor = true;
            this.m_btnRun.BtnClick += new System.EventHandler(this.ListItemDoubleClick);
            // 
            // AddCustomProgramForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 344);
            this.CloseButtonImageSet = CommonMenuControlLib.Properties.Resources.popup_close_btn;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCustomProgramForm";
            this.Text = "";
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Installed as the ListView's ListViewItemSorter. The ListView calls Compare for pairs of
    /// items whenever it sorts.
    /// </summary>
    public class ListViewSorter : System.Collections.IComparer
    {
        public int m_SortColumn;
        public int m_LastSortColumn;

        public ListViewSorter()
        {
            m_SortColumn = 0;
            m_LastSortColumn = 0;
        }

        /// <summary>
        /// The direction comes from the Sorting property of the item's own ListView. For descending
        /// order the operands are swapped, so "Calc" and "Notepad" give a negative result ascending
        /// and a positive one descending.
        /// </summary>
        public int Compare(object x, object y)
        {
            String lval = (((ListViewItem)x).SubItems[m_SortColumn].Text);
            String rval = (((ListViewItem)y).SubItems[m_SortColumn].Text);

            // This write lets the next header click tell whether the same column was clicked
            // again.
            m_LastSortColumn = m_SortColumn;

            if (((ListViewItem)x).ListView.Sorting == SortOrder.Ascending)
            {
                return String.Compare(lval, rval);
            }
            else
            {
                return String.Compare(rval, lval);
            }
        }
    }
}
