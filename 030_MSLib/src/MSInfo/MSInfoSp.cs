/*
 * Builds a default table of device adapter settings. MSInfoDeviceID pairs a device id with the
 * library file that serves it, and MSInfoVendor describes one model's addressing options as text.
 * MSInfoSp.MakeDefault fills both lists: the id list by hand, and the vendor list through static
 * factories that each fix the device id and the texts for one protocol family. Every id a factory
 * sets (5, 8, 9, 14, 15) has exactly one entry in the id list.
 */
using System.Collections.Generic;
using System.Text;

namespace MSLib.MSInfo { 
	// device id (5, 8, 9, 14, 15) and SPs
	public class MSInfoDeviceID
	{
		/// <summary>
		/// SPPath is a bare file name with no directory, so the caller decides where the file is
		/// loaded from.
		/// </summary>
		public int DeviceID {set; get;}
		public string SPPath {set; get;}
		public MSInfoDeviceID () { }
	}

	// vendor information
	public class MSInfoVendor
	{
		/// <summary>
		/// DeviceID, Update and SUNAPI are integers. All other fields are free text that lists
		/// address options separated by commas, with port numbers in parentheses.
		/// </summary>
		public string Vendor {set; get;}
		public string Name {set; get;}
		public int DeviceID {set; get;}
		public int Update {set; get;}
		public string AddressType {set; get;}

		public string IP {set; get;}
		public string URL {set; get;}
		public string SamsungDDNS {set; get;}
		public string iPOLiSDDNS {set; get;}
		public int SUNAPI { set; get; }

		// param(vendor, name, deviceid, update, iptype, ip, url, ipolisddns, samsungddns);
		public static MSInfoVendor MakeCommonType()
		{
			// One generic entry with device id 9. It is the only factory that sets SUNAPI to 1,
			// and its Update is 1.
			var ret = new MSInfoVendor()
			{
				Vendor = "Samsung",
				Name = "Samsung Network Camera/Encoder",
				DeviceID = 9,
				Update = 1,
				AddressType = "IP, URL, dalbeRex DDNS",
				IP = "IP, HTTP PORT(80), DEVICE PORT(4520)",
				URL = "URL, HTTP PORT(80), DEVICE PORT(4520)",
				iPOLiSDDNS = "DDNS ID, DISABLE MAC",
				SamsungDDNS = "",
				SUNAPI = 1
			};

			return ret;
		}

		/// <summary>
		/// Only the model name varies. The id is fixed at 5 and Update at 1, and the DDNS text is
		/// filled in the SamsungDDNS field while iPOLiSDDNS stays empty, the reverse of the other
		/// factories.
		/// </summary>
		public static MSInfoVendor MakeIpcamType(string name)
		{
			var ret = new MSInfoVendor()
			{
				Vendor = "Samsung",
				Name = name,
				DeviceID = 5,
				Update = 1,
				AddressType = "IP, URL, Samsung DDNS",
				IP = "IP, HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001)",
				URL = "URL, HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001)",
				iPOLiSDDNS = "",
				SamsungDDNS = "HTTP SPIN PORT(80), DISABLE DEVICE PORT(60001), MAC",
				SUNAPI = 0
			};

			return ret;
		}

		/// <summary>
		/// The port text is built from devicePort. For example, devicePort 4000 gives IP "IP, HTTP
		/// PORT(80), DEVICE PORT(4000)" and URL "URL, HTTP PORT(80), DEVICE PORT(4000)", while the
		/// HTTP port stays 80.
		/// </summary>
		public static MSInfoVendor MakeSsnpType(string name, int devicePort)
		{
			var ret = new MSInfoVendor()
			{
				Vendor = "Samsung",
				Name = name,
				DeviceID = 8,
				Update = 0,
				AddressType = "IP, URL, dalbeRex DDNS",
				IP = "IP, HTTP PORT(80), DEVICE PORT(" + devicePort.ToString() + ")",
				URL = "URL, HTTP PORT(80), DEVICE PORT(" + devicePort.ToString() + ")",
				iPOLiSDDNS = "DDNS ID, DISABLE MAC",
				SamsungDDNS = "",
				SUNAPI = 0
			};

			return ret;
		}

		/// <summary>
		/// IP is the only address type here, so URL and both DDNS texts are empty.
		/// </summary>
		public static MSInfoVendor MakeOnvifType()
		{
			var ret = new MSInfoVendor()
			{
				Vendor = "Samsung",
				Name = "ONVIF",
				DeviceID = 14,
				Update = 0,
				AddressType = "IP",
				IP = "IP, HTTP PORT(80), MODE(TCP)",
				URL = "",
				iPOLiSDDNS = "",
				SamsungDDNS = "",
				SUNAPI = 0
			};

			return ret;
		}

		/// <summary>
		/// Device id 15. Its IP and URL texts name only the HTTP port and no device port.
		/// </summary>
		public static MSInfoVendor MakeSunapiType()
		{
			var ret = new MSInfoVendor()
			{
				Vendor = "Samsung",
				Name = "Samsung SUNAPI",
				DeviceID = 15,
				Update = 0,
				AddressType = "IP, URL, dalbeRex DDNS",
				IP = "IP, HTTP PORT(80)",
				URL = "URL, HTTP PORT(80)",
				iPOLiSDDNS = "DDNS ID, DISABLE MAC",
				SamsungDDNS = "",
				SUNAPI = 0
			};

			return ret;
		}
	}

	// main class
	public class MSInfoSp
	{
		public List<MSInfoDeviceID> lstMSInfoDeviceID {set; get;}
		public List<MSInfoVendor> lstMSInfoVendor {set; get;}

		public MSInfoSp()
		{
			// The lists must exist before MakeDefault runs, because its nested collection
			// initializers call Add on these instances instead of assigning new lists. If these
			// assignments were missing, MakeDefault would throw a NullReferenceException.
			lstMSInfoDeviceID = new List<MSInfoDeviceID>();
			lstMSInfoVendor = new List<MSInfoVendor>();
		}

		/// <summary>
		/// Each call returns a new instance with 5 id entries and 34 vendor entries. The vendor
		/// entries keep the order they are added in: ONVIF, SUNAPI and the generic entry first,
		/// then 16 entries from MakeIpcamType and 15 from MakeSsnpType.
		/// </summary>
		public static MSInfoSp MakeDefault()
		{
			var ret = new MSInfoSp()
			{
				lstMSInfoDeviceID =
				{
					new MSInfoDeviceID()
					{
						DeviceID = 5,
						SPPath = "device_ipcam.dll"
					},
					new MSInfoDeviceID()
					{
						DeviceID = 8,
						SPPath = "device_ssnp.dll"
					},
					new MSInfoDeviceID()
					{
						DeviceID = 9,
						SPPath = "device_ipcam2.dll"
					},
					new MSInfoDeviceID()
					{
						DeviceID = 14,
						SPPath = "device_onvif.dll"
					},
					new MSInfoDeviceID()
					{
						DeviceID = 15,
						SPPath = "device_sunapi.dll"
					}
				},
				lstMSInfoVendor =
				{
					MSInfoVendor.MakeOnvifType(),
					MSInfoVendor.MakeSunapiType(),
					MSInfoVendor.MakeCommonType(),
					MSInfoVendor.MakeIpcamType("SNC-B2315"),
					MSInfoVendor.MakeIpcamType("SNC-B2331"),
					MSInfoVendor.MakeIpcamType("SNC-B2335"),
					MSInfoVendor.MakeIpcamType("SNC-B5368"),
					MSInfoVendor.MakeIpcamType("SNC-B5395"),
					MSInfoVendor.MakeIpcamType("SNC-B5399"),
					MSInfoVendor.MakeIpcamType("SNC-C6225"),
					MSInfoVendor.MakeIpcamType("SNC-C7225"),
					MSInfoVendor.MakeIpcamType("SNC-C7478"),
					MSInfoVendor.MakeIpcamType("SNC-M300"),
					MSInfoVendor.MakeIpcamType("SND-3080"),
					MSInfoVendor.MakeIpcamType("SND-3080C"),
					MSInfoVendor.MakeIpcamType("SND-3081"),
					MSInfoVendor.MakeIpcamType("SNB-2000"),
					MSInfoVendor.MakeIpcamType("SNB-3000"),
					MSInfoVendor.MakeIpcamType("SNV-3080"),
					MSInfoVendor.MakeSsnpType("SNC-1300", 80),
					MSInfoVendor.MakeSsnpType("SNC-550", 4000),
					MSInfoVendor.MakeSsnpType("SNC-570", 4000),
					MSInfoVendor.MakeSsnpType("SND-460V", 4000),
					MSInfoVendor.MakeSsnpType("SND-560", 4000),
					MSInfoVendor.MakeSsnpType("SNP-1000A", 4000),
					MSInfoVendor.MakeSsnpType("SNP-3300A", 4000),
					MSInfoVendor.MakeSsnpType("SNP-3301", 80),
					MSInfoVendor.MakeSsnpType("SNP-3301H", 80),
					MSInfoVendor.MakeSsnpType("SNP-3350", 80),
					MSInfoVendor.MakeSsnpType("SNP-3370", 80),
					MSInfoVendor.MakeSsnpType("SNP-3370TH", 80),
					MSInfoVendor.MakeSsnpType("SNP-3750", 80),
					MSInfoVendor.MakeSsnpType("SNS-100", 4000),
					MSInfoVendor.MakeSsnpType("SNS-400", 4000)
				}
			};

			return ret;
		}
	}
}
