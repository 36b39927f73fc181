/*
 * Shows the protection keys that RSConfig reports as a modal picker and returns the chosen key's
 * ID through SelectedKeyID. When the form loads, SetListData rebuilds the rows from
 * RSConfig.GetKeyInfoDictionary, numbers them from 1 and preselects the first row. Refresh only
 * asks RSConfig to reload the license info; the rows change when OnLoadKeyInfo is invoked
 * afterwards, and it runs SetListData on the form's thread. OK takes the key ID from the selected
 * row and closes with DialogResult.OK; OK with no selection, or Cancel, closes with
 * DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms ;
using System.Diagnostics;

using LicenseManager.ZenleNor ;
using LMLangLib;

namespace LicenseManager
{
	/// <summary>
	/// Dialog for selecting one of several connected protection keys.
	/// </summary>
	public class SWLicenseKeyList : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView KeylistView;
		private System.Windows.Forms.ColumnHeader columnHeader_KeyType;
		private System.Windows.Forms.ColumnHeader columnHeader_KeyID;
		private System.Windows.Forms.ColumnHeader columnHeader_Date;
		private System.Windows.Forms.ColumnHeader columnHeader_Products;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.ColumnHeader columnHeader_No;
		private System.Windows.Forms.TextBox tbDescription;
        /// <summary>
        /// Holds the key ID returned to the caller. SetListData sets it to the first row's ID, or
        /// to empty when there are no keys, and OK overwrites it with the selected row's ID.
        /// </summary>
        private string _selectedKeyID = string.Empty;

		/// <summary>
		/// Set only by the constructor that takes a remove-license page; nothing shown here reads
		/// it.
		/// </summary>
		private UserControl parentCtrl = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// The single empty item the designer adds here is cleared by SetListData before any keys
		/// are listed.
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SWLicenseKeyList));
            this.KeylistView = new System.Windows.Forms.ListView();
            this.columnHeader_No = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_KeyType = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_KeyID = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Date = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Products = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // KeylistView
            // 
            this.KeylistView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.KeylistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_No,
            this.columnHeader_KeyType,
            this.columnHeader_KeyID,
            this.columnHeader_Date,
            this.columnHeader_Products});
            this.KeylistView.FullRowSelect = true;
            this.KeylistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.KeylistView.HideSelection = false;
            this.KeylistView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.KeylistView.Location = new System.Drawing.Point(12, 58);
            this.KeylistView.MultiSelect = false;
            this.KeylistView.Name = "KeylistView";
            this.KeylistView.Size = new System.Drawing.Size(665, 194);
            this.KeylistView.TabIndex = 17;
            this.KeylistView.UseCompatibleStateImageBehavior = false;
            this.KeylistView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Text = "No";
            this.columnHeader_No.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_No.Width = 30;
            // 
            // columnHeader_KeyType
            // 
            this.columnHeader_KeyType.Text = "Key Type";
            this.columnHeader_KeyType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_KeyType.Width = 100;
            // 
            // columnHeader_KeyID
            // 
            this.columnHeader_KeyID.Text = "Key ID";
            this.columnHeader_KeyID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_KeyID.Width = 180;
            // 
            // columnHeader_Date
            // 
            this.columnHeader_Date.Text = "Creation Date";
            this.columnHeader_Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_Date.Width = 100;
            // 
            // columnHeader_Products
            // 
            this.columnHeader_Products.Text = "Products";
            this.columnHeader_Products.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_Products.Width = 150;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 275);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 24);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(138, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 24);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(504, 275);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(120, 24);
            this.btnRefresh.TabIndex = 29;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tbDescription
            // 
            this.tbDescription.BackColor = System.Drawing.SystemColors.Menu;
            this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDescription.Location = new System.Drawing.Point(12, 20);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(663, 29);
            this.tbDescription.TabIndex = 30;
            this.tbDescription.Text = "Multiple protection keys found. Select a key from the list below and click OK, or" +
    " disconnect all but one key and click Refresh.";
            // 
            // SWLicenseKeyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 320);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.KeylistView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SWLicenseKeyList";
            this.Text = "S";
            this.Load += new System.EventHandler(this.SWLicenseKeyList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public string SelectedKeyID
        {
            get { return _selectedKeyID; }
            set { _selectedKeyID = value; }
        }
        public SWLicenseKeyList()
        {
            InitializeComponent();
            LoadTextList();
        }

        /// <summary>
        /// Replaces the designer captions with localized strings. Off the owning thread, the same
        /// assignments run through Invoke. From the constructors the form has no handle yet, so
        /// InvokeRequired is false and the direct branch runs.
        /// </summary>
        private void LoadTextList()
        {
            if (this.InvokeRequired == true)
            {
                MethodInvoker meth = delegate()
                {
                    this.Text = SystemControl.GetText(LMLangLib.StringID.STR_SELELCT_PRODUCT_TITLE);
                    tbDescription.Text = SystemControl.GetText(LMLangLib.StringID.STR_SELELCT_PRODUCT_INFO);
                    btnOK.Text = SystemControl.GetText(LMLangLib.StringID.STR_OK);
                    btnCancel.Text = SystemControl.GetText(LMLangLib.StringID.STR_CANCEL);
                    btnRefresh.Text = SystemControl.GetText(LMLangLib.StringID.STR_REFRESH);

                    columnHeader_No.Text = SystemControl.GetText(LMLangLib.StringID.STR_INDEX);
                    columnHeader_KeyType.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_TYPE);
                    columnHeader_KeyID.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_ID);
                    columnHeader_Date.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_CREATION_DATE);
                    columnHeader_Products.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTTIVATED_PRODUCT_LICENSE);
                };
                this.Invoke(meth);
            }
            else
            {
                this.Text = SystemControl.GetText(LMLangLib.StringID.STR_SELELCT_PRODUCT_TITLE);
                tbDescription.Text = SystemControl.GetText(LMLangLib.StringID.STR_SELELCT_PRODUCT_INFO);
                btnOK.Text = SystemControl.GetText(LMLangLib.StringID.STR_OK);
                btnCancel.Text = SystemControl.GetText(LMLangLib.StringID.STR_CANCEL);
                btnRefresh.Text = SystemControl.GetText(LMLangLib.StringID.STR_REFRESH);

                columnHeader_No.Text = SystemControl.GetText(LMLangLib.StringID.STR_INDEX);
                columnHeader_KeyType.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_TYPE);
                columnHeader_KeyID.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_ID);
                columnHeader_Date.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTIVATED_KEY_CREATION_DATE);
                columnHeader_Products.Text = SystemControl.GetText(LMLangLib.StringID.STR_ACTTIVATED_PRODUCT_LICENSE);
            }
        }
        
        /// <summary>
        /// Works like the default constructor but also records the owning remove-license page.
        /// </summary>
        public SWLicenseKeyList(LicenseManager.Page.TabPage_RemoveLicense parentForm)
		{
			InitializeComponent();
            LoadTextList();
			parentCtrl = parentForm;
		}

		private void SWLicenseKeyList_Load(object sender, System.EventArgs e)
		{
            SetListData();			
		}
		
		/// <summary>
		/// Does not touch the list itself; the rows are rebuilt only when OnLoadKeyInfo is called
		/// after the reload.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			RSConfig.LoadSWLicenseInfo();
		}

        /// <summary>
        /// Has an event-handler signature so it can follow a reload that may finish on another
        /// thread. When the list view reports InvokeRequired, SetListData is marshalled through
        /// Invoke.
        /// </summary>
        public void OnLoadKeyInfo(object sender, System.EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("[LM] Response Event of LoadSWLicenseInfo() : SWLicenseKeyList");

            if (KeylistView.InvokeRequired == true)
            {
                Invoke(new ListDelegate(SetListData)) ;
            }
            else
            {
                SetListData();
            }
        }

        delegate void ListDelegate() ;

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(KeylistView.SelectedItems.Count > 0)
			{
				// Index 2 is the Key ID column, because SetListData adds the row number, the key
				// type and then the key ID, in that order.
				_selectedKeyID = KeylistView.SelectedItems[0].SubItems[2].Text;
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				// With no selected row the dialog ends as a cancel, so DialogResult.OK always
				// comes with the ID of a selected row.
				DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();			
		}

		/// <summary>
		/// Rebuilds every row between BeginUpdate and EndUpdate so the view repaints once. For
		/// example, two dictionary entries give rows numbered "1" and "2" in enumeration order.
		/// </summary>
		void SetListData()
		{
			KeylistView.BeginUpdate();
			int no = 0;

			if(KeylistView.Items.Count > 0)
			{
				KeylistView.Items.Clear();
			}

			Dictionary<string, KeyInfo> keyTable = RSConfig.GetKeyInfoDictionary();
			foreach(KeyValuePair<string, KeyInfo> k in keyTable)
			{
				KeyInfo keyInfo = k.Value;
				no++;
				
				ListViewItem li = new ListViewItem(no.ToString());
				li.SubItems.Add(keyInfo.KeyType);
				li.SubItems.Add(keyInfo.KeyID);
                // ProductionDate is parsed as a 64-bit integer and converted from UTC to local
                // time by RSConfig. The result is then shown with a two-digit day, a two-digit
                // month and a four-digit year.
                DateTime revTime = RSConfig.ConvertUTCToLocalDateTime(Convert.ToInt64(keyInfo.ProductionDate));
                string revTimeStr = "dd-MM-yyyy";
				li.SubItems.Add(revTime.ToString(revTimeStr));
				li.SubItems.Add(keyInfo.ProductName);

                // save Feature ID
				li.Tag = keyInfo.FeatureID;

				KeylistView.Items.Add(li);
			}
			
			KeylistView.EndUpdate();

			// Preselecting the first row lets OK return a key without a click, and its ID is
			// copied into _selectedKeyID at once.
			if(KeylistView.Items.Count > 0)
			{
				KeylistView.Items[0].Selected = true ;
				KeylistView.Items[0].Focused = true ;
				KeylistView.Select() ;
				_selectedKeyID = KeylistView.Items[0].SubItems[2].Text;
			}	
			else
			{
				_selectedKeyID = string.Empty;
			}
		}
        
	}
}
