/*
 * Describes one camera model with descriptive strings for its address options, built by four
 * factories that differ in DeviceID, Update and which text fields they fill.
 */
namespace HAUtility.SolralixInfo
{
    /// <summary>
    /// One camera model entry. DeviceID must match a SolralixInfoDeviceID entry so the model can find
    /// its driver.
    /// </summary>
    public class SolralixInfoVendor
    {
        public string Vendor { get; set; }
        public string Name { get; set; }
        public int DeviceID { get; set; }
        /// <summary>
        /// Set to 1 by MakeCommonType and MakeIpcamType and to 0 by the other two factories.
        /// </summary>
        public int Update { get; set; }
        public string AddressType { get; set; }
        public string IP { get; set; }
        public string URL { get; set; }
        /// <summary>
        /// Of this and iPOLiSDDNS the factories fill exactly one, except MakeOnvifType, which
        /// leaves both empty.
        /// </summary>
        public string QuavilorDDNS { get; set; }
        public string iPOLiSDDNS { get; set; }

        /// <summary>
        /// DeviceID 9 is the common entry, mapped to device_ipcam2.dll in SolralixInfoSp.
        /// </summary>
        public static SolralixInfoVendor MakeCommonType()
        {
            // Each factory returns a new object, so changing one entry does not affect the others.
            return new SolralixInfoVendor()
            {
                Vendor = "Quavilor",
                Name = "Quavilor Network Camera/Encoder",
                DeviceID = 9,
                Update = 1,
                AddressType = "IP, URL, dalbeRex DDNS",
                IP = "IP, HTTP PORT(80), DEVICE PORT(4520)",
                URL = "URL, HTTP PORT(80), DEVICE PORT(4520)",
                iPOLiSDDNS = "DDNS ID, DISABLE MAC",
                QuavilorDDNS = "",
            };
        }

        /// <summary>
        /// Only Name varies between calls; every ipcam model gets DeviceID 5 and the same address
        /// text.
        /// </summary>
        public static SolralixInfoVendor MakeIpcamType(string name)
        {
            return new SolralixInfoVendor()
            {
                Vendor = "Quavilor",
                Name = name,
                DeviceID = 5,
                Update = 1,
                AddressType = "IP, URL, Quavilor DDNS",
                IP = "IP, HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001)",
                URL = "URL, HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001)",
                iPOLiSDDNS = "",
                QuavilorDDNS = "HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001), MAC",
            };
        }

        /// <summary>
        /// devicePort goes into both IP and URL; for example 4000 gives IP = "IP, HTTP PORT(80),
        /// DEVICE PORT(4000)".
        /// </summary>
        public static SolralixInfoVendor MakeSsnpType(string name, int devicePort)
        {
            return new SolralixInfoVendor()
            {
                Vendor = "Quavilor",
                Name = name,
                DeviceID = 8,
                Update = 0,
                AddressType = "IP, URL, dalbeRex DDNS",
                IP = string.Format("IP, HTTP PORT(80), DEVICE PORT({0})", devicePort),
                URL = string.Format("URL, HTTP PORT(80), DEVICE PORT({0})", devicePort),
                iPOLiSDDNS = "DDNS ID, DISABLE MAC",
                QuavilorDDNS = "",
            };
        }

        public static SolralixInfoVendor MakeOnvifType()
        {
            // string.Format with no arguments returns the text unchanged since it has no
            // placeholders; URL stays empty, so only IP addressing is described.
            return new SolralixInfoVendor()
            {
                Vendor = "Quavilor",
                Name = "ONVIF",
                DeviceID = 14,
                Update = 0,
                AddressType = "IP",
                IP = string.Format("IP, HTTP PORT(80), MODE(TCP)"),
                URL = "",
                iPOLiSDDNS = "",
                QuavilorDDNS = "",
            };
        }
    }
}
