/*
 * Holds a device list and a camera model list, and MakeDefault builds the built-in set: four
 * device entries with IDs 5, 8, 9 and 14 and thirty-three model entries from SolralixInfoVendor's
 * factories. Each factory sets the DeviceID of one device entry: MakeIpcamType 5, MakeSsnpType 8,
 * MakeCommonType 9 and MakeOnvifType 14, so every default model has a matching device entry.
 */
using System.Collections.Generic;

namespace HAUtility.SolralixInfo
{
    public class SolralixInfoSp
    {
        /// <summary>
        /// Looked up through SolralixInfoVendor.DeviceID; MakeDefault adds one entry per ID.
        /// </summary>
        public List<SolralixInfoDeviceID> lstSolralixInfoDeviceID { get; set; }
        public List<SolralixInfoVendor> lstSolralixInfoVendor { get; set; }

        /// <summary>
        /// Both lists start empty rather than null; MakeDefault's collection initializers call Add
        /// on these lists, so without this they would throw NullReferenceException.
        /// </summary>
        public SolralixInfoSp()
        {
            lstSolralixInfoDeviceID = new List<SolralixInfoDeviceID>();
            lstSolralixInfoVendor = new List<SolralixInfoVendor>();
        }

        /// <summary>
        /// Builds a new instance on each call and reads SolralixInfoManager.SystemPath at that
        /// time, so a later change to it affects only later calls.
        /// </summary>
        public static SolralixInfoSp MakeDefault()
        {
            // The model list holds the ONVIF and common entries first, then sixteen ipcam models
            // and fifteen ssnp models; the ssnp device ports are 80 or 4000 and end up in the IP
            // and URL text.
            return new SolralixInfoSp()
            {
                lstSolralixInfoDeviceID =
                {
                    new SolralixInfoDeviceID()
                    {
                        // Paths are built from SolralixInfoManager.SystemPath, so that path must end
                        // with a separator before the file name is joined to it.
                        DeviceID = 5,
                        SPPath = SolralixInfoManager.SystemPath + "device_ipcam.dll"
                    },
                    new SolralixInfoDeviceID()
                    {
                        DeviceID = 8,
                        SPPath = SolralixInfoManager.SystemPath + "device_ssnp.dll"
                    },
                    new SolralixInfoDeviceID()
                    {
                        DeviceID = 9,
                        SPPath = SolralixInfoManager.SystemPath + "device_ipcam2.dll"
                    },
                    new SolralixInfoDeviceID()
                    {
                        DeviceID = 14,
                        SPPath = SolralixInfoManager.SystemPath + "device_onvif.dll"
                    },
                },
                lstSolralixInfoVendor =
                {
                    SolralixInfoVendor.MakeOnvifType(),
                    SolralixInfoVendor.MakeCommonType(),

                    SolralixInfoVendor.MakeIpcamType("SNC-B2315"),
                    SolralixInfoVendor.MakeIpcamType("SNC-B2331"),
                    SolralixInfoVendor.MakeIpcamType("SNC-B2335"),
                    SolralixInfoVendor.MakeIpcamType("SNC-B5368"),
                    SolralixInfoVendor.MakeIpcamType("SNC-B5395"),
                    SolralixInfoVendor.MakeIpcamType("SNC-B5399"),
                    SolralixInfoVendor.MakeIpcamType("SNC-C6225"),
                    SolralixInfoVendor.MakeIpcamType("SNC-C7225"),
                    SolralixInfoVendor.MakeIpcamType("SNC-C7478"),
                    SolralixInfoVendor.MakeIpcamType("SNC-M300"),
                    SolralixInfoVendor.MakeIpcamType("SND-3080"),
                    SolralixInfoVendor.MakeIpcamType("SND-3080C"),
                    SolralixInfoVendor.MakeIpcamType("SND-3081"),
                    SolralixInfoVendor.MakeIpcamType("SNB-2000"),
                    SolralixInfoVendor.MakeIpcamType("SNB-3000"),
                    SolralixInfoVendor.MakeIpcamType("SNV-3080"),

                    SolralixInfoVendor.MakeSsnpType("SNC-1300", 80),
                    SolralixInfoVendor.MakeSsnpType("SNC-550", 4000),
                    SolralixInfoVendor.MakeSsnpType("SNC-570", 4000),
                    SolralixInfoVendor.MakeSsnpType("SND-460V", 4000),
                    SolralixInfoVendor.MakeSsnpType("SND-560", 4000),
                    SolralixInfoVendor.MakeSsnpType("SNP-1000A", 4000),
                    SolralixInfoVendor.MakeSsnpType("SNP-3300A", 4000),
                    SolralixInfoVendor.MakeSsnpType("SNP-3301", 80),
                    SolralixInfoVendor.MakeSsnpType("SNP-3301H", 80),
                    SolralixInfoVendor.MakeSsnpType("SNP-3350", 80),
                    SolralixInfoVendor.MakeSsnpType("SNP-3370", 80),
                    SolralixInfoVendor.MakeSsnpType("SNP-3370TH", 80),
                    SolralixInfoVendor.MakeSsnpType("SNP-3750", 80),
                    SolralixInfoVendor.MakeSsnpType("SNS-100", 4000),
                    SolralixInfoVendor.MakeSsnpType("SNS-400", 4000),
                }
            };
        }
    }

}
