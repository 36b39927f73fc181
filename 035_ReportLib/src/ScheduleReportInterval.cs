namespace ReportLib
{
    /// <summary>How often ScheduledReportMan generates a report; the monthly report is the one it makes.</summary>
    public enum SCHEDULE_REPORT_INTERVAL
    {
        Monthly = 0
    }
}
