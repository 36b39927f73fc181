using System;
using System.Collections.Generic;
using System.Linq;
using MSInfoManager = HAUtility.SolralixInfo.SolralixInfoManager;
using System.Management;
using System.Diagnostics;
using System.IO;
using System.Net;


namespace CommonUtil.Network
{
	/// <summary>
	/// 客制化中的一個類別
	/// 處理IP Address的相關設定
	/// 現有功能：
	/// 1. 依網卡描述，取得網路參數
	/// 2. 依網卡描述，設置網路參數
	/// 3. 取得網卡的Interface Name
	/// </summary>
	public static class NetworkSetting
	{	
		/// <summary>
		/// 依網卡描述，取得網路參數
		/// </summary>
		/// <param name="nic_desc">網路描述名稱</param>
		/// <param name="source_mac">網路MAC位址</param>
		/// <param name="ip_address">網路IP Address</param>
		/// <param name="subnet_mask">網路Subnet Mask</param>
		/// <param name="gateway">網路Gateway位址</param>
		/// <param name="dns1">網路DUS 1</param>
		/// <param name="dns2">網路DUS 2</param>
		/// <returns>True: 取得參數成功 False: 取得參數失敗</returns>
		public static bool GetNetworkInfoByNICDesc(String nic_desc, ref string source_mac, ref string ip_address, ref string subnet_mask, ref string gateway, ref string dns1, ref string dns2)
		{
			try
			{
				string path = MSInfoManager.Path;
				bool isIPReadSuccess = false;
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = path + @"Bin\Service\nicInfo.bat";
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.CreateNoWindow = true;

				using (Process process = Process.Start(startInfo))
				{
					using (StreamReader reader = process.StandardOutput)
					{
						string result = reader.ReadToEnd();
						
						int windowsIpConfigIndex = result.IndexOf("Windows IP Configuration");
						// If the header is missing, IndexOf returns -1, Substring throws, and the
						// caller gets false.
						result = result.Substring(windowsIpConfigIndex);
						result = result.Replace("\r\n", "\n");
						// Collapses the dotted padding before " :" so each line reads "Label
						// value"; the second replace removes leftover dot runs. Values are then
						// isolated by deleting the label and all spaces.
						result = result.Replace(". :", " ");
						result = result.Replace(". ", "");
						string[] lines = result.Split('\n');

						for (int i = 0; i < lines.Length; ++i)
						{
							string content = lines[i];
							// The match is a substring test, so a description that is part of a
							// longer one matches the first such adapter found.
							if (content.Contains(nic_desc))
							{
								i++;
								for (; i < lines.Length; ++i)
								{
									content = lines[i];
									// The next "Ethernet adapter" header ends the matched block,
									// so settings never leak in from a following adapter.
									if (content.Contains("Ethernet adapter") || (content.Contains(" adapter ") && content.TrimEnd().EndsWith(":")))
										break;
									else
									{
										// get one of nic setting
										if (content.Contains("Description"))
										{
										}
										else if (content.Contains("Physical Address"))
										{
											source_mac = content.Replace("Physical Address", "").Replace(" ", "");
										}
										else if (content.Contains("IPv4 Address"))
										{
											if (isIPReadSuccess == false)
											{
												isIPReadSuccess = true;
												// Trimming only drops spaces and the "(Preferred)"
												// tag; only the first IPv4 entry is kept, later ones
												// are ignored via isIPReadSuccess.
												ip_address = content.Replace("IPv4 Address", "").Replace("(Preferred)", "").Replace(" ", "");

												i++;
												// Assumes the mask line directly follows the address
												// line; if the address is the last line this index
												// throws and the whole call returns false.
												content = lines[i];
												if (content.Contains("Subnet Mask"))
												{
													subnet_mask = content.Replace("Subnet Mask", "").Replace(" ", "");
												}
											}
										}
										else if (content.Contains("Default Gateway"))
										{
											gateway = content.Replace("Default Gateway", "").Replace(" ", "");
										}
										else if (content.Contains("DNS Servers"))
										{
											dns1 = content.Replace("DNS Servers", "").Replace(" ", "");

											try
											{
												i++;
												content = lines[i];
												dns2 = content.Replace(" ", "");
												// 2012/11/09 暫時先用如此來判斷是否為DNS2
												string dns2Digits = dns2.Replace(".", "");
												// The next line is taken as DNS 2 only if its
												// digits, with dots removed, parse as a number; any
												// other line (e.g. a following label) throws here
												// and resets dns2 to empty.
												Convert.ToInt64(dns2Digits);
											}
											catch
											{
												dns2 = "";
											}
										}
									} // end of get nic setting
								} // end of find Ethernet adapter (after the nic description)
							} // end of find nic desctiption

						} // end of check information
					} // end of using
				} // end of using

			
				// Returns true even when no adapter matched; the ref values then keep whatever the
				// caller passed in.
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// 依網卡描述，設置網路參數
		/// </summary>
		/// <param name="source_des">網路描述名稱</param>
		/// <param name="ip_address">IP Address</param>
		/// <param name="subnet_mask">Subnet Mask</param>
		/// <param name="gateway">Gateway</param>
		/// <param name="dns">DNS, 可用「,」區分成兩個</param>
		/// <returns>True: 設置成功 False: 設置失敗</returns>
		public static bool SetNetworkInfo(string source_des, string ip_address, string subnet_mask, string gateway, string dns)
		{
			if (source_des == string.Empty)
				return false;
			if (ip_address == string.Empty)
				return false;
			if (subnet_mask == string.Empty)
				return false;
			if (gateway == string.Empty)
				return false;
			if (dns == string.Empty)
				return false;
			if (!IsValidAddress(ip_address) || !IsValidAddress(subnet_mask) || !IsValidAddress(gateway))
				return false;

			Debug.WriteLine("SetNetworkInfo Start");
			
			try
			{
				string name = GetInterfaceName(source_des);
				// The name is placed inside quotes in the netsh argument, so a name holding a
				// quote is refused. An empty name (adapter not found) is refused as well.
				if (name == string.Empty || name.Contains("\""))
					return false;

				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = System.Environment.SystemDirectory + @"\netsh.exe";
				startInfo.Arguments = string.Format("interface ip set address \"{0}\" static {1} {2} {3}", name, ip_address, subnet_mask, gateway);
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.CreateNoWindow = true;

				using (Process process = Process.Start(startInfo))
				{
					using (StreamReader reader = process.StandardOutput)
					{
						// Reading all output waits until netsh has finished setting the address
						// before the DNS commands are started.
						string result = reader.ReadToEnd();
					}
				}


				// Spaces are removed before splitting, so "a, b" yields two entries; entries past
				// the second are ignored.
				string[] dnsString = dns.Replace(" ", "").Split(',');

				if (!IsValidAddress(dnsString[0]))
					return false;
				// "set dns ... static" replaces the DNS list with this one server; the second
				// server is then appended with "add dns", so this order must hold.
				startInfo.Arguments = string.Format("interface ip set dns \"{0}\" static {1}", name, dnsString[0]);
				// The second process is not awaited or disposed, so true may be returned before
				// that DNS change is known to have run.
				using (Process process = Process.Start(startInfo))
				{
					process.StandardOutput.ReadToEnd();
				}

				if (dnsString.Length >= 2)
				{
					if (!IsValidAddress(dnsString[1]))
						return false;
					startInfo.Arguments = string.Format(@"interface ip add dns ""{0}"" {1}", name, dnsString[1]);
					Process.Start(startInfo);
				}

				return true;
			}
			catch (Exception er)
			{
				Debug.WriteLine(er.Message);
				return false;
			}
		}

		private static bool IsValidAddress(string value)
		{
			IPAddress address;
			return IPAddress.TryParse(value, out address);
		}

		/// <summary>
		/// 依照網卡描述，取得網卡的Interface Name
		/// </summary>
		/// <param name="nic_desc">網路卡描述</param>
		/// <returns>成功則回傳為Interface Name，否則傳回空字串</returns>
		public static string GetInterfaceName(string nic_desc)
		{
			try
			{
				string path = MSInfoManager.Path;
				string name = "";
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = path + @"Bin\Service\nicInfo.bat";
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.CreateNoWindow = true;

				using (Process process = Process.Start(startInfo))
				{
					using (StreamReader reader = process.StandardOutput)
					{
						string result = reader.ReadToEnd();

						int windowsIpConfigIndex = result.IndexOf("Windows IP Configuration");
						result = result.Substring(windowsIpConfigIndex);
						result = result.Replace("\r\n", "\n");
						result = result.Replace(". :", " ");
						result = result.Replace(". ", "");
						string[] lines = result.Split('\n');

						for (int i = 0; i < lines.Length; ++i)
						{
							string content = lines[i];
							if (content.Contains("Ethernet adapter"))
							{
								// The most recent header is kept so a Description line later in
								// its block can be mapped back to that adapter's name.
								name = content; // 這行裡暫存一個可能的interface name，若有找到相同的網卡描述，可由此取interface name
								i++;
								for (; i < lines.Length; ++i)
								{

									content = lines[i];
									if (content.Contains("Ethernet adapter") || (content.Contains(" adapter ") && content.TrimEnd().EndsWith(":")))
									{
										name = content;// 這行裡暫存一個可能的interface name，若有找到相同的網卡描述，可由此取interface name
									}
									else
									{
										if (content.Contains("Description") && content.Contains(nic_desc) && name.Contains("Ethernet adapter"))
										{
											// The header line ends with a colon, removed here
											// together with the label, leaving the interface name.
											return name.Remove(name.Length - 1).Replace("Ethernet adapter ", "");
										}
									} // end of get nic setting
								} // end of find Ethernet adapter (after the nic description)
							} // end of find nic desctiption

						} // end of check information
					} // end of using
				} // end of using


				return "";
			}
			catch
			{
				return "";
			}
		}
	}
}
