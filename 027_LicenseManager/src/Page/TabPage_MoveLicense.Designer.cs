namespace LicenseManager.Page
{
    partial class TabPage_MoveLicense
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabPage_MoveLicense));
            this.label1 = new System.Windows.Forms.Label();
            this.tbIDFilePath1 = new System.Windows.Forms.TextBox();
            this.btBrowse1 = new System.Windows.Forms.Button();
            this.button_GenerateIDFile = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.KeylistView = new System.Windows.Forms.ListView();
            this.columnHeader_No = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_KeyType = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_KeyID = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Products = new System.Windows.Forms.ColumnHeader();
            this.btBrowse2 = new System.Windows.Forms.Button();
            this.tbIDFilePath2 = new System.Windows.Forms.TextBox();
            this.btBrowse3 = new System.Windows.Forms.Button();
            this.tbH2HFilePath1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btBrowse4 = new System.Windows.Forms.Button();
            this.tbH2HFilePath2 = new System.Windows.Forms.TextBox();
            this.btUpdateSWLicese = new System.Windows.Forms.Button();
            this.btGenerateTransferSL = new System.Windows.Forms.Button();
            this.lbDes1 = new System.Windows.Forms.Label();
            this.lbDes3 = new System.Windows.Forms.Label();
            this.lbDes4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.Location = new System.Drawing.Point(15, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(340, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "1. Collect information about the recipient computer";
            // 
            // tbIDFilePath1
            // 
            this.tbIDFilePath1.Location = new System.Drawing.Point(25, 131);
            this.tbIDFilePath1.Name = "tbIDFilePath1";
            this.tbIDFilePath1.ReadOnly = true;
            this.tbIDFilePath1.Size = new System.Drawing.Size(443, 21);
            this.tbIDFilePath1.TabIndex = 0;
            this.tbIDFilePath1.TextChanged += new System.EventHandler(this.tbIDFilePath1_TextChanged);
            // 
            // btBrowse1
            // 
            this.btBrowse1.Location = new System.Drawing.Point(472, 128);
            this.btBrowse1.Name = "btBrowse1";
            this.btBrowse1.Size = new System.Drawing.Size(26, 24);
            this.btBrowse1.TabIndex = 10;
            this.btBrowse1.Text = "...";
            this.btBrowse1.UseVisualStyleBackColor = true;
            this.btBrowse1.Click += new System.EventHandler(this.btBrowse1_Click);
            // 
            // button_GenerateIDFile
            // 
            this.button_GenerateIDFile.Location = new System.Drawing.Point(501, 128);
            this.button_GenerateIDFile.Name = "button_GenerateIDFile";
            this.button_GenerateIDFile.Size = new System.Drawing.Size(120, 24);
            this.button_GenerateIDFile.TabIndex = 9;
            this.button_GenerateIDFile.Text = "Collect information";
            this.button_GenerateIDFile.UseVisualStyleBackColor = true;
            this.button_GenerateIDFile.Click += new System.EventHandler(this.button_GenerateIDFile_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label4.Location = new System.Drawing.Point(15, 174);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(239, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "2. Generate the license transfer file";
            // 
            // KeylistView
            // 
            this.KeylistView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_No,
            this.columnHeader_KeyType,
            this.columnHeader_KeyID,
            this.columnHeader_Products});
            this.KeylistView.FullRowSelect = true;
            this.KeylistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.KeylistView.HideSelection = false;
            this.KeylistView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.KeylistView.Location = new System.Drawing.Point(25, 238);
            this.KeylistView.MultiSelect = false;
            this.KeylistView.Name = "KeylistView";
            this.KeylistView.Size = new System.Drawing.Size(597, 140);
            this.KeylistView.TabIndex = 0;
            this.KeylistView.UseCompatibleStateImageBehavior = false;
            this.KeylistView.View = System.Windows.Forms.View.Details;
            this.KeylistView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.KeylistView_MouseClick);
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Text = "No";
            this.columnHeader_No.Width = 50;
            // 
            // columnHeader_KeyType
            // 
            this.columnHeader_KeyType.Text = "Key Type";
            this.columnHeader_KeyType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_KeyType.Width = 120;
            // 
            // columnHeader_KeyID
            // 
            this.columnHeader_KeyID.Text = "Key ID";
            this.columnHeader_KeyID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_KeyID.Width = 180;
            // 
            // columnHeader_Products
            // 
            this.columnHeader_Products.Text = "Products";
            this.columnHeader_Products.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader_Products.Width = 150;
            // 
            // btBrowse2
            // 
            this.btBrowse2.Location = new System.Drawing.Point(472, 384);
            this.btBrowse2.Name = "btBrowse2";
            this.btBrowse2.Size = new System.Drawing.Size(26, 24);
            this.btBrowse2.TabIndex = 17;
            this.btBrowse2.Text = "...";
            this.btBrowse2.UseVisualStyleBackColor = true;
            this.btBrowse2.Click += new System.EventHandler(this.btBrowse2_Click);
            // 
            // tbIDFilePath2
            // 
            this.tbIDFilePath2.Location = new System.Drawing.Point(251, 385);
            this.tbIDFilePath2.Name = "tbIDFilePath2";
            this.tbIDFilePath2.ReadOnly = true;
            this.tbIDFilePath2.Size = new System.Drawing.Size(217, 21);
            this.tbIDFilePath2.TabIndex = 16;
            // 
            // btBrowse3
            // 
            this.btBrowse3.Location = new System.Drawing.Point(472, 408);
            this.btBrowse3.Name = "btBrowse3";
            this.btBrowse3.Size = new System.Drawing.Size(26, 24);
            this.btBrowse3.TabIndex = 19;
            this.btBrowse3.Text = "...";
            this.btBrowse3.UseVisualStyleBackColor = true;
            this.btBrowse3.Click += new System.EventHandler(this.btBrowse3_Click);
            // 
            // tbH2HFilePath1
            // 
            this.tbH2HFilePath1.Location = new System.Drawing.Point(251, 409);
            this.tbH2HFilePath1.Name = "tbH2HFilePath1";
            this.tbH2HFilePath1.ReadOnly = true;
            this.tbH2HFilePath1.Size = new System.Drawing.Size(217, 21);
            this.tbH2HFilePath1.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(25, 390);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(220, 24);
            this.label7.TabIndex = 20;
            this.label7.Text = "Read the recipient information file";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(25, 413);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(220, 19);
            this.label8.TabIndex = 21;
            this.label8.Text = "Generate the license transfer file";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label9.Location = new System.Drawing.Point(15, 447);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(145, 12);
            this.label9.TabIndex = 22;
            this.label9.Text = "3. Apply License File";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("굴림", 9F);
            this.label10.Location = new System.Drawing.Point(26, 469);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(127, 15);
            this.label10.TabIndex = 23;
            this.label10.Text = "Update File:";
            // 
            // btBrowse4
            // 
            this.btBrowse4.Location = new System.Drawing.Point(472, 486);
            this.btBrowse4.Name = "btBrowse4";
            this.btBrowse4.Size = new System.Drawing.Size(26, 24);
            this.btBrowse4.TabIndex = 25;
            this.btBrowse4.Text = "...";
            this.btBrowse4.UseVisualStyleBackColor = true;
            this.btBrowse4.Click += new System.EventHandler(this.btBrowse4_Click);
            // 
            // tbH2HFilePath2
            // 
            this.tbH2HFilePath2.Location = new System.Drawing.Point(25, 487);
            this.tbH2HFilePath2.Name = "tbH2HFilePath2";
            this.tbH2HFilePath2.ReadOnly = true;
            this.tbH2HFilePath2.Size = new System.Drawing.Size(443, 21);
            this.tbH2HFilePath2.TabIndex = 24;
            this.tbH2HFilePath2.TextChanged += new System.EventHandler(this.tbH2HFilePath2_TextChanged);
            // 
            // btUpdateSWLicese
            // 
            this.btUpdateSWLicese.Location = new System.Drawing.Point(501, 486);
            this.btUpdateSWLicese.Name = "btUpdateSWLicese";
            this.btUpdateSWLicese.Size = new System.Drawing.Size(120, 24);
            this.btUpdateSWLicese.TabIndex = 26;
            this.btUpdateSWLicese.Text = "Apply Update";
            this.btUpdateSWLicese.UseVisualStyleBackColor = true;
            this.btUpdateSWLicese.Click += new System.EventHandler(this.btUpdateSWLicese_Click);
            // 
            // btGenerateTransferSL
            // 
            this.btGenerateTransferSL.Location = new System.Drawing.Point(501, 384);
            this.btGenerateTransferSL.Name = "btGenerateTransferSL";
            this.btGenerateTransferSL.Size = new System.Drawing.Size(120, 48);
            this.btGenerateTransferSL.TabIndex = 27;
            this.btGenerateTransferSL.Text = "Generate License Transfer File";
            this.btGenerateTransferSL.UseVisualStyleBackColor = true;
            this.btGenerateTransferSL.Click += new System.EventHandler(this.btGenerateTransferSL_Click);
            // 
            // lbDes1
            // 
            this.lbDes1.Location = new System.Drawing.Point(17, 14);
            this.lbDes1.Name = "lbDes1";
            this.lbDes1.Size = new System.Drawing.Size(605, 29);
            this.lbDes1.TabIndex = 34;
            this.lbDes1.Text = resources.GetString("lbDes1.Text");
            // 
            // lbDes3
            // 
            this.lbDes3.Location = new System.Drawing.Point(23, 91);
            this.lbDes3.Name = "lbDes3";
            this.lbDes3.Size = new System.Drawing.Size(599, 34);
            this.lbDes3.TabIndex = 36;
            this.lbDes3.Text = "Step1. On the computer to which you want to transfer the license(the \"recipient computer\"),save recipient information to";
            // 
            // lbDes4
            // 
            this.lbDes4.Location = new System.Drawing.Point(26, 195);
            this.lbDes4.Name = "lbDes4";
            this.lbDes4.Size = new System.Drawing.Size(595, 30);
            this.lbDes4.TabIndex = 37;
            this.lbDes4.Text = "Step2. On the computer that currently contains the license (the \"source computer\"), select the license to transfer, read the recipient information file and generate a license transfer file.";
            // 
            // TabPage_MoveLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.lbDes4);
            this.Controls.Add(this.lbDes3);
            this.Controls.Add(this.lbDes1);
            this.Controls.Add(this.btGenerateTransferSL);
            this.Controls.Add(this.btUpdateSWLicese);
            this.Controls.Add(this.btBrowse4);
            this.Controls.Add(this.tbH2HFilePath2);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btBrowse3);
            this.Controls.Add(this.tbH2HFilePath1);
            this.Controls.Add(this.btBrowse2);
            this.Controls.Add(this.tbIDFilePath2);
            this.Controls.Add(this.KeylistView);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btBrowse1);
            this.Controls.Add(this.button_GenerateIDFile);
            this.Controls.Add(this.tbIDFilePath1);
            this.Controls.Add(this.label1);
            this.Name = "TabPage_MoveLicense";
            this.Size = new System.Drawing.Size(642, 530);
            this.Load += new System.EventHandler(this.TabPage_MoveLicense_Load);
            this.VisibleChanged += new System.EventHandler(this.TabPage_MoveLicense_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbIDFilePath1;
        private System.Windows.Forms.Button btBrowse1;
        private System.Windows.Forms.Button button_GenerateIDFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListView KeylistView;
        private System.Windows.Forms.ColumnHeader columnHeader_KeyType;
        private System.Windows.Forms.ColumnHeader columnHeader_KeyID;
        private System.Windows.Forms.ColumnHeader columnHeader_Products;
        private System.Windows.Forms.Button btBrowse2;
        private System.Windows.Forms.TextBox tbIDFilePath2;
        private System.Windows.Forms.Button btBrowse3;
        private System.Windows.Forms.TextBox tbH2HFilePath1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btBrowse4;
        private System.Windows.Forms.TextBox tbH2HFilePath2;
        private System.Windows.Forms.Button btUpdateSWLicese;
        private System.Windows.Forms.Button btGenerateTransferSL;
        private System.Windows.Forms.ColumnHeader columnHeader_No;
        private System.Windows.Forms.Label lbDes1;
        private System.Windows.Forms.Label lbDes3;
        private System.Windows.Forms.Label lbDes4;
    }
}
