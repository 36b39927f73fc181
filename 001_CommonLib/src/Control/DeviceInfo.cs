/*
 * Command carrying a device's time; until set it equals DateTime.MinValue, and the field has no
 * JSON attributes.
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class DeviceInfo : BaseCommand
    {
        public DateTime m_tDeviceTime = new DateTime();

        public DeviceInfo()
        {
        }
    }
}
