/*
 * Pairs a numeric device ID with a file path string.
 */
namespace HAUtility.SolralixInfo
{
    public class SolralixInfoDeviceID
    {
        public int DeviceID { get; set; }
        public string SPPath { get; set; }
    }
}
