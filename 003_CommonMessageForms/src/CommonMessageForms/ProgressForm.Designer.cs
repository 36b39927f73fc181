namespace CommonMessageForms
{
    partial class ProgressForm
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
            this.customProgressBar = new CustomControls.CustomProgressBar();
            this.lb_Message = new System.Windows.Forms.Label();
            this.lb_Percent = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.customProgressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Size = new System.Drawing.Size(423, 33);
            // 
            // customProgressBar
            // 
            this.customProgressBar.BackColor = System.Drawing.Color.AliceBlue;
            this.customProgressBar.Location = new System.Drawing.Point(50, 85);
            this.customProgressBar.Name = "customProgressBar";
            this.customProgressBar.Size = new System.Drawing.Size(324, 9);
            this.customProgressBar.TabIndex = 1;
            this.customProgressBar.TabStop = false;
            // 
            // lb_Message
            // 
            this.lb_Message.AutoSize = true;
            this.lb_Message.Location = new System.Drawing.Point(47, 57);
            this.lb_Message.Name = "lb_Message";
            this.lb_Message.Size = new System.Drawing.Size(134, 13);
            this.lb_Message.TabIndex = 2;
            this.lb_Message.Text = "";
            // 
            // lb_Percent
            // 
            this.lb_Percent.AutoSize = true;
            this.lb_Percent.Location = new System.Drawing.Point(350, 69);
            this.lb_Percent.Name = "lb_Percent";
            this.lb_Percent.Size = new System.Drawing.Size(27, 13);
            this.lb_Percent.TabIndex = 3;
            this.lb_Percent.Text = "%";
            // 
            // ProgressForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(423, 114);
            this.Controls.Add(this.lb_Percent);
            this.Controls.Add(this.lb_Message);
            this.Controls.Add(this.customProgressBar);
            this.Name = "ProgressForm";
            this.Text = "ProgressForm";
            this.Controls.SetChildIndex(this.customProgressBar, 0);
            this.Controls.SetChildIndex(this.lb_Message, 0);
            this.Controls.SetChildIndex(this.lb_Percent, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            ((System.ComponentModel.ISupportInitialize)(this.customProgressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CustomControls.CustomProgressBar customProgressBar;
        private System.Windows.Forms.Label lb_Message;
        private System.Windows.Forms.Label lb_Percent;
    }
}
