/*
 * Shows the event summary report in a ReportViewer. The constructor keeps the caller's ReportText
 * and counter, and has MatchingCount fill the report text before the controls are built. On Load
 * it switches to the TS report layout when that license is active, binds the text and the four
 * event sources, and renders.
 */
using System;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;


namespace ReportLib
{
    public partial class SummaryReportForm : CommonCustomControlLib.CustomForm
    {
        ReportText m_ReportTxt = new ReportText();
        CountEventValue m_cntValue = new CountEventValue();

        CALDAVIOEvent m_caldavio = new CALDAVIOEvent();
        DeviceEvent m_dev = new DeviceEvent();
        CameraEvent m_cam = new CameraEvent();
        AllEvent m_all = new AllEvent();


        public SummaryReportForm(ref ReportText m_txt, ref CountEventValue m_cntValue)
        {
            m_ReportTxt = m_txt;
            this.m_cntValue = m_cntValue;
            // This runs before InitializeComponent, so the report text already holds the counts
            // when Load binds it.
            m_cntValue.MatchingCount(ref m_ReportTxt);

            m_bHideUpperIcons = false;

            InitializeComponent();
            reportViewer1.PageCountMode = Microsoft.Reporting.WinForms.PageCountMode.Estimate;
        }

        private void SummaryReportForm_Load(object sender, EventArgs e)
        {
            if (CommonLib.LicenseHandler.CheckActivation( CommonLib.LICENSE_CAP.PRODUCT_TYPE_TS_NVR ))
            {
                reportViewer1.LocalReport.ReportEmbeddedResource = "ReportLib.EventSummaryReport_TS.rdlc";
            }

            // These bindings replace the type-only data sources set in the designer with live
            // objects, which must happen before RefreshReport renders.
            ReportTextBindingSource.DataSource = m_ReportTxt;

            CameraEventBindingSource.DataSource = m_cam.GetCameraEvent;
            DeviceEventBindingSource.DataSource = m_dev.GetDeviceEvent;
            CALDAVIOEventBindingSource.DataSource = m_caldavio.GetCALDAVIOEvent;
            AllEventBindingSource.DataSource = m_all.GetAllEvent;

            this.reportViewer1.RefreshReport();
        }
    }
}
