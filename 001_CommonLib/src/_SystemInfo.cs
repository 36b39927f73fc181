/*
 * Collects and applies host settings for the recording server through static helpers. Network
 * adapters come from the native adapter list or from a cached text file, disks and DNS servers
 * come from WMI queries, and vendor and device mappings come from the registry. Adapter records
 * are kept only for two adapter type codes, and GetSystemConfig rotates that list so an adapter
 * with an address comes first. Performance counters live in static fields that StartDiagnostics
 * must create before GetSystemInformation or StopDiagnostics run. Mail, clock and shutdown
 * requests are formatted here and handed on to helper classes or Win32 calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using Microsoft.Win32;

using CommonLib.Units;
using MSInfoManager = HAUtility.SolralixInfo.SolralixInfoManager;
using CommonLib.Control;

namespace CommonLib
{
	[Serializable]
	public class _SystemInfo
	{
		/// <summary>
		/// Return codes of GetAdaptersInfo: success, or a buffer too small for the whole adapter
		/// list, in which case the required byte count is written back through the size argument.
		/// </summary>
		private static int ERROR_SUCCESS = 0x00000000;
		private static int ERROR_BUFFER_OVERFLOW = 0x0000006F;
		private static int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
		private static int MAX_ADAPTER_NAME_LENGTH = 256;
		private static int MAX_ADAPTER_ADDRESS_LENGTH = 8;

		/// <summary>
		/// SE_PRIVILEGE_ENABLED switches the privilege on in AdjustTokenPrivileges, the TOKEN_
		/// rights are what OpenProcessToken must ask for to read and change the token, and the EWX_
		/// values are OR-ed into the ExitWindowsEx mode.
		/// </summary>
		static int SE_PRIVILEGE_ENABLED = 0x00000002;
		static int TOKEN_QUERY = 0x00000008;
		static int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
		static int EWX_LOGOFF = 0;
		static int EWX_SHUTDOWN = 0x00000001;
		static int EWX_REBOOT = 0x00000002;
		static int EWX_FORCE = 0x00000004;
		static int EWX_POWEROFF = 0x00000008;
		static int EWX_FORCEIFHUNG = 0x00000010;

		/// <summary>
		/// Fills a caller buffer with a chain of adapter records; CharSet.Ansi makes the
		/// fixed-length strings marshal as single-byte text, as the native records store them.
		/// </summary>
		[DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
		private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int32 pBufOutLen);

		[DllImport("kernel32.dll", ExactSpelling = true)]
		private static extern IntPtr GetCurrentProcess();

		[DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
		static extern int OpenProcessToken(IntPtr h, int acc, ref IntPtr phtok);

		[DllImport("advapi32.dll", SetLastError = true)]
		static extern int LookupPrivilegeValue(string host, string name, ref long pluid);


		[DllImport("advapi32.dll", ExactSpelling = true, SetLastError = true)]
		static extern int AdjustTokenPrivileges(
			IntPtr htok,
			Boolean disall,
			P_TOKEN_PRIVILEGES newst,
			int len,
			IntPtr prev,
			IntPtr relen
			);


		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		static extern int ExitWindowsEx(int flg, int rea);

		/// <summary>
		/// Pack = 1 keeps Luid at offset 4, right after the count, as in the native one-entry
		/// privilege list; default packing would move the long to offset 8 and shift Attributes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private class P_TOKEN_PRIVILEGES
		{
			public int PrivilegeCount;
			public long Luid;
			public int Attributes;
		}
		
		[StructLayout(LayoutKind.Sequential)]
		private class IP_ADDRESS_STRING
		{
			/// <summary>
			/// Sixteen characters hold a dotted IPv4 address of at most 15 characters plus the
			/// terminating null.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public string Address;
		}

		[StructLayout(LayoutKind.Sequential)]
		private class IP_ADDR_STRING
		{
			/// <summary>
			/// Next points to a further native entry; the code here reads only this embedded first
			/// entry of each list.
			/// </summary>
			public IntPtr Next;
			public readonly IP_ADDRESS_STRING IpAddress = new IP_ADDRESS_STRING();
			public readonly IP_ADDRESS_STRING IpMask = new IP_ADDRESS_STRING();
			public Int32 Context;
		};

		/// <summary>
		/// Mirrors the native adapter record field for field, so PtrToStructure can copy one record
		/// out of the buffer; field order and sizes must stay as they are.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class IP_ADAPTER_INFO
		{
			/// <summary>
			/// Holds the address of the following record in the same buffer, or zero after the last
			/// one, which is what ends the adapter walks.
			/// </summary>
			public IntPtr Next;
			public Int32 ComboIndex;
			/// <summary>
			/// 260 and 132 are the name and description limits declared above plus 4, the buffer
			/// sizes the native record uses.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string AdapterName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
			public string AdapterDescription;
			public UInt32 AddressLength;
			/// <summary>
			/// Eight bytes are reserved, but only the first six are formatted as the MAC string.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public Byte[] Address;
			public Int32 Index;
			public UInt32 Type;
			public UInt32 DhcpEnabled;
			public IntPtr CurrentIpAddress;
			public readonly IP_ADDR_STRING IpAddressList = new IP_ADDR_STRING();
			public readonly IP_ADDR_STRING GatewayList = new IP_ADDR_STRING();
			public readonly IP_ADDR_STRING DhcpServer = new IP_ADDR_STRING();
			[MarshalAs(UnmanagedType.Bool)]
			public Boolean HaveWins;
			public readonly IP_ADDR_STRING PrimaryWinsServer = new IP_ADDR_STRING();
			public readonly IP_ADDR_STRING SecondaryWinsServer = new IP_ADDR_STRING();
			public Int32 LeaseObtained;
			public Int32 LeaseExpires;
		};

		/// <summary>
		/// Rebuilds both lists in Info from two registry trees: numbered device IDs with their
		/// SPPath value, then vendor and device pairs with their settings. It returns -1 if either
		/// root key is missing and OK otherwise, including after a logged exception, so the lists
		/// may hold only what was read before the failure.
		/// </summary>
		public static int GetRegistryInfo(ref RegInfo Info)
		{
			string	strValue = "";
			Vendor	xVendor = null;
			RegistryKey	rkVendorPath = null;
			RegistryKey	rkVendor = null;
			RegistryKey	rkDevice = null;
			RegistryKey rkDeviceID = null;
			RegistryKey rkDeviceIDItem = null;
			DeviceID xDeviceID = null;

			String[] arDeviceIDList = null;
			String[] arVendorList = null;
			String[] arDeviceList = null;

			String szLocation = "";
			String szPath = "";
			String szVersion = "";

			String szDevice = "";
			String szVendor = "";

			try
			{
				Info.m_lstDeviceID.Clear();
				Info.m_lstVendor.Clear();

				// strValue starts as "", so this branch is always taken and the else branch never
				// runs.
				if (strValue != null)
				{
					szPath = DEF_NETWORK.XNS_REG_SHORT_PATH + @"\Device ID";
					// Opened read-only; if this key is missing the vendor tree is never read.
					rkDeviceID = Registry.LocalMachine.OpenSubKey(szPath, false);

					if (rkDeviceID == null)
						return -1;

					arDeviceIDList = rkDeviceID.GetSubKeyNames();

					for (int i = 0; i < arDeviceIDList.Length; i++)
					{
						szDevice = arDeviceIDList[i];
						rkDeviceIDItem = rkDeviceID.OpenSubKey(szDevice);

						xDeviceID = new DeviceID();
						// Subkey names must be decimal, so "3" gives device ID 3; a non-numeric
						// name throws and ends the whole read in the catch below.
						xDeviceID.m_nDeviceID = Int32.Parse(szDevice);
						// If a subkey has no SPPath value, GetValue returns null and ToString
						// throws, which also ends the read.
						xDeviceID.m_strSPPath = rkDeviceIDItem.GetValue("SPPath").ToString();

						Info.m_lstDeviceID.Add(xDeviceID);
					}

					szPath = DEF_NETWORK.XNS_REG_SHORT_PATH + @"\Vendor";
					rkVendorPath = Registry.LocalMachine.OpenSubKey(szPath, false);

					if (rkVendorPath == null)
						return -1;

					arVendorList = rkVendorPath.GetSubKeyNames();

					for (int i = 0; i < arVendorList.Length; i++)
					{
						szVendor = arVendorList[i];
						rkDevice = rkVendorPath.OpenSubKey(szVendor);

						// Vendors form two levels, each vendor key holding one subkey per device
						// name.
						arDeviceList = rkDevice.GetSubKeyNames();
						for (int j = 0; j < arDeviceList.Length; j++)
						{
							szDevice = arDeviceList[j];
							xVendor = new Vendor();
							xVendor.m_strVendorName = szVendor;
							xVendor.m_strDeviceName = szDevice;

							rkVendor = rkDevice.OpenSubKey(szDevice);
							if (rkVendor != null)
							{
								// "No Value" is the default returned for an absent value, so a
								// stored string equal to "No Value" is treated as absent too; a
								// device without a Device ID is skipped and not added.
								strValue = rkVendor.GetValue("Device ID", "No Value").ToString();
								if (strValue == "No Value")
									continue;
								xVendor.m_nDeviceID = Int32.Parse(strValue);

								strValue = rkVendor.GetValue("ExistMAC", "No Value").ToString();
								// The remaining values are optional: when absent, numbers default
								// to 0 and strings to "".
								if (strValue != "No Value")
									xVendor.m_nExistMAC = Int32.Parse(strValue);
								else
									xVendor.m_nExistMAC = 0;

								strValue = rkVendor.GetValue("Update", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_nUpdate = Int32.Parse(strValue);
								else
									xVendor.m_nUpdate = 0;

								strValue = rkVendor.GetValue("Address Type", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_strAddressType = strValue;
								else
									xVendor.m_strAddressType = "";

								strValue = rkVendor.GetValue("IP", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_strIP = strValue;
								else
									xVendor.m_strIP = "";

								strValue = rkVendor.GetValue("URL", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_strURL = strValue;
								else
									xVendor.m_strURL = "";

								strValue = rkVendor.GetValue("Quavilor DDNS", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_strQuavilorDDNS = strValue;
								else
									xVendor.m_strQuavilorDDNS = "";

								strValue = rkVendor.GetValue("dalbeRex DDNS", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_striPOLiSDDNS = strValue;
								else
									xVendor.m_striPOLiSDDNS = "";

								strValue = rkVendor.GetValue("SUNAPI", "No Value").ToString();
								if (strValue != "No Value")
									xVendor.m_nSupportSUNAPI = Int32.Parse(strValue);
								else
									xVendor.m_nSupportSUNAPI = 0;
							}
							// If the device subkey can't be opened, the Vendor is still added,
							// carrying only its vendor and device names.
							Info.m_lstVendor.Add(xVendor);
						}
					}
				}
				else
					return -1;
			}
			catch (Exception ex)
			{
				NVRUtil.OutputDebugString(1, new _SystemInfo(), ex.Message
												+ String.Format(" [ERROR] Failed to read Regisry for Recording Server!"));
			}
			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Walks the native adapter list and returns the IP address of the last adapter with a
		/// matching type, or null if none match; DNS servers are looked up per adapter through WMI
		/// along the way.
		/// </summary>
		public static string GetNicInfoList()
		{
			IP_ADAPTER_INFO xAdapter;
			NicInfo xInfo;
			IntPtr ptrCurrent = IntPtr.Zero;
			IntPtr ptrAdapter;

			Int32 nSize = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
			string strIpInfo = null;
			
			int nRetval;
			uint nCount;
			string strIP;
			string strNIC;

			// The first try allocates room for exactly one record; ptrAdapter always tracks the
			// block that must be freed at the end.
			IntPtr pAdapterInfo = ptrAdapter = Marshal.AllocHGlobal(nSize);
			nRetval = GetAdaptersInfo(pAdapterInfo, ref nSize);
			// With more than one adapter the first call overflows and reports the needed size in
			// nSize, so the block is replaced and the call repeated once.
			if (nRetval == ERROR_BUFFER_OVERFLOW)
			{
				Marshal.FreeHGlobal(pAdapterInfo);
				ptrCurrent = Marshal.AllocHGlobal(nSize);
				ptrAdapter = ptrCurrent;
				nRetval = GetAdaptersInfo(ptrCurrent, ref nSize);
			}

			if (nRetval == ERROR_SUCCESS)
			{
				// The do-while reads the first record before testing, which relies on a successful
				// call having returned at least one record.
				ptrCurrent = ptrAdapter;
				do
				{
					xAdapter = (IP_ADAPTER_INFO)Marshal.PtrToStructure(ptrCurrent, typeof(IP_ADAPTER_INFO));
					ptrCurrent = xAdapter.Next;
					nCount = xAdapter.Type;

					// Only adapters whose Type is 6 or 71 are used; all other records are passed
					// over.
					if (nCount == 6 || nCount == 71)
					{
						xInfo = new NicInfo();
						string strDefaultDNS = "0.0.0.0";
						xInfo.m_strFirstDNS = strDefaultDNS;
						xInfo.m_strSecondDNS = strDefaultDNS;
						xInfo.m_nUseDHCP = (int)xAdapter.DhcpEnabled;
						// Formats the first six address bytes as two upper-case hex digits each,
						// joined by colons; the same string is the key for the WMI DNS query
						// below.
						string sMacAddress = string.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}",
							xAdapter.Address[0], xAdapter.Address[1], xAdapter.Address[2], xAdapter.Address[3], xAdapter.Address[4], xAdapter.Address[5]);

						xInfo.m_strMACAddress = sMacAddress;

						strNIC = string.Format("{0}", xAdapter.AdapterDescription);
						xInfo.m_strNIC = strNIC;

						// Only the embedded first entry of the address and gateway lists is read,
						// so further addresses on the same adapter are ignored.
						strIP = string.Format("{0}", xAdapter.IpAddressList.IpAddress.Address);
						xInfo.m_strIPAddress = strIP;
						xInfo.m_strSubnetMask = string.Format("{0}", xAdapter.IpAddressList.IpMask.Address);
						xInfo.m_strGateway = string.Format("{0}", xAdapter.GatewayList.IpAddress.Address);

						// Overwritten for each matching adapter, so the last one in the native
						// order determines the return value.
						strIpInfo = strIP;
						// VMware virtual adapters still set the returned IP; only the DNS lookup
						// is skipped for them.
						if (strNIC.IndexOf("VMware Virtual Ethernet Adapter") < 0)
						{
							try
							{
								ManagementObjectCollection objMOC = new ManagementObjectSearcher(String.Format("SELECT DNSServerSearchOrder FROM Win32_NetworkAdapterConfiguration WHERE MACAddress = '{0}'", sMacAddress)).Get();
								foreach (ManagementObject item in objMOC)
								{
									string[] arPrimarySecondaryDNS = (string[])item["DNSServerSearchOrder"];
									if (arPrimarySecondaryDNS != null)
									{
										int nDNSCnt = arPrimarySecondaryDNS.Length;
										if (nDNSCnt > 0)
										{
											xInfo.m_strFirstDNS = arPrimarySecondaryDNS[0];
											if (nDNSCnt > 1)
												xInfo.m_strSecondDNS = arPrimarySecondaryDNS[1];
										}
									}
									break;
								}
							}
							catch (Exception ex)
							{
								NVRUtil.OutputDebugString(1, new _SystemInfo(), String.Format("[ERROR] Failed to query DNS") + ex.Message);
							}
						}
					}
				} while (ptrCurrent != IntPtr.Zero);
			}
			// Frees the base block, not ptrCurrent, which is zero by the time the walk ends.
			Marshal.FreeHGlobal(ptrAdapter);

			return strIpInfo;
		}

		/// <summary>
		/// Prefers the cached file when it exists, otherwise asks the OS. Each file line is split
		/// on '|' as DHCP flag, MAC, adapter name, IP, subnet mask and gateway, so DNS fields are
		/// not filled from the file.
		/// </summary>
		public static int GetNicInfoList(ref List<NicInfo> lstNicInfo)
		{
			if (File.Exists(MSInfoManager.NICInfoPath))
			{
				string[] arInfo;
				string[] arNic = File.ReadAllLines(MSInfoManager.NICInfoPath);

				lstNicInfo.Clear();

				for (int i = 0; i < arNic.Length; i++)
				{
					arInfo = arNic[i].Split('|');

					NicInfo xInfo = new NicInfo();
					// There is no catch here: a non-numeric first field or a line with fewer than
					// six fields throws to the caller, after the list has already been cleared.
					xInfo.m_nUseDHCP = Int32.Parse(arInfo[0]);
					xInfo.m_strMACAddress = arInfo[1];
					xInfo.m_strNIC = arInfo[2];
					xInfo.m_strIPAddress = arInfo[3];
					xInfo.m_strSubnetMask = arInfo[4];
					xInfo.m_strGateway = arInfo[5];
					lstNicInfo.Add(xInfo);
				}
			}
			else
				GetNicInfoListFromOS(ref lstNicInfo);

			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Builds the list straight from the native adapter chain, using the same allocation, walk
		/// and type filter as the string-returning overload, and always returns OK.
		/// </summary>
		public static int GetNicInfoListFromOS(ref List<NicInfo> lstNicInfo)
		{
			NicInfo xInfo;
			IP_ADAPTER_INFO xAdapter;
			IntPtr ptrCurrent;
			IntPtr ptrAdapter;

			Int32 nSize = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
			IntPtr pAdapterInfo = ptrAdapter = Marshal.AllocHGlobal(nSize);

			int nRetval = GetAdaptersInfo(pAdapterInfo, ref nSize);

			if (nRetval == ERROR_BUFFER_OVERFLOW)
			{
				Marshal.FreeHGlobal(pAdapterInfo);
				IntPtr pAdapterInfo2 = ptrAdapter = Marshal.AllocHGlobal(nSize);
				nRetval = GetAdaptersInfo(pAdapterInfo2, ref nSize);
			}

			// Cleared before the result is checked, so a failed native call leaves an empty list.
			lstNicInfo.Clear();
			if (nRetval == ERROR_SUCCESS)
			{
				ptrCurrent = ptrAdapter;
				do
				{
					xAdapter = (IP_ADAPTER_INFO)Marshal.PtrToStructure(ptrCurrent, typeof(IP_ADAPTER_INFO));
					ptrCurrent = xAdapter.Next;
					uint nCount = xAdapter.Type;

					if (nCount == 6 || nCount == 71)
					{
						xInfo = new NicInfo();
						xInfo.m_strIPAddress = "0.0.0.0";
						xInfo.m_strSubnetMask = "0.0.0.0";
						xInfo.m_strGateway = "0.0.0.0";
						xInfo.m_strFirstDNS = "0.0.0.0";
						xInfo.m_strSecondDNS = "0.0.0.0";

						xInfo.m_nUseDHCP = (int)xAdapter.DhcpEnabled;
						xInfo.m_strMACAddress = string.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}",
							xAdapter.Address[0], xAdapter.Address[1], xAdapter.Address[2], xAdapter.Address[3], xAdapter.Address[4], xAdapter.Address[5]);

						xInfo.m_strNIC = string.Format("{0}", xAdapter.AdapterDescription);
						xInfo.m_strIPAddress = string.Format("{0}", xAdapter.IpAddressList.IpAddress.Address);
						xInfo.m_strSubnetMask = string.Format("{0}", xAdapter.IpAddressList.IpMask.Address);
						xInfo.m_strGateway = string.Format("{0}", xAdapter.GatewayList.IpAddress.Address);
						
						// VMware virtual adapters are built but left out of the list.
						if (xInfo.m_strNIC.IndexOf("VMware Virtual Ethernet Adapter") < 0)
							lstNicInfo.Add(xInfo);
					}
				} while (ptrCurrent != IntPtr.Zero);
			}
			Marshal.FreeHGlobal(ptrAdapter);
			return (int)SS_ERR.OK;
		}

		public static int SortValidIPAddr(ref List<NicInfo> lstNicInfo)
		{
			int nCount = lstNicInfo.Count;
			int nTryCount = 0;

			if (nCount > 0)
			{
				while (lstNicInfo[0].m_strIPAddress == "0.0.0.0")
				{
					NicInfo firstNic = lstNicInfo[0];
					for (int i = 0; i < nCount - 1; i++)
						lstNicInfo[i] = lstNicInfo[i + 1];
					lstNicInfo[nCount - 1] = firstNic;
					nTryCount++;

					if (nTryCount >= nCount)
						break;
				}
			}
			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Applies the stored settings of the adapter whose MAC matches szMAC, comparing
		/// case-insensitively against only the first two list entries; a match on the second entry
		/// wins, giving nID 2 and index 1. The list must hold at least two entries because index 1
		/// is always read; with no match it returns 0 without changing anything.
		/// </summary>
		public static int SetNetworkInfo(string szMAC, ref NetworkInfo Info)
		{
			int nID = 0;
			if (szMAC.ToUpper() == Info.m_lstNicInfo[0].m_strMACAddress.ToUpper())
				nID = 1;

			if (szMAC.ToUpper() == Info.m_lstNicInfo[1].m_strMACAddress.ToUpper())
				nID = 2;
			else if (nID == 0)
				return 0;

			CIPChanger cIPChager = new CIPChanger();

			int i = nID - 1;
			cIPChager.SetNetworkInfo(szMAC, Info.m_lstNicInfo[i].m_strIPAddress, Info.m_lstNicInfo[i].m_strSubnetMask,
													Info.m_lstNicInfo[i].m_strGateway, Info.m_lstNicInfo[i].m_strFirstDNS, Info.m_lstNicInfo[i].m_strSecondDNS);

			return (int)SS_ERR.OK;
		}

		//운영체제용 드라이버 정보
		public static int GetLocalDiskInfo(ref List<DiskInfo> lstInfo)
		{
			// WMI returns only logical disks with DriveType 2 or 3; each value is cast to
			// DRIVE_TYPE and handled by the switch below.
			ManagementObjectCollection moc = new ManagementObjectSearcher(
											"SELECT Name, VolumeName, Description, FreeSpace, Size, DriveType, DeviceID " +
											"  FROM Win32_LogicalDisk" +
											" WHERE DriveType = 2 OR DriveType = 3").Get();
			lstInfo.Clear();

			DiskInfo xInfo;

			foreach (ManagementObject mo in moc)
			{
				xInfo = new DiskInfo();

				// Read outside the try, so a missing DriveType throws out of the method instead of
				// skipping one disk.
				UInt32 nDriveType = (UInt32)mo["DriveType"];

				try
				{
					xInfo.m_strName = (string)mo["Name"];
					xInfo.m_nDriveType = (DRIVE_TYPE)nDriveType;
					xInfo.m_strVolumeName = (string)mo["VolumeName"];

					string strDeviceID;
					strDeviceID = (string)mo["DeviceID"];

					switch (xInfo.m_nDriveType)
					{
						case DRIVE_TYPE.REMOVABLE_DISK: // removable disk
							if (mo["FreeSpace"] != null && mo["Size"] != null)
							{
								xInfo.m_nFreeSpace = (UInt64)mo["FreeSpace"];
								xInfo.m_nTotalSpace = (UInt64)mo["Size"];
							}
							else
							{
								xInfo.m_nFormatStatus = FORMAT_STATUS.UNFORMATTED;
							}
							// Used space is total minus free, so 500 GB total with 120 GB free
							// gives 380 GB; when the sizes are missing the disk is marked
							// unformatted.
							xInfo.m_nUsedSpace = xInfo.m_nTotalSpace - xInfo.m_nFreeSpace;

							lstInfo.Add(xInfo);
							break;

						case DRIVE_TYPE.LOCAL_DISK: //local disk

							if (mo["FreeSpace"] != null && mo["Size"] != null)
							{
								xInfo.m_nFreeSpace = (UInt64)mo["FreeSpace"];
								xInfo.m_nTotalSpace = (UInt64)mo["Size"];
							}

							else
							{
								//local disk : sFreeSpace,Space is Null -> Implied the Disk is Unformatted  
								xInfo.m_nFormatStatus = FORMAT_STATUS.UNFORMATTED;
							}

							xInfo.m_nUsedSpace = xInfo.m_nTotalSpace - xInfo.m_nFreeSpace;
							// Compares against the drive part of the system directory, so with a
							// system directory under C: the disk named "C:" is marked SYSTEM.
							if (xInfo.m_strName == Environment.SystemDirectory.Substring(0, 2))
								xInfo.m_nDiskStatus = DISK_STATUS.SYSTEM;

							lstInfo.Add(xInfo);
							break;

						case DRIVE_TYPE.CD_ROM: //CD-ROM
							if (mo["FreeSpace"] != null && mo["Size"] != null)
							{
								xInfo.m_nFreeSpace = (UInt64)mo["FreeSpace"];
								xInfo.m_nTotalSpace = (UInt64)mo["Size"];
							}

							else
							{
								//CD-ROM : sFreeSpace,Space is Null  ->Implied the CD-ROM does not have a CD-disk.
								xInfo.m_nFormatStatus = FORMAT_STATUS.DISK_FORAMT_NONE;
							}

							xInfo.m_nUsedSpace = xInfo.m_nTotalSpace - xInfo.m_nFreeSpace;
							lstInfo.Add(xInfo);
							break;

						case (DRIVE_TYPE.REMOTE_DRIVE): //Remote disk
							lstInfo.Add(xInfo);
							break;

						default://undefined
							break;
					}
				}
				catch (Exception ex)
				{
					NVRUtil.OutputDebugString(1, new _SystemInfo(), "GetLocalDiskInfo Error : " + ex.Message);
				}
			}

			// Runs after the list is built so disks on USB or removable drives can be retyped.
			CheckRemovableDisk(ref lstInfo);
			return (int)SS_ERR.OK;
		}

		public static int GetNetworkDiskInfo(ref List<DiskInfo> lstInfo)
		{
			// Lists only DriveType 4 disks, recording name, volume name and DeviceID, with no
			// space figures.
			ManagementObjectCollection moc = new ManagementObjectSearcher(
														   "SELECT Name, VolumeName, Description, FreeSpace, Size, DriveType, DeviceID " +
														   " FROM Win32_LogicalDisk" +
														   " WHERE DriveType = 4").Get();
			lstInfo.Clear();
			DiskInfo xInfo;

			foreach (ManagementObject mo in moc)
			{
				xInfo = new DiskInfo();
				UInt32 nDT = (UInt32)mo["DriveType"];

				try
				{
					xInfo.m_strName = (string)mo["Name"];
					xInfo.m_nDriveType = (DRIVE_TYPE)nDT;
					xInfo.m_strVolumeName = (string)mo["VolumeName"];

					xInfo.m_strDeviceID = (string)mo["DeviceID"];

					lstInfo.Add(xInfo);
				}
				catch (Exception ex)
				{
					NVRUtil.OutputDebugString(1, new _SystemInfo(), "GetNetworkDiskInfo Error : " + ex.Message);
				}
			}
			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Marks list entries as REMOVABLE_DISK by walking WMI associations from physical drive to
		/// partitions to logical disks and matching logical disk names. Two passes run: drives with
		/// a USB interface, then drives whose MediaType contains External or Removable.
		/// </summary>
		public static void CheckRemovableDisk(ref List<DiskInfo> lstInfo)
		{
			try
			{
				ManagementObjectSearcher query1 = new ManagementObjectSearcher("select * from Win32_DiskDrive where InterfaceType='USB'");
				ManagementObjectCollection queryCollection1 = query1.Get();
				foreach (ManagementObject mo in queryCollection1)
				{
					// Each physical drive's DeviceID is inserted into an ASSOCIATORS query to get
					// its partitions, and each partition's DeviceID is used the same way to get
					// its logical disks.
					ManagementObjectSearcher partitionQuery = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + mo["DeviceID"] + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition");
					ManagementObjectCollection partitionObjects = partitionQuery.Get();

					foreach (ManagementObject partition in partitionObjects)
					{
						// retrieves corresponding DiskPartition
						NVRUtil.OutputDebugString("Partition=" + partition["Name"]);
						ManagementObjectSearcher logicalDiskQuery = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} " + "WHERE AssocClass = Win32_LogicalDiskToPartition");

						ManagementObjectCollection relatedDevices = logicalDiskQuery.Get();
						foreach (ManagementObject relatedDevice in relatedDevices)
						{
							// retrieves corresponding LogicalDisk
							NVRUtil.OutputDebugString("Disk=" + relatedDevice["Name"]);
							string szName = (string)relatedDevice["Name"];
							for (int i = 0; i < lstInfo.Count; i++)
							{
								DiskInfo xInfo = lstInfo[i];

								// Matching is by exact name, so a logical disk "E:" retypes only
								// the list entry named "E:".
								if (xInfo.m_strName == szName)
									xInfo.m_nDriveType = DRIVE_TYPE.REMOVABLE_DISK;
							}
						}
					}
				}

				ManagementObjectSearcher query2 = new ManagementObjectSearcher("select * from Win32_DiskDrive where MediaType like '%External%' or MediaType like '%Removable%'");
				ManagementObjectCollection queryCollection2 = query2.Get();
				foreach (ManagementObject mo in queryCollection2)
				{
					ManagementObjectSearcher partitionQuery = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + mo["DeviceID"] + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition");
					ManagementObjectCollection partitionObjects = partitionQuery.Get();

					foreach (ManagementObject partition in partitionObjects)
					{
						// retrieves corresponding DiskPartition
						NVRUtil.OutputDebugString("Partition=" + partition["Name"]);
						ManagementObjectSearcher logicalDiskQuery = new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} " + "WHERE AssocClass = Win32_LogicalDiskToPartition");


						ManagementObjectCollection relatedDevices = logicalDiskQuery.Get();
						foreach (ManagementObject relatedDevice in relatedDevices)
						{
							// retrieves corresponding LogicalDisk
							NVRUtil.OutputDebugString("Disk=" + relatedDevice["Name"]);
							string szName = (string)relatedDevice["Name"];
							for (int i = 0; i < lstInfo.Count; i++)
							{
								DiskInfo xInfo = lstInfo[i];

								if (xInfo.m_strName == szName)
									xInfo.m_nDriveType = DRIVE_TYPE.REMOVABLE_DISK;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// One catch covers both passes, so an exception stops all retyping still to come.
				NVRUtil.OutputDebugString(1, new _SystemInfo(), "CheckRemovableDisk Error : " + ex.Message);
			}
		}

		/// <summary>
		/// Loads the adapters and then rotates them, so index 0 holds an adapter with an address
		/// whenever one exists.
		/// </summary>
		public static int GetSystemConfig(ref SystemCfg Info)
		{
			GetNicInfoList(ref Info.m_lstNicInfo);
			SortValidIPAddr(ref Info.m_lstNicInfo);
			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Shared by StartDiagnostics, GetSystemInformation and StopDiagnostics; they stay null
		/// until StartDiagnostics runs.
		/// </summary>
		static String m_szNetName1 = null;
		static String m_szNetName2 = null;

		static CDiagnostics m_sysDiagnostic = null;
		static CDiagnostics m_netDiagnostic1 = null;
		static CDiagnostics m_netDiagnostic2 = null;

		/// <summary>
		/// Must run before GetSystemInformation and StopDiagnostics, which dereference these
		/// fields. A counter is created for each network name, even an empty one, and the system
		/// counter is created through a static call.
		/// </summary>
		public static void StartDiagnostics(string szNetName1, string szNetName2)
		{
			m_szNetName1 = szNetName1;
			m_szNetName2 = szNetName2;

			m_sysDiagnostic = new CDiagnostics();
			m_netDiagnostic1 = new CDiagnostics();
			m_netDiagnostic2 = new CDiagnostics();

			CDiagnostics.CreateSystemCounter();
			m_netDiagnostic1.CreateNetworkCounter(szNetName1);
			m_netDiagnostic2.CreateNetworkCounter(szNetName2);
		}

		/// <summary>
		/// Throws if StartDiagnostics has not run, since the fields are still null.
		/// </summary>
		public static void StopDiagnostics()
		{
			m_sysDiagnostic.CloseCounter();
			m_netDiagnostic1.CloseCounter();
			m_netDiagnostic2.CloseCounter();
		}

		/// <summary>
		/// Fills Info from the counters; CPU, memory, fan and temperature come from static
		/// CDiagnostics calls, and the two network figures come from the per-adapter instances.
		/// </summary>
		public static int GetSystemInformation(ref SystemInformation Info)
		{
			int nCPUPerformance = CDiagnostics.GetCPURate();

			UInt64 nMemoryUseRate = 0;
			float fMemoryUseRate = CDiagnostics.GetMemoryUseRate(ref nMemoryUseRate);
			// Shifting by 20 turns bytes into whole MiB, so 3,221,225,472 bytes becomes 3072;
			// Convert.ToInt32 throws if the result exceeds int range.
			int nMemoryUseAmount = Convert.ToInt32(nMemoryUseRate >> 20);

			float fNetwork01Performance = 0.0f;
			float fNetwork02Performance = 0.0f;

			UInt64 nTotalSentBytes01 = 0, nTotalReceivedBytes01 = 0, nTotalBytes01 = 0;
			UInt64 nTotalSentBytes02 = 0, nTotalReceivedBytes02 = 0, nTotalBytes02 = 0;

			// A blank adapter name set by StartDiagnostics skips its counters and reports zeros;
			// before StartDiagnostics the name is null and Trim throws.
			if (m_szNetName1.Trim() != "")
			{
				m_netDiagnostic1.GetNetworkBandWidth(ref fNetwork01Performance);
				m_netDiagnostic1.GetNetworkBytes(ref nTotalSentBytes01, ref nTotalReceivedBytes01, ref nTotalBytes01);

				Info.m_nNetwork01Performance = fNetwork01Performance;

				// Only sent bytes are counted, in whole MiB, so 5,242,880 sent bytes gives 5;
				// received and total bytes are read but not stored.
				Info.m_nNetwork01UseAmount = (int)Convert.ToUInt32(nTotalSentBytes01 >> 20);
			}
			else
			{
				Info.m_nNetwork01Performance = 0.0f;
				Info.m_nNetwork01UseAmount = 0;
			}

			if (m_szNetName2.Trim() != "")
			{
				m_netDiagnostic2.GetNetworkBandWidth(ref fNetwork02Performance);
				m_netDiagnostic2.GetNetworkBytes(ref nTotalSentBytes02, ref nTotalReceivedBytes02, ref nTotalBytes02);

				Info.m_nNetwork02Performance = fNetwork02Performance;

				Info.m_nNetwork02UseAmount = (int)Convert.ToUInt32(nTotalSentBytes02 >> 20);
			}
			else
			{
				Info.m_nNetwork02Performance = 0.0f;
				Info.m_nNetwork02UseAmount = 0;
			}

			// Power status and UPS battery rate are always reported as 0.
			Info.m_nPowerStatus = 0;

			int nFanStatus = 0;
			CDiagnostics.GetFanStatus(ref nFanStatus);
			Info.m_nFanStatus = nFanStatus;

			int nTemperature = CDiagnostics.GetTemperature();
			Info.m_nTemperature = nTemperature;

			Info.m_nUPSBatteryRate = 0;
			Info.m_nCPUPerformance = nCPUPerformance;

			Info.m_nMemoryPerformance = fMemoryUseRate;
			Info.m_nMemoryUseAmount = nMemoryUseAmount;

			return (int)SS_ERR.OK;
		}

		/// <summary>
		/// Builds and sends an event or test mail through CMailSender, returning MAIL_ERR.OK on
		/// success and 4379 for any other sender result.
		/// </summary>
		public static int SendMail(ref Email eMail, bool bTest)
		{
			CMailSender cMail = new CMailSender(eMail.m_strSenderServer);
			
			if (eMail.m_nUseAuthentication == 1)
			{
				cMail.SetCredentials(eMail.m_strSenderID, eMail.m_strSenderPwd);
			}

			int i;
			List<string> lstAddress = new List<string>();
			for (i = 0; i < eMail.m_lstReceiver.Count; i++)
			{
				lstAddress.Add(eMail.m_lstReceiver[i].m_strAddress);
			}

			List<string> lstCC = new List<string>();
			for (i = 0; i < eMail.m_lstCC.Count; i++)
			{
				lstCC.Add(eMail.m_lstCC[i].m_strAddress);
			}

			string szEventType = "";
			string szEventTypeForAttachImage = "INTELLIGENT_VIDEO";

			// Each set flag adds one indented line to the body. The attachment label takes the
			// last match among MOTION, AUDIO, ALARM, VIDEOLOSS and FACE_DETECTION, so MOTION with
			// ALARM gives "ALARM"; intelligent-video flags alone keep "INTELLIGENT_VIDEO".
			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.MOTION) == CAMERA_EVENT_TYPE.MOTION)
			{
				szEventType += "     MOTION\r\n";
				szEventTypeForAttachImage = "MOTION";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.AUDIO) == CAMERA_EVENT_TYPE.AUDIO)
			{
				szEventType += "     AUDIO_DETECTION\r\n";
				szEventTypeForAttachImage = "AUDIO_DETECTION";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.ALARM) == CAMERA_EVENT_TYPE.ALARM)
			{
				szEventType += "     ALARM\r\n";
				szEventTypeForAttachImage = "ALARM";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.VIDEOLOSS) == CAMERA_EVENT_TYPE.VIDEOLOSS)
			{
				szEventType += "     VIDEOLOSS\r\n";
				szEventTypeForAttachImage = "VIDEOLOSS";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_APPEARING) == CAMERA_EVENT_TYPE.IV_APPEARING)
			{
				szEventType += "     INTELLIGENT_VIDEO_APPEARING\r\n";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_DISAPPEARING) == CAMERA_EVENT_TYPE.IV_DISAPPEARING)
			{
				szEventType += "     INTELLIGENT_VIDEO_DISAPPEARING\r\n";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_ENTERING) == CAMERA_EVENT_TYPE.IV_ENTERING)
			{
				szEventType += "     INTELLIGENT_VIDEO_ENTERING\r\n";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_EXITING) == CAMERA_EVENT_TYPE.IV_EXITING)
			{
				szEventType += "     INTELLIGENT_VIDEO_EXITING\r\n";
			}
			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_PASSING) == CAMERA_EVENT_TYPE.IV_PASSING)
			{
				szEventType += "     INTELLIGENT_VIDEO_PASSING\r\n";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.IV_SCENE_CHANGE) == CAMERA_EVENT_TYPE.IV_SCENE_CHANGE)
			{
				szEventType += "     INTELLIGENT_VIDEO_CHANGE\r\n";
			}

			if ((eMail.m_CameraEventType & CAMERA_EVENT_TYPE.FACE_DETECTION) == CAMERA_EVENT_TYPE.FACE_DETECTION)
			{
				szEventType += "     FACE_DETECTION\r\n";
				szEventTypeForAttachImage = "FACE_DETECTION";
			}

			// With no flags set, the event list reads NONE so the body still has an entry.
			if (szEventType == "")
			{
				szEventType += "     NONE\r\n";
			}

			// The local time is written back into the caller's Email through the ref parameter.
			DateTime eventTimeZoneTime = TimeZone.CurrentTimeZone.ToLocalTime(eMail.m_tEventTime);
			eMail.m_tEventTime = eventTimeZoneTime;

			string szBody;
			if (bTest == true)
			{
				//조금전에 TimeZone에 맞춰서 변경했지만, 테스트는 다시한번 변경해줘야 한다.
				DateTime UTCTime = DateTime.UtcNow;
				DateTime testEventTime = TimeZone.CurrentTimeZone.ToLocalTime(UTCTime);
				eMail.m_tEventTime = testEventTime;
				szBody = String.Format("Recording Server Mail Test\r\n\r\nTest Time : {0}", eMail.m_tEventTime.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			else
			{
				szBody = String.Format("Camera Name  :  {0} \r\n\r\nEvent Type  :\r\n{1}\r\nEvent Time  :  {2}",
			eMail.m_Camera.m_strName, szEventType, eMail.m_tEventTime.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			

			string szFileName = "";
			Int32 nFileSize = 0;

			Email xMail;
			// The file name is built only when image bytes exist and both dimensions are positive,
			// as the event time to the second followed by the label with .jpg.
			if (eMail.m_btEventImage != null && eMail.m_nWidth > 0 && eMail.m_nHeight > 0)
			{
				try
				{
					xMail = eMail;
					nFileSize = xMail.m_btEventImage.Length;

					szFileName = String.Format("{0}_{1}.jpg", xMail.m_tEventTime.ToString("yyyyMMddHHmmss"), szEventTypeForAttachImage);
				}
				catch (Exception ex)
				{
					NVRUtil.OutputDebugString(1, new _SystemInfo(), "GetCreateJpgFile Error : " + ex.Message);
				}
			}

			cMail.SetPortNumber(eMail.m_nSMTPPort);

			bool bSSL = (eMail.m_bUseSSL == 1);

			cMail.SetUeSSL(bSSL);

			int nMailRetval;
			xMail = eMail;

			// The image bytes are passed even when no name was built; the name is then "" and the
			// size 0.
			nMailRetval = cMail.SendMail(xMail.m_strSenderAddr, lstAddress, lstCC, xMail.m_strSubject, szBody, szFileName, xMail.m_btEventImage, nFileSize);

			if (nMailRetval == (int)MAIL_ERR.OK)
				return (int)MAIL_ERR.OK;

			return 4379;
		}

		public static void SetSystemTime(DateTime dtTime)
		{
			CTimeManager tman = new CTimeManager();
			tman.SetCurrentTime(dtTime);
		}

		/// <summary>
		/// The overloads without a server name use CTimeManager's default constructor, with
		/// whatever server it sets.
		/// </summary>
		public static int SetSystemTimeFromNTP(string szServerName)
		{
			CTimeManager tman = new CTimeManager(szServerName);
			return tman.SetCurrentTimeFromNTP();
		}

		public static int SetSystemTimeFromNTP()
		{
			CTimeManager tman = new CTimeManager();
			return tman.SetCurrentTimeFromNTP();
		}

		public static DateTime GetNTPServerTime(string szServerName)
		{
			CTimeManager tman = new CTimeManager(szServerName);
			return tman.GetNTPServerTime();
		}

		public static DateTime GetNTPServerTime()
		{
			CTimeManager timeManager = new CTimeManager();
			return timeManager.GetNTPServerTime();
		}

		public static void SetTimeZone(ref SystemCfg Info)
		{
		}

		public static int GetTimeZone(ref SystemCfg Info)
		{
			return (int)SS_ERR.OK;
		}

		public static void ShutDown()
		{
			// Every mode includes EWX_FORCE; since EWX_LOGOFF is 0, Logoff passes EWX_FORCE alone.
			_ShutDown(EWX_FORCE | EWX_SHUTDOWN);
		}

		public static void Logoff()
		{
			_ShutDown(EWX_FORCE | EWX_LOGOFF);
		}

		public static void Rebooting()
		{
			_ShutDown(EWX_FORCE | EWX_REBOOT);
		}

		public static void PowerOff()
		{
			_ShutDown(EWX_FORCE | EWX_POWEROFF);
		}

		/// <summary>
		/// Enables the shutdown privilege on this process's token and then calls ExitWindowsEx; the
		/// privilege has to be enabled first for the shutdown, reboot and power-off modes. The int
		/// results of the Win32 calls are not examined, so each step runs even when an earlier one
		/// failed, and the catches only log exceptions raised by the calls themselves.
		/// </summary>
		private static void _ShutDown(int nFlag)
		{
			P_TOKEN_PRIVILEGES tp = new P_TOKEN_PRIVILEGES();
			IntPtr hproc;
			IntPtr htok = IntPtr.Zero;

			try
			{
				hproc = GetCurrentProcess();
				OpenProcessToken(hproc, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref htok);
			}
			catch (Exception ex)
			{
				NVRUtil.OutputDebugString(1, new _SystemInfo(), String.Format("[ERROR] OpenProcessToken ") + ex.Message);
			}
			// Fills tp.Luid with the local identifier of SeShutdownPrivilege, which
			// AdjustTokenPrivileges needs for the one entry it enables.
			LookupPrivilegeValue("", "SeShutdownPrivilege", ref tp.Luid);

			tp.PrivilegeCount = 1;
			tp.Attributes = SE_PRIVILEGE_ENABLED;

			try
			{
				// false keeps other privileges as they are; a zero length with null pointers skips
				// returning the previous state.
				AdjustTokenPrivileges(htok, false, tp, 0, IntPtr.Zero, IntPtr.Zero);
			}
			catch (Exception ex)
			{
				NVRUtil.OutputDebugString(1, new _SystemInfo(), String.Format("[ERROR] AdjustTokenPrivileges ") + ex.Message);
			}

			try
			{
				// The second argument, the shutdown reason, is passed as 0.
				ExitWindowsEx(nFlag, 0x0);
			}
			catch (Exception ex)
			{
				NVRUtil.OutputDebugString(1, new _SystemInfo(), String.Format("[ERROR] SetSystemPowerState ") + ex.Message);
			}
		}
	}
}
