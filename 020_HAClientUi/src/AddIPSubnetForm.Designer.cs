namespace HAClientUi
{
    partial class AddIPSubnetForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxIPAdd = new System.Windows.Forms.GroupBox();
            this.maskedTextBoxlIPAdd_Subnet = new System.Windows.Forms.MaskedTextBox();
            this.labelIPAdd_Subnet = new System.Windows.Forms.Label();
            this.buttonlIPAdd_Add = new System.Windows.Forms.Button();
            this.maskedTextBoxlIPAdd_IP = new System.Windows.Forms.MaskedTextBox();
            this.labelIPAdd_IP = new System.Windows.Forms.Label();
            this.buttonlIPAdd_Cancel = new System.Windows.Forms.Button();
            this.buttonlIPAdd_Ok = new System.Windows.Forms.Button();
            this.labelIPAdd_IPList = new System.Windows.Forms.Label();
            this.listViewlIPAdd_IPList = new System.Windows.Forms.ListView();
            this.groupBoxIPAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxIPAdd
            // 
            this.groupBoxIPAdd.Controls.Add(this.maskedTextBoxlIPAdd_Subnet);
            this.groupBoxIPAdd.Controls.Add(this.labelIPAdd_Subnet);
            this.groupBoxIPAdd.Controls.Add(this.buttonlIPAdd_Add);
            this.groupBoxIPAdd.Controls.Add(this.maskedTextBoxlIPAdd_IP);
            this.groupBoxIPAdd.Controls.Add(this.labelIPAdd_IP);
            this.groupBoxIPAdd.Location = new System.Drawing.Point(12, 10);
            this.groupBoxIPAdd.Name = "groupBoxIPAdd";
            this.groupBoxIPAdd.Size = new System.Drawing.Size(254, 87);
            this.groupBoxIPAdd.TabIndex = 6;
            this.groupBoxIPAdd.TabStop = false;
            this.groupBoxIPAdd.Text = "Add IP/Subnet";
            // 
            // maskedTextBoxlIPAdd_Subnet
            // 
            this.maskedTextBoxlIPAdd_Subnet.Location = new System.Drawing.Point(76, 53);
            this.maskedTextBoxlIPAdd_Subnet.Name = "maskedTextBoxlIPAdd_Subnet";
            this.maskedTextBoxlIPAdd_Subnet.Size = new System.Drawing.Size(111, 21);
            this.maskedTextBoxlIPAdd_Subnet.TabIndex = 1;
            this.maskedTextBoxlIPAdd_Subnet.Text = "255.255.255.0";
            // 
            // labelIPAdd_Subnet
            // 
            this.labelIPAdd_Subnet.AutoSize = true;
            this.labelIPAdd_Subnet.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelIPAdd_Subnet.Location = new System.Drawing.Point(19, 59);
            this.labelIPAdd_Subnet.Name = "labelIPAdd_Subnet";
            this.labelIPAdd_Subnet.Size = new System.Drawing.Size(50, 12);
            this.labelIPAdd_Subnet.TabIndex = 3;
            this.labelIPAdd_Subnet.Text = "Subnet";
            // 
            // buttonlIPAdd_Add
            // 
            this.buttonlIPAdd_Add.Location = new System.Drawing.Point(193, 51);
            this.buttonlIPAdd_Add.Name = "buttonlIPAdd_Add";
            this.buttonlIPAdd_Add.Size = new System.Drawing.Size(45, 23);
            this.buttonlIPAdd_Add.TabIndex = 2;
            this.buttonlIPAdd_Add.Text = "Add";
            this.buttonlIPAdd_Add.UseVisualStyleBackColor = true;
            this.buttonlIPAdd_Add.Click += new System.EventHandler(this.buttonlIPAdd_Add_Click);
            // 
            // maskedTextBoxlIPAdd_IP
            // 
            this.maskedTextBoxlIPAdd_IP.Location = new System.Drawing.Point(76, 26);
            this.maskedTextBoxlIPAdd_IP.Name = "maskedTextBoxlIPAdd_IP";
            this.maskedTextBoxlIPAdd_IP.Size = new System.Drawing.Size(111, 21);
            this.maskedTextBoxlIPAdd_IP.TabIndex = 0;
            // 
            // labelIPAdd_IP
            // 
            this.labelIPAdd_IP.AutoSize = true;
            this.labelIPAdd_IP.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelIPAdd_IP.Location = new System.Drawing.Point(19, 31);
            this.labelIPAdd_IP.Name = "labelIPAdd_IP";
            this.labelIPAdd_IP.Size = new System.Drawing.Size(18, 12);
            this.labelIPAdd_IP.TabIndex = 0;
            this.labelIPAdd_IP.Text = "IP";
            // 
            // buttonlIPAdd_Cancel
            // 
            this.buttonlIPAdd_Cancel.Location = new System.Drawing.Point(151, 249);
            this.buttonlIPAdd_Cancel.Name = "buttonlIPAdd_Cancel";
            this.buttonlIPAdd_Cancel.Size = new System.Drawing.Size(75, 23);
            this.buttonlIPAdd_Cancel.TabIndex = 5;
            this.buttonlIPAdd_Cancel.Text = "Cancel";
            this.buttonlIPAdd_Cancel.UseVisualStyleBackColor = true;
            this.buttonlIPAdd_Cancel.Click += new System.EventHandler(this.buttonlIPAdd_Cancel_Click);
            // 
            // buttonlIPAdd_Ok
            // 
            this.buttonlIPAdd_Ok.Location = new System.Drawing.Point(70, 249);
            this.buttonlIPAdd_Ok.Name = "buttonlIPAdd_Ok";
            this.buttonlIPAdd_Ok.Size = new System.Drawing.Size(75, 23);
            this.buttonlIPAdd_Ok.TabIndex = 4;
            this.buttonlIPAdd_Ok.Text = "Ok";
            this.buttonlIPAdd_Ok.UseVisualStyleBackColor = true;
            this.buttonlIPAdd_Ok.Click += new System.EventHandler(this.buttonlIPAdd_Ok_Click);
            // 
            // labelIPAdd_IPList
            // 
            this.labelIPAdd_IPList.AutoSize = true;
            this.labelIPAdd_IPList.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelIPAdd_IPList.Location = new System.Drawing.Point(12, 106);
            this.labelIPAdd_IPList.Name = "labelIPAdd_IPList";
            this.labelIPAdd_IPList.Size = new System.Drawing.Size(47, 12);
            this.labelIPAdd_IPList.TabIndex = 7;
            this.labelIPAdd_IPList.Text = "IP List";
            // 
            // listViewlIPAdd_IPList
            // 
            this.listViewlIPAdd_IPList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewlIPAdd_IPList.CheckBoxes = true;
            this.listViewlIPAdd_IPList.FullRowSelect = true;
            this.listViewlIPAdd_IPList.GridLines = true;
            this.listViewlIPAdd_IPList.Location = new System.Drawing.Point(12, 122);
            this.listViewlIPAdd_IPList.Name = "listViewlIPAdd_IPList";
            this.listViewlIPAdd_IPList.Size = new System.Drawing.Size(254, 117);
            this.listViewlIPAdd_IPList.TabIndex = 3;
            this.listViewlIPAdd_IPList.UseCompatibleStateImageBehavior = false;
            this.listViewlIPAdd_IPList.View = System.Windows.Forms.View.Details;
            this.listViewlIPAdd_IPList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewlIPAdd_IPList_ItemCheck);
            // 
            // AddIPSubnetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(282, 284);
            this.Controls.Add(this.groupBoxIPAdd);
            this.Controls.Add(this.buttonlIPAdd_Cancel);
            this.Controls.Add(this.buttonlIPAdd_Ok);
            this.Controls.Add(this.labelIPAdd_IPList);
            this.Controls.Add(this.listViewlIPAdd_IPList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddIPSubnetForm";
            this.Text = "Add IP&Subnet";
            this.groupBoxIPAdd.ResumeLayout(false);
            this.groupBoxIPAdd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxIPAdd;
        private System.Windows.Forms.Button buttonlIPAdd_Add;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxlIPAdd_IP;
        private System.Windows.Forms.Label labelIPAdd_IP;
        private System.Windows.Forms.Button buttonlIPAdd_Cancel;
        private System.Windows.Forms.Button buttonlIPAdd_Ok;
        private System.Windows.Forms.Label labelIPAdd_IPList;
        private System.Windows.Forms.ListView listViewlIPAdd_IPList;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxlIPAdd_Subnet;
        private System.Windows.Forms.Label labelIPAdd_Subnet;
    }
}
