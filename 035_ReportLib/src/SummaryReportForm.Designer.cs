namespace ReportLib
{
    partial class SummaryReportForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryReportForm));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.ReportTextBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CALDAVIOEventBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DeviceEventBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.AllEventBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CameraEventBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReportTextBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CALDAVIOEventBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceEventBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AllEventBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraEventBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // FormHeader
            // 
            this.FormHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FormHeader.BackgroundImage")));
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(811, 29);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.FormBody.Controls.Add(this.reportViewer1);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(811, 595);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(784, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.BackColor = System.Drawing.Color.Transparent;
            this.MaximizeButton.Location = new System.Drawing.Point(763, 5);
            this.MaximizeButton.UseVisualStyleBackColor = false;
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(763, 5);
            this.RestoreButton.Size = new System.Drawing.Size(17, 17);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(742, 5);
            // 
            // ReportTextBindingSource
            // 
            this.ReportTextBindingSource.DataSource = typeof(ReportLib.ReportText);
            // 
            // CALDAVIOEventBindingSource
            // 
            this.CALDAVIOEventBindingSource.DataMember = "GetCALDAVIOEvent";
            this.CALDAVIOEventBindingSource.DataSource = typeof(ReportLib.CALDAVIOEvent);
            // 
            // DeviceEventBindingSource
            // 
            this.DeviceEventBindingSource.DataMember = "GetDeviceEvent";
            this.DeviceEventBindingSource.DataSource = typeof(ReportLib.DeviceEvent);
            // 
            // AllEventBindingSource
            // 
            this.AllEventBindingSource.DataMember = "GetAllEvent";
            this.AllEventBindingSource.DataSource = typeof(ReportLib.AllEvent);
            // 
            // CameraEventBindingSource
            // 
            this.CameraEventBindingSource.DataMember = "GetCameraEvent";
            this.CameraEventBindingSource.DataSource = typeof(ReportLib.CameraEvent);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "ReportText";
            reportDataSource1.Value = this.ReportTextBindingSource;
            reportDataSource2.Name = "CALDAVIOEvent";
            reportDataSource2.Value = this.CALDAVIOEventBindingSource;
            reportDataSource3.Name = "DeviceEvent";
            reportDataSource3.Value = this.DeviceEventBindingSource;
            reportDataSource4.Name = "AllEventData";
            reportDataSource4.Value = this.AllEventBindingSource;
            reportDataSource5.Name = "CameraEvent";
            reportDataSource5.Value = this.CameraEventBindingSource;
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource3);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource4);
            this.reportViewer1.LocalReport.DataSources.Add(reportDataSource5);
            this.reportViewer1.LocalReport.ReportEmbeddedResource = "ReportLib.EventSummaryReport.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(811, 595);
            this.reportViewer1.TabIndex = 0;
            // 
            // SummaryReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 624);
            this.CloseButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.CloseButtonImageSet")));
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.MaximizeButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.MaximizeButtonImageSet")));
            this.MinimizeButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.MinimizeButtonImageSet")));
            this.Name = "SummaryReportForm";
            this.RestoreButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.RestoreButtonImageSet")));
            this.Text = "SummaryReportForm";
            this.Load += new System.EventHandler(this.SummaryReportForm_Load);
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReportTextBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CALDAVIOEventBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceEventBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AllEventBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CameraEventBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource ReportTextBindingSource;
        private System.Windows.Forms.BindingSource CALDAVIOEventBindingSource;
        private System.Windows.Forms.BindingSource DeviceEventBindingSource;
        private System.Windows.Forms.BindingSource CameraEventBindingSource;
        private System.Windows.Forms.BindingSource AllEventBindingSource;
    }
}
