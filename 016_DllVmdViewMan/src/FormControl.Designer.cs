namespace DllVmdViewMan
{
    partial class FormControl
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBox_WindowPosition = new System.Windows.Forms.TextBox();
            this.button_GetPosition = new System.Windows.Forms.Button();
            this.button_SetPosition = new System.Windows.Forms.Button();
            this.textBox_WindowState = new System.Windows.Forms.TextBox();
            this.button_SetWindowState = new System.Windows.Forms.Button();
            this.button_GetWindowState = new System.Windows.Forms.Button();
            this.textBox_WindowSize = new System.Windows.Forms.TextBox();
            this.button_SetWindowSize = new System.Windows.Forms.Button();
            this.button_GetWindowSize = new System.Windows.Forms.Button();
            this.textBox_1_WindowMultipleMove = new System.Windows.Forms.TextBox();
            this.button_SetWindowMultipleMove = new System.Windows.Forms.Button();
            this.textBox_2_WindowMultipleMove = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_4_WindowMultipleMove = new System.Windows.Forms.TextBox();
            this.textBox_3_WindowMultipleMove = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_WindowPosition
            // 
            this.textBox_WindowPosition.Location = new System.Drawing.Point(12, 12);
            this.textBox_WindowPosition.Name = "textBox_WindowPosition";
            this.textBox_WindowPosition.Size = new System.Drawing.Size(162, 21);
            this.textBox_WindowPosition.TabIndex = 0;
            this.textBox_WindowPosition.Text = "0:0";
            // 
            // button_GetPosition
            // 
            this.button_GetPosition.Location = new System.Drawing.Point(12, 39);
            this.button_GetPosition.Name = "button_GetPosition";
            this.button_GetPosition.Size = new System.Drawing.Size(52, 21);
            this.button_GetPosition.TabIndex = 2;
            this.button_GetPosition.Text = "Get";
            this.button_GetPosition.UseVisualStyleBackColor = true;
            this.button_GetPosition.Click += new System.EventHandler(this.button_GetPosition_Click);
            // 
            // button_SetPosition
            // 
            this.button_SetPosition.Location = new System.Drawing.Point(70, 39);
            this.button_SetPosition.Name = "button_SetPosition";
            this.button_SetPosition.Size = new System.Drawing.Size(52, 21);
            this.button_SetPosition.TabIndex = 3;
            this.button_SetPosition.Text = "Set";
            this.button_SetPosition.UseVisualStyleBackColor = true;
            this.button_SetPosition.Click += new System.EventHandler(this.button_SetPosition_Click);
            // 
            // textBox_WindowState
            // 
            this.textBox_WindowState.Location = new System.Drawing.Point(12, 178);
            this.textBox_WindowState.Name = "textBox_WindowState";
            this.textBox_WindowState.Size = new System.Drawing.Size(162, 21);
            this.textBox_WindowState.TabIndex = 4;
            this.textBox_WindowState.Text = "Normal";
            // 
            // button_SetWindowState
            // 
            this.button_SetWindowState.Location = new System.Drawing.Point(70, 205);
            this.button_SetWindowState.Name = "button_SetWindowState";
            this.button_SetWindowState.Size = new System.Drawing.Size(52, 21);
            this.button_SetWindowState.TabIndex = 6;
            this.button_SetWindowState.Text = "Set";
            this.button_SetWindowState.UseVisualStyleBackColor = true;
            this.button_SetWindowState.Click += new System.EventHandler(this.button_SetWindowState_Click);
            // 
            // button_GetWindowState
            // 
            this.button_GetWindowState.Location = new System.Drawing.Point(12, 205);
            this.button_GetWindowState.Name = "button_GetWindowState";
            this.button_GetWindowState.Size = new System.Drawing.Size(52, 21);
            this.button_GetWindowState.TabIndex = 5;
            this.button_GetWindowState.Text = "Get";
            this.button_GetWindowState.UseVisualStyleBackColor = true;
            this.button_GetWindowState.Click += new System.EventHandler(this.button_GetWindowState_Click);
            // 
            // textBox_WindowSize
            // 
            this.textBox_WindowSize.Location = new System.Drawing.Point(12, 96);
            this.textBox_WindowSize.Name = "textBox_WindowSize";
            this.textBox_WindowSize.Size = new System.Drawing.Size(162, 21);
            this.textBox_WindowSize.TabIndex = 7;
            this.textBox_WindowSize.Text = "1024:768";
            // 
            // button_SetWindowSize
            // 
            this.button_SetWindowSize.Location = new System.Drawing.Point(70, 123);
            this.button_SetWindowSize.Name = "button_SetWindowSize";
            this.button_SetWindowSize.Size = new System.Drawing.Size(52, 21);
            this.button_SetWindowSize.TabIndex = 9;
            this.button_SetWindowSize.Text = "Set";
            this.button_SetWindowSize.UseVisualStyleBackColor = true;
            this.button_SetWindowSize.Click += new System.EventHandler(this.button_SetWindowSize_Click);
            // 
            // button_GetWindowSize
            // 
            this.button_GetWindowSize.Location = new System.Drawing.Point(12, 123);
            this.button_GetWindowSize.Name = "button_GetWindowSize";
            this.button_GetWindowSize.Size = new System.Drawing.Size(52, 21);
            this.button_GetWindowSize.TabIndex = 8;
            this.button_GetWindowSize.Text = "Get";
            this.button_GetWindowSize.UseVisualStyleBackColor = true;
            this.button_GetWindowSize.Click += new System.EventHandler(this.button_GetWindowSize_Click);
            // 
            // textBox_1_WindowMultipleMove
            // 
            this.textBox_1_WindowMultipleMove.Location = new System.Drawing.Point(359, 32);
            this.textBox_1_WindowMultipleMove.Name = "textBox_1_WindowMultipleMove";
            this.textBox_1_WindowMultipleMove.Size = new System.Drawing.Size(26, 21);
            this.textBox_1_WindowMultipleMove.TabIndex = 10;
            this.textBox_1_WindowMultipleMove.Text = "1";
            // 
            // button_SetWindowMultipleMove
            // 
            this.button_SetWindowMultipleMove.Location = new System.Drawing.Point(223, 156);
            this.button_SetWindowMultipleMove.Name = "button_SetWindowMultipleMove";
            this.button_SetWindowMultipleMove.Size = new System.Drawing.Size(162, 43);
            this.button_SetWindowMultipleMove.TabIndex = 11;
            this.button_SetWindowMultipleMove.Text = "Set";
            this.button_SetWindowMultipleMove.UseVisualStyleBackColor = true;
            this.button_SetWindowMultipleMove.Click += new System.EventHandler(this.button_SetWindowMultipleMove_Click);
            // 
            // textBox_2_WindowMultipleMove
            // 
            this.textBox_2_WindowMultipleMove.Location = new System.Drawing.Point(359, 59);
            this.textBox_2_WindowMultipleMove.Name = "textBox_2_WindowMultipleMove";
            this.textBox_2_WindowMultipleMove.Size = new System.Drawing.Size(26, 21);
            this.textBox_2_WindowMultipleMove.TabIndex = 12;
            this.textBox_2_WindowMultipleMove.Text = "1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(221, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "ResizeRatioWidth: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(221, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "ResizeRatioColumn: ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(221, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "Column: ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(221, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "Row: ";
            // 
            // textBox_4_WindowMultipleMove
            // 
            this.textBox_4_WindowMultipleMove.Location = new System.Drawing.Point(359, 116);
            this.textBox_4_WindowMultipleMove.Name = "textBox_4_WindowMultipleMove";
            this.textBox_4_WindowMultipleMove.Size = new System.Drawing.Size(26, 21);
            this.textBox_4_WindowMultipleMove.TabIndex = 17;
            this.textBox_4_WindowMultipleMove.Text = "1";
            // 
            // textBox_3_WindowMultipleMove
            // 
            this.textBox_3_WindowMultipleMove.Location = new System.Drawing.Point(359, 86);
            this.textBox_3_WindowMultipleMove.Name = "textBox_3_WindowMultipleMove";
            this.textBox_3_WindowMultipleMove.Size = new System.Drawing.Size(26, 21);
            this.textBox_3_WindowMultipleMove.TabIndex = 15;
            this.textBox_3_WindowMultipleMove.Text = "1";
            // 
            // FormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 247);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox_4_WindowMultipleMove);
            this.Controls.Add(this.textBox_3_WindowMultipleMove);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_2_WindowMultipleMove);
            this.Controls.Add(this.button_SetWindowMultipleMove);
            this.Controls.Add(this.textBox_1_WindowMultipleMove);
            this.Controls.Add(this.button_SetWindowSize);
            this.Controls.Add(this.button_GetWindowSize);
            this.Controls.Add(this.textBox_WindowSize);
            this.Controls.Add(this.button_SetWindowState);
            this.Controls.Add(this.button_GetWindowState);
            this.Controls.Add(this.textBox_WindowState);
            this.Controls.Add(this.button_SetPosition);
            this.Controls.Add(this.button_GetPosition);
            this.Controls.Add(this.textBox_WindowPosition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormControl";
            this.Text = "FormControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_WindowPosition;
        private System.Windows.Forms.Button button_GetPosition;
        private System.Windows.Forms.Button button_SetPosition;
        private System.Windows.Forms.TextBox textBox_WindowState;
        private System.Windows.Forms.Button button_SetWindowState;
        private System.Windows.Forms.Button button_GetWindowState;
        private System.Windows.Forms.TextBox textBox_WindowSize;
        private System.Windows.Forms.Button button_SetWindowSize;
        private System.Windows.Forms.Button button_GetWindowSize;
        private System.Windows.Forms.TextBox textBox_1_WindowMultipleMove;
        private System.Windows.Forms.Button button_SetWindowMultipleMove;
        private System.Windows.Forms.TextBox textBox_2_WindowMultipleMove;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_4_WindowMultipleMove;
        private System.Windows.Forms.TextBox textBox_3_WindowMultipleMove;
    }
}
