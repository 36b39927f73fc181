/*
 * Keeps the saved filter and the monthly schedule for the scheduled event report.
 * SetFilterOptionForScheduledReport serializes a LogQuery to a file under the install folder, and
 * GetFiterOptionForScheduledReport reads it back. ScheduleMonthlyReport uses CheckDate and the
 * registry marker read by IsPrevReportGenerated to decide whether to build a query, then
 * RequestScheduledReport reloads the saved filter and sets its range to the whole previous month.
 * SaveScheduledReportGenHistory writes that marker, and the timer flag lives in the registry too.
 * One shared popup form reports success, failure or a missing filter.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.Windows.Forms;

using CommonLib;
using CommonLib.Control;
using CommonMessageForms;

namespace ReportLib
{
    public class ScheduledReportMan
    {
        /// <summary>
        /// Full path of the serialized filter file, fixed at construction and used for both saving
        /// and loading.
        /// </summary>
        string m_sFileName = null;
        public ScheduledReportMan()
        {
            // The file sits in the System subfolder of the install path read from the registry, as
            // install path followed by \System\reportFilter.dat.
            string strInstallPath = CommonLib.CommUtil.GetInstPathRegValue();
            m_sFileName = String.Format("{0}\\System\\reportFilter.dat", strInstallPath);
        }

        #region Message Popup
        /// <summary>
        /// One popup is shared by all three messages, so a second message reuses the open window
        /// and only swaps its text.
        /// </summary>
        OneBtnForm WarningForm;
        /// <summary>
        /// If the popup is already open, this only changes its text and brings it forward, so no
        /// second window is created.
        /// </summary>
        private void ShowNoFilterWarning()
        {
            if (WarningForm == null)
            {
                Screen scrMessage = Screen.PrimaryScreen;
                WarningForm = new OneBtnForm("필터설정 없음", MSG_IMAGE_TYPE.MSG_IMG_top_icon_warnning, scrMessage);
                // The close callback disposes the form and clears the field, so the next message
                // builds a fresh form.
                WarningForm.DeleCloseForm = new OneBtnForm.DelegateCloseForm(CloseMessagePopUp);
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_NO_FILTER_OPTION");
                WarningForm.TopMost = true;
                WarningForm.Show();
            }
            else
            {
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_NO_FILTER_OPTION");
                WarningForm.TopMost = true;
                WarningForm.Activate();
            }
        }

        private void ShowFilterSetSuccess()
        {
            if (WarningForm == null)
            {
                Screen scrMessage = Screen.PrimaryScreen;
                WarningForm = new OneBtnForm("성공", MSG_IMAGE_TYPE.MSG_IMG_top_icon_warnning, scrMessage);
                WarningForm.DeleCloseForm = new OneBtnForm.DelegateCloseForm(CloseMessagePopUp);
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_SET_FILTER");
                WarningForm.TopMost = true;
                WarningForm.Show();
            }
            else
            {
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_SET_FILTER");
                WarningForm.TopMost = true;
                WarningForm.Activate();
            }
        }

        private void ShowFilterSetFail()
        {
            if (WarningForm == null)
            {
                Screen scrMessage = Screen.PrimaryScreen;
                WarningForm = new OneBtnForm("실패", MSG_IMAGE_TYPE.MSG_IMG_top_icon_error, scrMessage);
                WarningForm.DeleCloseForm = new OneBtnForm.DelegateCloseForm(CloseMessagePopUp);
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_SET_FILTER_FAIL");
                WarningForm.TopMost = true;
                WarningForm.Show();
            }
            else
            {
                WarningForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_MSG_EVENT_SET_FILTER_FAIL");
                WarningForm.TopMost = true;
                WarningForm.Show();
            }
        }

        /// <summary>
        /// Disposing and nulling the field is what lets the next Show method take its create branch
        /// again.
        /// </summary>
        void CloseMessagePopUp()
        {
            if (WarningForm != null)
            {
                WarningForm.Dispose();
                WarningForm = null;
            }
        }
        #endregion

        /// <summary>
        /// Serializes the whole LogQuery with BinaryFormatter into memory, then writes those bytes
        /// to the filter file. Returns true and shows the success popup; any exception is traced,
        /// shows the failure popup and returns false.
        /// </summary>
        public bool SetFilterOptionForScheduledReport(LogQuery filter)
        {
            try
            {
                MemoryStream memStrm = new MemoryStream();
                BinaryFormatter binFmt = new BinaryFormatter();
                binFmt.Serialize(memStrm, filter);
                byte[] buf = memStrm.ToArray();

                FileStream fs = new FileStream(m_sFileName, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Write(buf.ToArray(), 0, buf.Length);
                fs.Close();

                memStrm.Close();
                memStrm.Dispose();
                memStrm = null;
                buf = null;

                ShowFilterSetSuccess();

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Report] Fail to save filter options: {0}", ex.ToString());
                ShowFilterSetFail();

                return false;
            }
        }

        /// <summary>
        /// Holds the query from the last RequestScheduledReport call, which may be null if the
        /// filter file could not be loaded; ReGetLogFilter hands it back.
        /// </summary>
        public LogQuery filter = new LogQuery();
        /// <summary>
        /// Reads the whole filter file into a buffer and deserializes it as a LogQuery. A missing
        /// file is only traced and returns null, while any other error also shows a modal message
        /// box before returning null.
        /// </summary>
        public LogQuery GetFiterOptionForScheduledReport()
        {
            try
            {
                FileStream fsIn = new FileStream(m_sFileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fsIn);

                // The file length is cast to int, so ReadBytes reads the whole file in one call.
                long length = new FileInfo(m_sFileName).Length;
                byte[] buf = reader.ReadBytes((int)length);

                fsIn.Close();
                fsIn.Dispose();
                fsIn = null;

                reader.Close();
                MemoryStream memStrm = new MemoryStream(buf);
                BinaryFormatter binFmt = new BinaryFormatter();
                memStrm.Position = 0; // MUST: Position to 0
                return (LogQuery)binFmt.Deserialize(memStrm);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Trace.WriteLine("[Report] A filter option file does not exist: {0}", ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Report] Fail to load filter options: {0}", ex.ToString());
                MessageBox.Show(String.Format("Fail to load filter options: {0}", ex.ToString()), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Scheduled Monthly Report
        /// </summary>
        public LogQuery ScheduleMonthlyReport(bool checkDate)
        {
            // In January both values roll back to December of the previous year; in any other
            // month the year stays and the month drops by one.
            int nYear = (DateTime.Now.Month != 1) ? DateTime.Now.Year : DateTime.Now.Year - 1;
            int nMonth = (DateTime.Now.Month == 1) ? 12 : DateTime.Now.Month - 1;

            // With checkDate false the query is built at once; with true it is built only if no
            // report was recorded for the previous month and the current time passes CheckDate.
            // Otherwise null is returned.
            if (checkDate == true)
            {
                if (IsPrevReportGenerated(SCHEDULE_REPORT_INTERVAL.Monthly, DateTime.Now) == false)
                {
                    if (CheckDate(DateTime.Now, SCHEDULE_REPORT_INTERVAL.Monthly) == true)
                    {
                        return RequestScheduledReport(nYear, nMonth, 0, SCHEDULE_REPORT_INTERVAL.Monthly);
                    }
                }
            }
            else
            {
                return RequestScheduledReport(nYear, nMonth, 0, SCHEDULE_REPORT_INTERVAL.Monthly);
            }

            return null;
        }

        /// <summary>
        /// True only for the Monthly interval during hour 0 of the first day of a month, so a timer
        /// has to call it inside that hour for a monthly report to run.
        /// </summary>
        public bool CheckDate(DateTime time, SCHEDULE_REPORT_INTERVAL interval)
        {
            if ((interval == SCHEDULE_REPORT_INTERVAL.Monthly)
                    && (time.Day == 1) && (time.Hour == 0))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reloads the filter from disk on every call and overwrites the filter field, even with
        /// null. For Monthly, the start is 00:00:00 on day 1 and the end is 23:59:59 on the last
        /// day. For February in a leap year, DaysInMonth gives 29. Other intervals return the
        /// loaded filter with its dates unchanged.
        /// </summary>
        public LogQuery RequestScheduledReport(int year, int month, int day, SCHEDULE_REPORT_INTERVAL interval)
        {
            // Read from file
            filter = GetFiterOptionForScheduledReport();
            if (filter == null)
            {
                return null;
            }

            if (interval == SCHEDULE_REPORT_INTERVAL.Monthly)
            {
                filter.m_tStart = new System.DateTime(year, month, 1, 0, 0, 0);
                filter.m_tEnd = new System.DateTime(year, month, DateTime.DaysInMonth(year, month), 23, 59, 59);
            }

            return filter;
        }

        public LogQuery ReGetLogFilter()
        {
            return filter;
        }

        /// <summary>
        /// The registry value holds year and month joined with no zero padding, so month 3 is
        /// written as "3", not "03". The comparison uses today minus one month, which matches the
        /// January rollover in ScheduleMonthlyReport.
        /// </summary>
        public bool IsPrevReportGenerated(SCHEDULE_REPORT_INTERVAL interval, DateTime today)
        {
            string prevReportGenDate = "";
            CommonLib.CommUtil.GetRegValue("Console\\PrevReportGen", ref prevReportGenDate);

            if (interval == SCHEDULE_REPORT_INTERVAL.Monthly)
            {
                DateTime prevMonth = today.AddMonths(-1);
                if (prevReportGenDate.Equals(String.Format("{0}{1}", prevMonth.Year.ToString(), prevMonth.Month.ToString())))
                    return true;
                else
                    return false;
            }

            return true; // Only for Monthly
        }

        /// <summary>
        /// Stores the same year-and-month string that IsPrevReportGenerated compares. The
        /// reportDate must fall in the month before the next check for that check to return true.
        /// </summary>
        public void SaveScheduledReportGenHistory(DateTime reportDate, SCHEDULE_REPORT_INTERVAL interval)
        {
            if (interval == SCHEDULE_REPORT_INTERVAL.Monthly)
            {
                CommonLib.CommUtil.SetRegValue("Console\\PrevReportGen", String.Format("{0}{1}", reportDate.Year.ToString(), reportDate.Month.ToString()));
            }
        }

        /// <summary>
        /// Stores "1" for on and "0" for off under Console\TimerOn.
        /// </summary>
        public void SetTimerRegValue( bool turnOn )
        {
            if (turnOn == false)
            {
                string value = "0";
                CommonLib.CommUtil.SetRegValue( "Console\\TimerOn", value );
            }
            else if( turnOn == true )
            {
                string value = "1";
                CommonLib.CommUtil.SetRegValue( "Console\\TimerOn", value );
            }
        }

        /// <summary>
        /// Returns the raw string left in the ref argument by GetRegValue, which starts out empty,
        /// and does not parse it.
        /// </summary>
        public string GetTimerRegValue()
        {
            string sValue = "";
            CommonLib.CommUtil.GetRegValue( "Console\\TimerOn", ref sValue );
            return sValue;
        }

    }
}
