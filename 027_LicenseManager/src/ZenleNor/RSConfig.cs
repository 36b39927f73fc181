using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;

using Aladdin.HASP;
using Microsoft.Win32;

namespace LicenseManager.ZenleNor
{

	/// <summary>
	/// Class library of Install.ini
	/// </summary>
	public struct ModelName
	{
		#region Special Product
		public static string Special01 = "";
		public static string Special02 = "";
		public static string Special03 = "CALDAVIO-RS00";
		public static string Special04 = "";
		public static string Special05 = "CALDAVIO-RS00";
		public static string Special06 = "";
		public static string Special07 = "";
		#endregion

		#region Normal Product
		public static string Normal_MS00 = "CALDAVIO-RS00";
		public static string Normal_MS10 = "CALDAVIO-RS10";
		public static string Normal_MS20 = "CALDAVIO-RS20";
		public static string Normal_MS30 = "CALDAVIO-RS30";
		public static string Normal_MS40 = "CALDAVIO-RS40";
		#endregion
	}

	/// <summary>
	/// Class library of HASP Code
	/// </summary>
	public struct SpecialHASPCode
	{
		#region Special Product
		public static string Special01 = "6017514";
		public static string Special02 = "76001418";
		public static string Special03 = "19880908";
		public static string Special04 = "7604775";
		public static string Special05 = "33703080";
		public static string Special06 = "3200125";
		public static string Special07 = "6400125";
		#endregion
	}

	/// <summary>
	/// Class library of Channel
	/// </summary>
	public struct SpecialChannel
	{
		#region Special Product
		public static int Special01 = 16;
		public static int Special02 = 64;
		public static int Special03 = 16;
		public static int Special04 = 64;
		public static int Special05 = 10;
		public static int Special06 = 32;
		public static int Special07 = 64;
		#endregion
	}

	public class RSConfig
	{
		private static string _serverType = "HTTPS";
		private static string _serverURL = "ems.license-server.example";
		private static string _serverIP = "203.0.113.27";
		private static string _serverPort = "";
		private static string _serverFullAddress = "https://ems.license-server.example";
		private static Thread _loadSWLicenseThread = null;

		private static Dictionary<string, KeyInfo> _keyInfoDic = new Dictionary<string, KeyInfo>();

		#region Interop imports definition(E.G Read, Write .ini file)

		/// <summary>
		/// WritePrivateProfileString uses win32api to write INI file
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		/// <summary>
		/// GetPrivateProfileString uses win32api to read INI file
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		#endregion

		/// <summary>
		/// To get EMS server type (HTTPS Approach)
		/// {server type configuration, LMConfig.ini}
		/// </summary>
		public static string GetEMSServerType()
		{
			return _serverType;
		}

		/// <summary>
		/// To get EMS server URL.
		/// </summary>
		public static string GetEMSServerURL()
		{
			return _serverURL;
		}

		/// <summary>
		/// To get EMS server IP.
		/// </summary>
		public static string GetEMSServerIP()
		{
			return _serverIP;
		}

		/// <summary>
		/// To get EMS server port.
		/// </summary>
		public static string GetEMSServerPORT()
		{
			return _serverPort;
		}

		/// <summary>
		/// To get EMS server FULL address.
		/// </summary>
		public static string GetEMSServerFullAddress()
		{
			return _serverFullAddress;
		}

		/// <summary>
		/// To notify that receive HaspKeyInfo(from SafeNet) complete.
		/// </summary>
		public static event LoadLicenseInfoSuccess LoadedHaspKeyInfo;

		/// <summary>
		/// To write install file
		/// </summary>
		public static bool WriteInstallFile(int channel)
		{
			bool bResult = false;
			string strRSPath = string.Empty;
			string strInstallPath = string.Empty;

			strRSPath = RSConfig.GetRSInstallPath();
			// GetRSInstallPath never returns null, so an empty path still goes through and writes
			// to the relative path \Config\Install.ini.
			if (strRSPath != null)
			{
				strInstallPath = strRSPath + @"\" + @"Config\Install.ini";

				string model = "";
				// Maps channel counts 16, 36, 72, 128 and 320 to model names; any other count
				// writes an empty Model value.
				switch (channel)
				{
					case 16:
						model = ModelName.Normal_MS00;
						break;
					case 36:
						model = ModelName.Normal_MS10;
						break;
					case 72:
						model = ModelName.Normal_MS20;
						break;
					case 128:
						model = ModelName.Normal_MS30;
						break;
					case 320:
						model = ModelName.Normal_MS40;
						break;
					default:
						break;
				}

				// Returns true only when the Win32 call reports success, that is, when the return
				// value is non-zero.
				long lReturn = WritePrivateProfileString("Install", "Model", model, strInstallPath);

				if (lReturn > 0)
				{
					bResult = true;
				}
			}

			return bResult;
		}

		/// <summary>
		/// To get feature information from v2c data
		/// </summary>
		public static string GetFeatureID(string v2cData)
		{
			string haspID = string.Empty;
			string featureId = string.Empty;

			// The key ID is read from the first hasp element of the V2C data; without it, no
			// feature lookup is made.
			haspID = GetXmlParsingData(v2cData, "hasp");

			if (haspID != null && haspID.Length > 0)
			{
				#region 1. set XML scope
				string ls_precheck_scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" +
											"<haspscope>" +
											"    <hasp id=\"{0}\" />" +
											"</haspscope>";
				#endregion

				#region 2. set XML format
				string ls_precheck_format = "<haspformat root=\"hasp_info\">" +
											"    <feature>" +
											"       <attribute name=\"id\" />" +
											"       <attribute name=\"locked\" />" +
											"       <attribute name=\"expired\" />" +
											"       <attribute name=\"disabled\" />" +
											"       <attribute name=\"usable\" />" +
											"    </feature>" +
											"</haspformat>";
				#endregion

				string ls_precheck_returndata = string.Empty;
				// Limits the HASP query to the key found in the V2C data.
				string scope = string.Format(ls_precheck_scope, haspID);

				HaspStatus status = Hasp.GetInfo(scope, ls_precheck_format, SW_VendorCode.CodeToString, ref ls_precheck_returndata);
				if (status != HaspStatus.StatusOk)
				{
					string strMsg1 = "[LM] Online Activation - Can not find the feature id from v2cData : Error = " + status.ToString();
					Debug.WriteLine(strMsg1);
				}

				// The returned data is parsed even when the status is an error, as long as the
				// runtime filled in any text.
				if (ls_precheck_returndata.Length > 0)
				{
					featureId = GetXmlParsingData(ls_precheck_returndata, "feature");
				}
			}

			return featureId;
		}

		/// <summary>
		/// To save install.ini according to FeatrueID from v2c
		/// </summary>
		/// <param name="featureID">featureID</param>
		public static void SaveProductInformation(int featureID)
		{
			// Feature IDs 201 to 205 map, in order, to the same channel counts WriteInstallFile
			// understands; other IDs write nothing.
			switch (featureID)
			{
				case 201:
					WriteInstallFile(16);
					break;
				case 202:
					WriteInstallFile(36);
					break;
				case 203:
					WriteInstallFile(72);
					break;
				case 204:
					WriteInstallFile(128);
					break;
				case 205:
					WriteInstallFile(320);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// To get the id of XML data.
		/// </summary>
		public static string GetXmlParsingData(string info, string key)
		{
			string id = string.Empty;
			// An empty input returns an empty id; a null input throws at the Length check.
			if ((info.Length <= 0) || (info == string.Empty))
			{
				return id;
			}

			StringReader stringReader = new StringReader(info);
			XmlReader reader = XmlReader.Create(stringReader);

			while (reader.Read())
			{
				// found start tag
				if (reader.NodeType == XmlNodeType.Element)
				{
					// element name is "hasp"
					if (reader.Name == "hasp" && reader.Name == key)
					{
						// get id attribute. We don't know the current node have how many attribute or the current node have any attribute.
						// So, we use MoveToNextAttribute() method.
						while (reader.MoveToNextAttribute())
						{
							if (reader.Name == "id")
							{
								// found the id attribute
								id = reader.Value;
								reader.Close();
								return id;
							}
						}
					}
					// element name is "feature"
					else if (reader.Name == "feature" && reader.Name == key)
					{
						// get id attribute. We don't know the current node have how many attribute or the current node have any attribute.
						// So, we use while + MoveToNextAttribute() method.
						while (reader.MoveToNextAttribute())
						{
							// A feature id of "0" is skipped, so the first non-zero feature id is
							// returned.
							if (reader.Name == "id" && reader.Value != "0")
							{
								// found the id attribute
								id = reader.Value;
								reader.Close();
								return id;
							}
						}
					}
				}
			}

			reader.Close();

			return id;
		}

		/// <summary>
		/// To get installed path
		/// </summary>
		public static string GetRSInstallPath()
		{
			string strRSPath = string.Empty;
			string strKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3CC10D16-2943-4280-95F3-081052F2EC77}";
			string strName = "InstallLocation";

			try
			{
				// If the value is missing under an existing key, the default 0 comes back as "0",
				// which is returned as the path; a missing key gives null and an empty string.
				object objCrateValName = Registry.GetValue(strKey, strName, 0);
				if (objCrateValName != null)
				{
					strRSPath = objCrateValName.ToString();
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] GetRegValue Fail!(RS " + strName + ")" + ex.Message);
			}

			return strRSPath;
		}

		/// <summary>
		/// To get installed path
		/// </summary>
		public static string GetVMInstallPath()
		{
			string strRSPath = string.Empty;
			string strKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{55B8C7B1-14DA-4A4E-A330-A591C4391F60}";
			string strName = "InstallLocation";

			try
			{
				object objCrateValName = Registry.GetValue(strKey, strName, 0);
				if (objCrateValName != null)
				{
					strRSPath = objCrateValName.ToString();
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] GetRegValue Fail!(VM " + strName + ")" + ex.Message);
			}

			return strRSPath;
		}

		// Extract promotion license file.
		/// <summary>
		/// To extract promotion license file of RS
		/// </summary>
		public static bool CheckRSPromotionKey()
		{
			bool bResult = false;
			string strRSInsPath = string.Empty;
			string strRSOldFileName = string.Empty;
			string strRSNewFileName = string.Empty;

			strRSInsPath = RSConfig.GetRSInstallPath();
			if (strRSInsPath != "")
			{
				strRSOldFileName = strRSInsPath + @"\Bin\Service\RSMasterService_old.exe";
				strRSNewFileName = strRSInsPath + @"\Bin\Service\Promotion.info";

				try
				{
					// The promotion data length is fetched before the file check, so it sets both
					// the buffer size and how many bytes are written.
					int dataLength = RS_USBLicense.GetPromotionDataLength();
					if (System.IO.File.Exists(strRSOldFileName))
					{
						RS_USBLicense.initRSMasterOldFilepath(strRSOldFileName);
						byte[] infoBytes = new byte[dataLength];
						RS_USBLicense.readLicenseFile(1, ref infoBytes);
						if (infoBytes != null)
						{
							if (RS_USBLicense.IsSpecialFromFile())
							{
								// OpenOrCreate does not truncate, so a longer existing
								// Promotion.info keeps its trailing bytes beyond dataLength.
								FileStream fs = new FileStream(strRSNewFileName, FileMode.OpenOrCreate, FileAccess.Write);
								fs.Write(infoBytes, 0, dataLength);
								fs.Close();

								// The old service file is removed only after the promotion data
								// has been written.
								System.IO.File.Delete(strRSOldFileName);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Debug.WriteLine("[LM] Fail to create promotion License file. Exception = " + ex.Message);
				}
			}

			// bResult is never set, so this method always returns false.
			return bResult;
		}

		/// <summary>
		/// To get EMS server type, URL, IP, Port
		/// </summary>
		public static void GetServerInfoEx()
		{
			bool bChkFile = false;
			int cPos = -1;
			string currentDir = string.Empty;

			currentDir = string.Empty;
			// LMConfig.ini is looked up next to the executing assembly, with the platform's
			// folder separator and the folder's own letter case.
			currentDir = Assembly.GetExecutingAssembly().Location;
			cPos = currentDir.LastIndexOf(Path.DirectorySeparatorChar);
			if (cPos != -1)
			{
				currentDir = currentDir.Substring(0, cPos);
				currentDir = Path.Combine(currentDir, "LMConfig.ini");

				if (System.IO.File.Exists(currentDir) == true)
				{
					bChkFile = true;
				}
			}
			else
			{
				bChkFile = false;
			}

			#region read server info from LMConfig.ini file
			if (bChkFile == true)
			{
				StringBuilder sbTemp = new StringBuilder(255);

				// The INI default for SERVER_TYPE is "FULL", which differs from the field's
				// initial value "HTTPS".
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_TYPE", "FULL", sbTemp, 255, currentDir);
				_serverType = sbTemp.ToString();

				// The buffer is cleared between reads; each read is cut to 254 characters plus the
				// terminator.
				sbTemp.Clear();
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_URL", "ems.license-server.example", sbTemp, 255, currentDir);
				_serverURL = sbTemp.ToString();

				sbTemp.Clear();
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_IP", "203.0.113.27", sbTemp, 255, currentDir);
				_serverIP = sbTemp.ToString();

				sbTemp.Clear();
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_PORT", "", sbTemp, 255, currentDir);
				_serverPort = sbTemp.ToString();

				sbTemp.Clear();
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_FULL", "https://ems.license-server.example", sbTemp, 255, currentDir);
				_serverFullAddress = sbTemp.ToString();
			}
			else
			{
				currentDir = Assembly.GetExecutingAssembly().Location.ToLower();
				cPos = currentDir.LastIndexOf(@"\");
				if (cPos != -1)
				{
					currentDir = currentDir.Substring(0, cPos);
					currentDir = currentDir + @"\LMConfig.ini";
					// When the file is missing, only the type and full address are written; the
					// fields keep their initial values for this run.
					WritePrivateProfileString("CALDAVIO License Server", "SERVER_TYPE", "FULL", currentDir);
					WritePrivateProfileString("CALDAVIO License Server", "SERVER_FULL", "https://ems.license-server.example", currentDir);
				}
			}
			#endregion
		}

		#region etc...
		/// <summary>
		/// To get EMS server IP, Port.
		/// </summary>
		public static void GetServerInfo()
		{
			bool bChkFile = false;
			int cPos = -1;

			string currentDir = string.Empty;
			currentDir = Assembly.GetExecutingAssembly().Location.ToLower();
			cPos = currentDir.LastIndexOf(@"\");
			if (cPos != -1)
			{
				currentDir = currentDir.Substring(0, cPos);
				currentDir = currentDir + @"\LMConfig.ini";

				if (System.IO.File.Exists(currentDir) == true)
				{
					bChkFile = true;
				}
			}
			else
			{
				bChkFile = false;
			}

			#region read server info from LMConfig.ini file
			if (bChkFile == true)
			{
				StringBuilder sbTemp = new StringBuilder(255);

				GetPrivateProfileString("CALDAVIO License Server", "SERVER_IP", "203.0.113.27", sbTemp, 255, currentDir);
				_serverIP = sbTemp.ToString();

				sbTemp.Clear();
				// GetServerInfo defaults the port to "8080", while GetServerInfoEx defaults it to
				// an empty string.
				GetPrivateProfileString("CALDAVIO License Server", "SERVER_PORT", "8080", sbTemp, 255, currentDir);
				_serverPort = sbTemp.ToString();
			}
			else
			{
				currentDir = Assembly.GetExecutingAssembly().Location.ToLower();
				cPos = currentDir.LastIndexOf(@"\");
				if (cPos != -1)
				{
					currentDir = currentDir.Substring(0, cPos);
					currentDir = currentDir + @"\LMConfig.ini";

					// Creates LMConfig.ini with the IP and port defaults; the in-memory fields are
					// left unchanged.
					WritePrivateProfileString("CALDAVIO License Server", "SERVER_IP", "203.0.113.27", currentDir);
					WritePrivateProfileString("CALDAVIO License Server", "SERVER_PORT", "8080", currentDir);
				}
			}
			#endregion
		}
		#endregion

		#region private
		/// <summary>
		/// To get product name according to the feature value(e.g. RS: CALDAVIO-RS00)
		/// </summary>
		public static string GetProductName(int feature)
		{
			string strProductName = string.Empty;

			// Codes 100 and 101 are the base product; the 2xx, 3xx and 5xx codes are the RS, VM
			// and SC models. This set must match CheckCALDAVIOProduct.
			switch (feature)
			{
				case 100:
				case 101:
					strProductName = "CALDAVIO";
					break;
				// RS
				case 201:
					strProductName = "CALDAVIO-RS00";
					break;
				case 202:
					strProductName = "CALDAVIO-RS10";
					break;
				case 203:
					strProductName = "CALDAVIO-RS20";
					break;
				case 204:
					strProductName = "CALDAVIO-RS30";
					break;
				case 205:
					strProductName = "CALDAVIO-RS40";
					break;
				// VM
				case 301:
					strProductName = "CALDAVIO-VM00";
					break;
				case 302:
					strProductName = "CALDAVIO-VM10";
					break;
				case 303:
					strProductName = "CALDAVIO-VM20";
					break;
				// SC
				case 501:
					strProductName = "CALDAVIO-SC";
					break;
				default:
					break;
			}

			return strProductName;
		}

		/// <summary>
		/// This function to check whether the products name is right or not.
		/// </summary>
		/// <returns>
		/// true: OK
		/// false: Oops
		/// </returns>
		public static bool CheckCALDAVIOProduct(int feature)
		{
			bool bResult = false;

			// Accepts exactly the feature codes that GetProductName can name.
			switch (feature)
			{
				case 100:
				case 101:
				case 201:
				case 202:
				case 203:
				case 204:
				case 205:
				case 301:
				case 302:
				case 303:
				case 501:
					bResult = true;
					break;
				default:
					bResult = false;
					break;
			}

			return bResult;
		}
		#endregion private

		#region function
		/// <summary>
		/// To convert UTC to Loca Date
		/// </summary>
		public static DateTime ConvertUTCToLocalDateTime(long tTime)
		{
			int nYear = 0, nMonth = 0, nDay = 0, nHour = 0, nMin = 0, nSec = 0;
			ConvertTimeTToTimeElement(tTime, ref nYear, ref nMonth, ref nDay, ref nHour, ref nMin, ref nSec);

			// Kind is set to Local even though the fields come from the UTC conversion; the offset
			// added below turns it into local wall time.
			DateTime dtResult = new DateTime(nYear, nMonth, nDay, nHour, nMin, nSec, DateTimeKind.Local);
			// The offset is taken for the moment of the call, not for the converted date, so dates
			// on the other side of a DST change are shifted by today's offset.
			TimeSpan tsResult = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

			// if we are in DST, remove the daylight delta from the offset
			if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) == true)
			{
				DaylightTime ds = TimeZone.CurrentTimeZone.GetDaylightChanges(dtResult.Year);
				tsResult = tsResult - ds.Delta;
			}

			return dtResult + tsResult;
		}

		/// <summary>
		/// To Convert
		/// </summary>
		public static bool ConvertTimeTToTimeElement(long tTime, ref int nYear, ref int nMonth, ref int nDay, ref int nHour, ref int nMin, ref int nSec)
		{
			int[,] MonthDay =
			{
				{ 0,    31    ,  59    ,  90    ,  120   ,  151   ,  181   ,   212  ,   243  ,   273  ,   304  ,   334  ,   365  }, // flag=0
				{ 0,    31    ,  60    ,  91    ,  121   ,  152   ,  182   ,   213  ,   244  ,   274  ,   305  ,   335  ,   366  }  // flag=1
			};

			// The cast to int happens before the modulo, so times past the 32-bit range wrap
			// before being split into days and seconds.
			int lSec = (int)tTime % 86400;	//1day second...
			// Counts days from year 0 so that the leap-year formula below can work on whole years;
			// the extra 1 makes the first day of a year count as day 1, not day 0.
			int lDay = (int)tTime / 86400 + 719527 + 1;
			nYear = lDay / 365;
			nMonth = nDay = nHour = nMin = nSec = 0;	// init...

			// Number of leap days before nYear under Gregorian rules, used to pull the first year
			// guess back towards the true year.
			int lX = (nYear - 1) / 4 - (nYear - 1) / 100 + (nYear - 1) / 400;
			nYear = nYear - lX / 365;

			int nDeDay = 1;
			// Steps the year back until the days before it no longer exceed lDay; nDeDay is always
			// -1 here, because the loop breaks whenever lDay >= lX.
			while (lDay != 0)
			{
				if (nYear < 0)
					nYear = 0;
				lX = nYear * 365 + (nYear - 1) / 4 - (nYear - 1) / 100 + (nYear - 1) / 400;
				if (lDay >= lX)
					break;

				nDeDay = (lDay < lX ? -1 : 1);
				nYear += nDeDay;
			}
			lDay = lDay - (nYear * 365 + (nYear - 1) / 4 - (nYear - 1) / 100 + (nYear - 1) / 400);

			// Gregorian leap flag: years divisible by 400 are leap years, other century years are
			// not, and any other year divisible by 4 is; it picks the MonthDay row.
			int nFirGi = (nYear % 400 == 0 ? 1 : (nYear % 100 == 0 ? 0 : (nYear % 4 == 0 ? 1 : 0)));
			// A remainder of zero means the last day of the previous year, so step back one year
			// and use that year's full length.
			if (lDay == 0)
			{
				nYear -= 1;
				lDay = 365 + nFirGi;
			}

			if (lDay > 0)
			{
				// Binary-style split: check months 1 to 4 first, then 5 to 8, then the last four
				// one at a time. MonthDay holds cumulative day counts, so column m is the day
				// count at the end of month m.
				if (MonthDay[nFirGi, 4] >= lDay)
				{
					if (MonthDay[nFirGi, 1] >= lDay)
						nMonth = 1;
					else if (MonthDay[nFirGi, 2] >= lDay)
						nMonth = 2;
					else if (MonthDay[nFirGi, 3] >= lDay)
						nMonth = 3;
					else
						nMonth = 4;
				}
				else if (MonthDay[nFirGi, 8] >= lDay)
				{
					if (MonthDay[nFirGi, 5] >= lDay)
						nMonth = 5;
					else if (MonthDay[nFirGi, 6] >= lDay)
						nMonth = 6;
					else if (MonthDay[nFirGi, 7] >= lDay)
						nMonth = 7;
					else
						nMonth = 8;
				}
				else if (MonthDay[nFirGi, 9] >= lDay)
				{
					nMonth = 9;
				}
				else if (MonthDay[nFirGi, 10] >= lDay)
				{
					nMonth = 10;
				}
				else if (MonthDay[nFirGi, 11] >= lDay)
				{
					nMonth = 11;
				}
				else
				{
					nMonth = 12;
				}
			}

			// Takes away the days of the earlier months to get the day of the month, e.g. day 60
			// in a leap year minus 31 gives 29 February.
			lDay -= MonthDay[nFirGi, nMonth - 1];
			nDay = lDay;

			nSec = lSec % 60;
			lSec /= 60;
			nMin = lSec % 60;
			lSec /= 60;

			nHour = lSec % 24;
			lSec /= 24;

			// Return.
			return true;
		}
		
		#endregion

		#region SW License Information
		/// <summary>
		/// To load HaspKeyInfo from SafeNet
		/// </summary>
		public static void LoadSWLicenseInfo()
		{
			try
			{
				Debug.WriteLine("[LM] Call LoadSWLicenseInfo()");

				// To process loading HaspKeyInfo from SafeNet.
				_loadSWLicenseThread = new Thread(Proc_LoadSLInformation);
				// Each call starts a new thread and overwrites the reference; calls that overlap
				// can clear the dictionary while it is being filled.
				_loadSWLicenseThread.Start();
			}
			catch (ThreadStateException thre)
			{
				Debug.WriteLine("[LM] Remove License Err = " + thre.ToString());
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] Remove License Err = " + ex.ToString());
			}
		}

		/// <summary>
		/// To process loading HaspKeyInfo from SafeNet.
		/// </summary>
		private static void Proc_LoadSLInformation()
		{
			string strKeyInfo = null;
			// The parsing below depends on keyInfoFormat2 returning hasp elements with id,
			// key_type and production_date children and product elements with id and name
			// attributes.
			HaspStatus status = Hasp.GetInfo(Global_Variable.scope, Global_Variable.keyInfoFormat2, SW_VendorCode.CodeToString, ref strKeyInfo);

			if (status != HaspStatus.StatusOk)
			{
				string strMsg = string.Empty;
				strMsg = string.Format("[LM] Failed to load sw license. Runtime error code: {0}", status.ToString());

				Debug.WriteLine(strMsg);
			}

			if (strKeyInfo != null)
			{
				// Key info is parsed even when the status is not OK, provided the runtime returned
				// any text.
				ParsingKeyInfo(strKeyInfo);

				// To notify comleted to load HaspKeyInfo.
				if (LoadedHaspKeyInfo != null)
				{
					// The event is raised on the worker thread, so handlers in a Windows Forms UI
					// must marshal back to the UI thread.
					LoadedHaspKeyInfo(null, null);
				}
			}

			// Clears the thread reference when the load finishes.
			_loadSWLicenseThread = null;
		}

		/// <summary>
		/// To parsing haspkeyinfo.
		/// </summary>
		private static void ParsingKeyInfo(string info)
		{
			// Clear dictionary for keyinfo.
			if (_keyInfoDic.Count > 0)
			{
				_keyInfoDic.Clear();
			}

			if ((info.Length <= 0) || (info == string.Empty))
			{
				return;
			}

			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				// A null XmlResolver stops external entities from being resolved while the HASP
				// XML is loaded.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(info);
				XmlNodeList nodes = xmlDoc.SelectNodes("/hasp_info/hasp");
				if (nodes == null)
				{
					return;
				}

				foreach (XmlNode hasp in nodes)
				{
					// new object of keyinfo.
					KeyInfo keyinfo = new KeyInfo();

					// parsing keyinfo data.
					keyinfo.KeyID = hasp["id"].InnerText;
					keyinfo.KeyType = hasp["key_type"].InnerText;
					keyinfo.ProductionDate = hasp["production_date"].InnerText;

					XmlNodeList productsNode = hasp.SelectNodes("product");
					if ((productsNode != null) && (productsNode.Count > 0))
					{
						int cnt = 0;
						foreach (XmlNode product in productsNode)
						{
							XmlAttributeCollection productAttrCol = product.Attributes;
							// Several products on one key are joined as comma-separated lists,
							// with feature IDs and names in the same order.
							if (cnt == 0)
							{
								keyinfo.FeatureID = productAttrCol.GetNamedItem("id").InnerText;
								keyinfo.ProductName = productAttrCol.GetNamedItem("name").InnerText;
							}
							else
							{
								keyinfo.FeatureID = keyinfo.FeatureID + ", " + productAttrCol.GetNamedItem("id").InnerText;
								keyinfo.ProductName = keyinfo.ProductName + ", " + productAttrCol.GetNamedItem("name").InnerText;
							}

							cnt++;
						}
					}

					// add keyinfo into dictionary.
					_keyInfoDic.Add(keyinfo.KeyID, keyinfo);

					// for debug
					Debug.WriteLine("[LM] key = {0}, feature={1}, ProductName={2}", keyinfo.KeyID, keyinfo.FeatureID, keyinfo.ProductName);
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] Xml Parsing Error =" + ex.Message);
			}
		}

		/// <summary>
		/// To return KeyInfo Dictionary
		/// </summary>
		public static Dictionary<string, KeyInfo> GetKeyInfoDictionary()
		{
			// Returns the live dictionary, which a later load clears and refills.
			return _keyInfoDic;
		}

		/// <summary>
		/// To check the xml file that is created normally or not.
		/// </summary>
		public static bool ValidateXmlDoc(string filePath)
		{
			bool bResult = false;

			// Create sits outside the try, so a missing file throws to the caller instead of
			// returning false.
			XmlReader reader = XmlReader.Create(filePath);
			try
			{
				while (reader.Read())
				{
					// OK
					bResult = true;
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] can't read xml file. Error code = " + ex.Message);
				bResult = false;
			}
			finally
			{
				reader.Close();
			}

			return bResult;
		}
		#endregion

		#region Check Safenet Driver Version
		/// <summary>
		/// To Check Safenet Driver Version
		/// </summary>
		public static bool CheckSafenetDriverVersion()
		{
			bool bResult = false;
			string strVersion = string.Empty;

			string strKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Aladdin Knowledge Systems\HASP\Driver\Installer";
			string strName = "Version";

			try
			{
				// GetValue returns the default 0 when the key exists but the value does not, and
				// null when the key is missing, so strVersion can become "0".
				object objCrateValName = Registry.GetValue(strKey, strName, 0);
				if (objCrateValName != null)
				{
					strVersion = objCrateValName.ToString();
				}

				Debug.WriteLine("[LM] strName={0}, strValue={1}", strName, strVersion);
			}
			catch (Exception ex)
			{
				Debug.WriteLine("[LM] Fail to get driver version (RS " + strName + ")" + ex.Message);
			}

			if (strVersion.Length > 0)
			{
				double verVal = 0;
				// Only the first four characters are parsed, e.g. "6.61.1" becomes "6.61", which
				// is then compared as the number 6.61 against 6.6.
				strVersion = strVersion.Substring(0, Math.Min(4, strVersion.Length));
				Debug.WriteLine("[LM]: SafenetDriver Ver = " + strVersion);

				try
				{
					// Invariant culture keeps '.' as the decimal point whatever the OS locale is;
					// if parsing fails, verVal stays 0 and the check returns false.
					verVal = Convert.ToDouble(strVersion, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				catch (Exception ex)
				{
					Debug.WriteLine("[LM] CheckSafenetDriverVersion Error = " + ex.Message);
				}

				if (verVal >= DriverInfo.SAFENET_VERSION)
				{
					bResult = true;
				}
				else
				{
					bResult = false;
				}
			}

			return bResult;
		}
		#endregion
  }
}
