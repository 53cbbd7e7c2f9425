namespace Valdelio.Reports
{
    /// <summary>
    /// Notification methods as ReportService names them; the values are the spooler methods of
    /// Report (Print is the printer).
    /// </summary>
    public static class NotificationTypes
    {
        public enum Method
        {
            Email = (int)Report.MethodEmail,
            Print = (int)Report.MethodPrint
        }
    }
}
