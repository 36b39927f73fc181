/*
 * Holds NTP client and server switches, a host name, a last sync time as text and a sync interval
 * in minutes; Copy is shallow.
 */
namespace CommonLib.Control
{

    [System.Serializable]
    public class NtpSetting: BaseObj
    {

        public bool ntpServerEnabled;
        public bool ntpEnabled;
        public string ntpHostName;
        public string lastSyncTime;
        public int ntpSyncIntervalMinute;

        public NtpSetting Copy()
        {
            return (NtpSetting)this.MemberwiseClone();
        }

    }
}
