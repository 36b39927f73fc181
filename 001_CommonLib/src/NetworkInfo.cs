using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib
{
	public class NetworkInfo
	{
		/// <summary>
		/// Protocol Version 1.3.0 에서 NetInfo.m_strMacAddress 를 추가했다.
		/// 그러나 Discovery 를 통해서 들어오는부분
		/// WatchDog 에서 Renew 하는 부분에는 포함하지 못한다.
		/// 따라서, GetNetInfo2 를 사용하게될경우 여기에 Mac 주소 정보는 채워지지 않는다.
		/// 이를 구현하기 위해서는 Discovery 내에서 이 정보를 포함하여 보내는것을 고려해야 할 것이라 생각된다.
		/// </summary>

		[JsonProperty("VendorName")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strVendorName = "";		//	대분류		: Server vendor name
		[JsonProperty("ModelType")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strModelType = "";		//	중분류		: Server series
		[JsonProperty("ModelName")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strModelName = "";		//	소분류		: Server model
		[JsonProperty("Version")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strVersion = "";			//	버젼
		[JsonProperty("MacAddress")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strMacAddress = "";
		[JsonProperty("ConnectType")]
		[MessageDistributor(MessageType.Configuration)]
		public CONNECT_TYPE			m_nConnectType;				//	연결 정의
		[JsonProperty("UseDDNS")]
		[MessageDistributor(MessageType.Configuration)]
		public bool					m_bUseDdns;
		[JsonProperty("AddressList")]
		[MessageDistributor(MessageType.Configuration)]
		public Dictionary<ADDRESS_TYPE, string>		m_lstAddress = new Dictionary<ADDRESS_TYPE, string>();		//	IP Address
		[JsonProperty("PortList")]
		[MessageDistributor(MessageType.Configuration)]
		public Dictionary<ADDRESS_TYPE, ushort>		m_lstPort = new Dictionary<ADDRESS_TYPE, ushort>();  
		[JsonProperty("DdnsID")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strDdnsID = "";				//	DDNS ID
		[JsonProperty("DdnsPassword")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strDdnsPassword = "";			//	DDNS Password
		[JsonProperty("UseSSL")]
		[MessageDistributor(MessageType.Configuration)]
		public bool					m_bUseSSL;						//	Use SSL
		[JsonProperty("ID")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strID = "";					//	사용자 ID
		[JsonProperty("Password")]
		[MessageDistributor(MessageType.Configuration)]
		public string				m_strPassword = "";				//	비밀 번호
		// The server's two network cards (_SystemInfo.SetNetworkInfo); not serialised.
		public List<NicInfo>		m_lstNicInfo = new List<NicInfo> { new NicInfo(), new NicInfo() };

		[JsonProperty("AdditionalPassword")]
		[MessageDistributor(MessageType.Configuration)]
		public string[]				m_arrAdditionalPassword = new string[3];
		[JsonProperty("DeviceProtocolType")]
		[MessageDistributor(MessageType.Configuration)]
		public DEVICE_PROTOCOL_TYPE m_nDevProtocolType;//	내부서버인지, ONVIF 인지등.
		[JsonProperty("MediaProtocolType")]
		[MessageDistributor(MessageType.Configuration)]
		public MEDIA_PROTOCOL_TYPE	m_nMedProtocolType;//	RTSP 인지, HTTP 인지..

		/// <summary>
		/// Only the address and port dictionaries are rebuilt for the clone. m_lstNicInfo,
		/// m_arrAdditionalPassword and any other reference fields stay shared with the original, so
		/// editing a NIC entry or a password slot through either object shows in both.
		/// </summary>
		public NetworkInfo Copy()
		{
			Dictionary<ADDRESS_TYPE, string> addrList = new Dictionary<ADDRESS_TYPE, string>(this.m_lstAddress);
			Dictionary<ADDRESS_TYPE, ushort> portList = new Dictionary<ADDRESS_TYPE, ushort>(this.m_lstPort);

			NetworkInfo tNetInfo = (NetworkInfo)this.MemberwiseClone();
			tNetInfo.m_lstAddress = addrList;
			tNetInfo.m_lstPort = portList;
			return tNetInfo;
		}

		public string GetAddress(ADDRESS_TYPE key)
		{
			// TryGetValue overwrites this initial value with null on a miss, so the else branch
			// must return the fallback explicitly.
			string strAddress = "0.0.0.0";
			if (m_lstAddress.TryGetValue(key, out strAddress))
			{
				return strAddress;
			}
			else
			{
				return "0.0.0.0";
			}
		}

		public ushort GetPort(ADDRESS_TYPE key)
		{
			// A missing key and a stored port of 0 both return 0, so this result cannot tell them
			// apart.
			ushort nPort = 0;
			if (m_lstPort.TryGetValue(key, out nPort))
			{
				return nPort;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Inserts or overwrites the address only; the port stored for the same key is left as it
		/// was.
		/// </summary>
		public void SetAddress(ADDRESS_TYPE key, string strAddress)
		{
			if (m_lstAddress.ContainsKey(key))
			{
				m_lstAddress[key] = strAddress;
			}
			else
			{
				m_lstAddress.Add(key, strAddress);
			}
		}

		/// <summary>
		/// Inserts or overwrites the port only; the address map is not touched.
		/// </summary>
		public void SetPort(ADDRESS_TYPE key, ushort nPort)
		{
			if (m_lstPort.ContainsKey(key))
			{
				m_lstPort[key] = nPort;
			}
			else
			{
				m_lstPort.Add(key, nPort);
			}
		}

		/// <summary>
		/// Returns true whenever the address exists, even if no port is stored. For example, a key
		/// set only through the two-argument SetAddress yields nPort 0 and true, because
		/// TryGetValue writes the default into the out parameter.
		/// </summary>
		public bool GetAddress(ADDRESS_TYPE key, out string strAddress, out ushort nPort)
		{
			if (m_lstAddress.TryGetValue(key, out strAddress))
			{
				m_lstPort.TryGetValue(key, out nPort);
				return true;
			}
			else
			{
				// Both out parameters must be assigned on every path; this miss branch uses the
				// same fallbacks as the single-key getters.
				strAddress = "0.0.0.0";
				nPort = 0;
				return false;
			}
		}

		/// <summary>
		/// Writes to both maps under the same key, keeping the address and port paired for the
		/// three-argument GetAddress and for ContainAddress.
		/// </summary>
		public void SetAddress(ADDRESS_TYPE key, string strAddress, ushort nPort)
		{
			if (m_lstAddress.ContainsKey(key))
			{
				m_lstAddress[key] = strAddress;
			}
			else
			{
				m_lstAddress.Add(key, strAddress);
			}
			
			if (m_lstPort.ContainsKey(key))
			{
				m_lstPort[key] = nPort;
			}
			else
			{
				m_lstPort.Add(key, nPort);
			}
		}

		/// <summary>
		/// True only when the key has an address and both the address and the port match. A key
		/// that has an address but no stored port matches nPort 0.
		/// </summary>
		public bool ContainAddress(ADDRESS_TYPE key, string strAddress, ushort nPort)
		{
			bool ret = false;
			string strCurAddress;
			ushort nCurPort;
			if (this.GetAddress(key, out strCurAddress, out nCurPort))
			{
				if (strCurAddress == strAddress && nCurPort == nPort)
				{
					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// 주소정보, 포트정보, 인증정보, 제품정보, 연결정보등의 변경여부를 체크한다.
		/// </summary>
		/// <param name="netInfo"></param>
		/// <returns></returns>
		public bool IsChanged(NetworkInfo netInfo)
		{
			// Scalar fields are checked first and the method returns at the first difference.
			// m_lstNicInfo is never compared.
			if (netInfo.m_strVendorName != m_strVendorName) return true;
			if (netInfo.m_strModelType != m_strModelType) return true;
			if (netInfo.m_strModelName != m_strModelName) return true;
			if (netInfo.m_strVersion != m_strVersion) return true;
			if (netInfo.m_strMacAddress != m_strMacAddress) return true;
			if (netInfo.m_nConnectType != m_nConnectType) return true;
			if (netInfo.m_bUseDdns != m_bUseDdns) return true;
			if (netInfo.m_strDdnsID != m_strDdnsID) return true;
			if (netInfo.m_strDdnsPassword != m_strDdnsPassword) return true;
			if (netInfo.m_bUseSSL != m_bUseSSL) return true;
			if (netInfo.m_strID != m_strID) return true;
			if (IsAdditionalPasswordChanged(netInfo.m_arrAdditionalPassword, m_arrAdditionalPassword)) return true;

			if (netInfo.m_nDevProtocolType != m_nDevProtocolType) return true;
			if (netInfo.m_nMedProtocolType != m_nMedProtocolType) return true;

			// Differing entry counts end the comparison early. The loops below then look up each
			// of this object's keys in netInfo through the fallback getters.
			if (netInfo.m_lstAddress.Count != m_lstAddress.Count) return true;
			if (netInfo.m_lstPort.Count != m_lstPort.Count) return true;

			foreach (KeyValuePair<ADDRESS_TYPE, string> kv in m_lstAddress)
			{
				if (netInfo.GetAddress(kv.Key) != kv.Value)
				{
					return true;
				}
			}
			foreach (KeyValuePair<ADDRESS_TYPE, ushort> kv in m_lstPort)
			{
				if (netInfo.GetPort(kv.Key) != kv.Value)
				{
					return true;
				}
			}

			//Password 의 암호화로 인하여, 암호화된 값을 비교하지 않고 decrypt 후 비교한다.
			StrongPW sPW = new StrongPW();
			// A null or empty password skips decryption and counts as "", so a null password and
			// an empty one compare as unchanged, and DecryptPW only ever receives non-empty
			// values.
			string strNew = (string.IsNullOrEmpty(netInfo.m_strPassword)) ? "" : sPW.DecryptPW( sPW.GetByte(netInfo.m_strPassword));
			string strCur = (string.IsNullOrEmpty(m_strPassword)) ? "" : sPW.DecryptPW( sPW.GetByte (m_strPassword));
			if (strNew != strCur)
				return true;

			return false;
		}

		/// <summary>
		/// Compares slot by slot up to the longer length, reading past a shorter or null array as
		/// null and treating null as "". For example, {"a", null, null} against {"a"}: i=0 is
		/// equal, i=1 and i=2 are both "", so it returns false.
		/// </summary>
		private static bool IsAdditionalPasswordChanged(string[] arrNew, string[] arrCur)
		{
			int nNew = (arrNew == null) ? 0 : arrNew.Length;
			int nCur = (arrCur == null) ? 0 : arrCur.Length;
			for (int i = 0; i < Math.Max(nNew, nCur); i++)
			{
				string strNew = (i < nNew) ? arrNew[i] : null;
				string strCur = (i < nCur) ? arrCur[i] : null;
				if ((strNew ?? "") != (strCur ?? "")) return true;
			}
			return false;
		}
	}
}
