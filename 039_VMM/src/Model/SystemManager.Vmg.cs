using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.Network;
using CommonLib.NetworkSVM;
using CommonLib.SVM;
using NetworkLib;

namespace VMM.Model
{
	/// <summary>
	/// The route to the VMG: a command for a VMG or its walls (the Command calls of SystemManager.cs)
	/// goes to the VMG named by its Uuid (its address and TCP port from the data center's Vmg;
	/// RegisterVmg to the address and port it is given; a call with no VMG to each VMG the data
	/// center holds) as one SVM-framed request (SC_HEADER_PACKET, "SVM\0") with its SC_VMG_* body, on
	/// one NetworkLib session per VMG. The VMG's answer comes back on EvtOnResponse and to the views
	/// on the data center under the request's command with its result (and what the view reads back);
	/// a scan's or a status's answer is also raised as an event. A VMG that can't be reached is answered CONNECT_ERR.
	/// </summary>
	internal partial class SystemManager
	{
		/// <summary>One request to a VMG: its header command, body, and what its answer hands the views.</summary>
		private class VmgRequest
		{
			public REQ_TYPE m_nCommand;
			public SUB_REQ_TYPE m_nSubCommand;
			public object m_Body;
			public uint m_nSeqID;
			public readonly List<BaseObj> m_lstAnswer = new List<BaseObj>();
			/// <summary>Reads the answer's body into what the view reads back (null: no body is read).</summary>
			public Func<byte[], int, int, IEnumerable<BaseObj>> m_Read;
			public EVENT_TYPE m_nEvent = EVENT_TYPE.NONE;
			public SUB_EVENT_TYPE m_nSubEvent;

			public VmgRequest(REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand, object body, params BaseObj[] answer)
			{
				m_nCommand = nCommand;
				m_nSubCommand = nSubCommand;
				m_Body = body;
				m_lstAnswer.AddRange(answer);
			}

			public VmgRequest Copy() { return (VmgRequest)MemberwiseClone(); }
		}

		/// <summary>The client session to one VMG: SVM framing, requests waiting for their answer by sequence.</summary>
		private class VmgSession : BaseSession
		{
			private readonly SystemManager m_Owner;
			private readonly Dictionary<uint, VmgRequest> m_dicWaiting = new Dictionary<uint, VmgRequest>();
			private readonly Queue<byte[]> m_Unsent = new Queue<byte[]>();
			private bool m_bConnecting;

			public VmgSession(SystemManager owner, string strAddress, ushort nPort)
			{
				m_Owner = owner;
				m_strAddress = strAddress;
				m_nPort = nPort;
				m_bThreadPool = false;
			}

			public void Request(VmgRequest req)
			{
				SC_HEADER_PACKET header = new SC_HEADER_PACKET();
				RequestObj obj = new RequestObj(req.m_nCommand, req.m_nSubCommand);
				obj.m_nSeqID = req.m_nSeqID;
				header.SetHeader(m_nSessID, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, obj, 0);
				byte[] buffer = SC_HEADER_PACKET.Binary_StructuresToBytes(header, req.m_Body);
				bool bConnect = false;
				lock (m_dicWaiting)
				{
					m_dicWaiting[req.m_nSeqID] = req;
					if (IsConnected)
						BeginSend(new SendPacket(m_Sock, buffer));
					else
					{
						m_Unsent.Enqueue(buffer);
						bConnect = !m_bConnecting;
						m_bConnecting = true;
					}
				}
				if (bConnect)
					Connect(m_strAddress, m_nPort);
			}

			protected override bool IsDoneRecvPacket(RecvPacket packet)
			{
				int nSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
				if (packet.RecvLength < nSize)
					return false;
				SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
				if (header.delimeter[0] != 'S' || header.delimeter[1] != 'V' || header.delimeter[2] != 'M' || header.delimeter[3] != 0 || header.nBodySize < 0)
				{
					Close();
					return false;
				}
				if (packet.RecvLength < nSize + header.nBodySize)
				{
					if (packet.Length < nSize + header.nBodySize)
						packet.Length = nSize + header.nBodySize;
					return false;
				}
				packet.PacketLength = nSize + header.nBodySize;
				return true;
			}

			public override void OnConnected(int nErrCode, object state)
			{
				lock (m_dicWaiting)
				{
					m_bConnecting = false;
					if (nErrCode == 0)
					{
						while (m_Unsent.Count > 0)
							BeginSend(new SendPacket(m_Sock, m_Unsent.Dequeue()));
						return;
					}
				}
				Fail(RES_CODE.CONNECT_ERR);
			}

			public override void OnDisConnected() { Fail(RES_CODE.ERR_DISCONNECTED); }

			/// <summary>Every request still waiting is answered with the error.</summary>
			private void Fail(RES_CODE nResCode)
			{
				List<VmgRequest> lstFailed;
				lock (m_dicWaiting)
				{
					lstFailed = new List<VmgRequest>(m_dicWaiting.Values);
					m_dicWaiting.Clear();
					m_Unsent.Clear();
				}
				foreach (VmgRequest req in lstFailed)
					m_Owner.VmgAnswer(req, nResCode, null, 0, 0);
			}

			public override void OnReceived(RecvPacket packet)
			{
				SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
				VmgRequest req;
				lock (m_dicWaiting)
				{
					if (!m_dicWaiting.TryGetValue(header.nSeqID, out req))
						return;
					m_dicWaiting.Remove(header.nSeqID);
				}
				m_Owner.VmgAnswer(req, (RES_CODE)header.nResCode, packet.Buffer, Marshal.SizeOf(typeof(SC_HEADER_PACKET)), header.nBodySize);
			}

			public override void OnSent(SendPacket packet) { }
			public override void OnBlockSendBuffer() { }
		}

		private static int m_nNextSeqID;
		private readonly Dictionary<string, VmgSession> m_dicVmgSession = new Dictionary<string, VmgSession>();

		/// <summary>The VMG's answers that MainWindow hands on itself (to the data center, the top bar); the views hear the others through the data center.</summary>
		private static readonly REQ_TYPE[] s_MainWindowHandsOn = { REQ_TYPE.REQ_SAVE_WALL_LAYOUT, REQ_TYPE.REQ_SAVE_WALL_TO_DEVICE, REQ_TYPE.REQ_GET_LAST_WALLMODE };

		/// <summary>The VMG's answer (or the error that stands for it) handed to the views (the views' events too: MainWindow hands on only the SM's).</summary>
		private void VmgAnswer(VmgRequest req, RES_CODE nResCode, byte[] buffer, int nOffset, int nLength)
		{
			RequestObj res = new RequestObj(req.m_nCommand, req.m_nSubCommand);
			res.m_nSeqID = req.m_nSeqID;
			res.m_nResCode = nResCode;
			res.m_lstData.AddRange(req.m_lstAnswer);
			if (nResCode == RES_CODE.SUCCESS && req.m_Read != null)
				res.m_lstData.AddRange(req.m_Read(buffer, nOffset, nLength));
			EvtOnResponse?.Invoke(this, res);
			if (m_DataCenter != null && Array.IndexOf(s_MainWindowHandsOn, res.m_nCommand) < 0)
				m_DataCenter.UpdateDataCenter(res);
			if (nResCode == RES_CODE.SUCCESS && req.m_nEvent != EVENT_TYPE.NONE)
			{
				EventObj evt = new EventObj(req.m_nEvent, req.m_nSubEvent);
				evt.m_lstData.AddRange(res.m_lstData);
				EvtOnEvent?.Invoke(this, evt);
				m_DataCenter?.UpdateDataCenter(evt);
			}
		}

		/// <summary>Sends the request to the VMG at the address; false (and CONNECT_ERR answered) for an address that is none.</summary>
		private bool ToVmg(string strAddress, uint nPort, VmgRequest req)
		{
			req.m_nSeqID = (uint)Interlocked.Increment(ref m_nNextSeqID);
			System.Net.IPAddress ip;
			if (string.IsNullOrEmpty(strAddress) || !System.Net.IPAddress.TryParse(strAddress, out ip) || ip.Equals(System.Net.IPAddress.Any))
			{
				VmgAnswer(req, RES_CODE.CONNECT_ERR, null, 0, 0);
				return false;
			}
			if (nPort == 0)
				nPort = DEF_VALUE.DEFAULT_VMG_PORT;
			VmgSession session;
			lock (m_dicVmgSession)
			{
				string strKey = strAddress + ":" + nPort;
				if (!m_dicVmgSession.TryGetValue(strKey, out session))
					m_dicVmgSession[strKey] = session = new VmgSession(this, strAddress, (ushort)nPort);
			}
			session.Request(req);
			return true;
		}

		private bool ToVmg(Guid vmgUuid, VmgRequest req)
		{
			Vmg vmg = m_DataCenter == null ? null : m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, vmgUuid) as Vmg;
			string strAddress = "";
			ushort nPort = 0;
			if (vmg != null)
				vmg.NetInfo.GetAddress(ADDRESS_TYPE.TCP, out strAddress, out nPort);
			return ToVmg(strAddress, nPort, req);
		}

		/// <summary>A request that names no VMG goes to each VMG the data center holds (CONNECT_ERR when it holds none).</summary>
		private bool ToEachVmg(VmgRequest req)
		{
			List<BaseUnit> lstVmg = m_DataCenter == null ? null : m_DataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_VMS, "list") as List<BaseUnit>;
			if (lstVmg == null || lstVmg.Count == 0)
				return ToVmg("", 0, req);
			bool bRet = true;
			foreach (BaseUnit vmg in lstVmg)
				bRet &= ToVmg(vmg.Uuid, req.Copy());
			return bRet;
		}

		/// <summary>The VMG of a unit: the VMG itself, or the VMG a decoder or wall is under.</summary>
		private Guid VmgOf(Guid uuid)
		{
			if (m_DataCenter == null || m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, uuid) != null)
				return uuid;
			BaseObj unit = m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_DECODER, uuid) ?? m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VIDEO_WALL, uuid);
			return unit != null ? unit.ParentUuid : uuid;
		}

		private CHANNEL_TYPE DeviceTypeOf(Guid uuid)
		{
			if (m_DataCenter == null || m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, uuid) != null)
				return CHANNEL_TYPE.CHANNEL_TYPE_VMS;
			if (m_DataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_DECODER, uuid) != null)
				return CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER;
			return CHANNEL_TYPE.CHANNEL_TYPE_WALLDEVICE;
		}

		/// <summary>A command of SystemManager.cs's calls, by name, with the call's arguments after its VMG and wall.</summary>
		private bool Command(string strCommand, Guid vmgUuid, Guid wallUuid, params object[] args)
		{
			VmgRequest req = VmgCommand(strCommand, wallUuid, args);
			if (strCommand == "RegisterVmg")
				return ToVmg((string)args[1], (uint)args[2], req);
			if (strCommand == "GetDeviceStatus")
				vmgUuid = VmgOf(wallUuid);
			return vmgUuid == Guid.Empty ? ToEachVmg(req) : ToVmg(vmgUuid, req);
		}

		private VmgRequest VmgCommand(string strCommand, Guid wall, object[] args)
		{
			switch (strCommand)
			{
				case "SetWallPattern": return new VmgRequest(REQ_TYPE.REQ_SAVE_WALL_LAYOUT, SUB_REQ_TYPE.WALLLAYOUT, WallLayoutInfo(wall, Guid.Empty, (string)args[0]));
				case "SetWallMode": return new VmgRequest(REQ_TYPE.WALLMODE_ADD, SUB_REQ_TYPE.WALLLAYOUT, WallMode(wall, (WALLMODE)args[0], (Guid)args[1]));
				case "GetLastWallMode":
					return new VmgRequest(REQ_TYPE.REQ_GET_LAST_WALLMODE, SUB_REQ_TYPE.NONE, WallMode(wall, WALLMODE.NONE, Guid.Empty))
					{
						m_Read = (buf, off, len) => Bodies<SC_VMG_WALLMODE_PACKET, BaseObj>(buf, off, len, p => new WallInfo(p.m_WallUuid, p.m_WallMode, p.m_WallItemUuid))
					};
				case "SetOSD":
					return new VmgRequest(REQ_TYPE.REQ_SHOWOSD, SUB_REQ_TYPE.NONE, new SC_VMG_CONFIG_OSD_PACKET
					{
						m_WallUuid = wall, m_strWallOsdFlags = (string)args[1] ?? "", m_nOsdTextSize = (uint)args[2], m_nOsdIconSize = (uint)args[3], m_nMapTileSize = (uint)args[4]
					});
				case "ShowWallLayout": return ShowWallLayout(wall, args[0]);
				case "ShowMonitorLayout": return ShowMonitorLayout(wall, args);
				case "SetVmdFullScreen":
					return new VmgRequest(REQ_TYPE.VMD_TILE_CONTROL, SUB_REQ_TYPE.NONE, new SC_VMG_FULLSCREEN_PACKET
					{
						m_WallUuid = wall, m_nWMIndex = (uint)args[0], m_nTileIndex = (uint)args[1], m_CameraUuid = (Guid)args[2], m_bFullScreen = (bool)args[3], m_bPopup = (bool)args[4]
					});
				case "SetVMDOption":
					VmdOption option = (VmdOption)args[0];
					return new VmgRequest(REQ_TYPE.VMD_CHANGE_OPTION, SUB_REQ_TYPE.NONE, new SC_VMD_OPTION_PACKET
					{
						VmdUuid = option.m_VmdUuid, nIFrame = option.m_nIFrameCount, nResolution = option.m_nLowResolutionCount, nVmdMCount = option.m_nVmdMonitorCount, nGisMonitorIndex = option.m_nGisMonitorIndex
					}, option);
				case "PowerSaving": return new VmgRequest(REQ_TYPE.SYSTEM_POWER_OFF, SUB_REQ_TYPE.NONE, new SC_VMG_POWER_SAVING_PACKET { m_WallUuid = wall, m_nWMIndex = (uint)args[0], m_nType = (uint)args[1] });
				case "SyncIPWall": return new VmgRequest(REQ_TYPE.REQ_SAVE_WALL_TO_DEVICE, SUB_REQ_TYPE.IPWALL, WallLayoutInfo(wall, Guid.Empty, ""));
				case "WallImport":
					return new VmgRequest(REQ_TYPE.GET_IMPORT_MONITOR_LAYOUT_INFO, SUB_REQ_TYPE.WALL_LAYOUT, WallInfoEx(new WallInfoEx2 { m_WallUuid = wall }))
					{
						m_Read = (buf, off, len) => Bodies<SC_VMG_WALL_INFO_EX_PACKET, BaseObj>(buf, off, len, WallInfoEx2Of)
					};
				case "MonitorImport":
					return new VmgRequest(REQ_TYPE.GET_IMPORT_MONITOR_LAYOUT_INFO, SUB_REQ_TYPE.WALL, MonitorLayout(wall, Guid.Empty, new MonitorLayoutInfoEx { m_nMonitorIndex = (uint)args[0] }))
					{
						m_Read = (buf, off, len) => Bodies<SC_VMG_MONITORLAYOUT_EX_PACKET, BaseObj>(buf, off, len, p => new VmgMonitorLayoutInfoEx
						{
							m_nWallMonitorIndex = p.m_nWMIndex,
							m_MonitorLayoutInfoEx = new MonitorLayoutInfoEx(p.m_nWMIndex, (MONITOR_ITEM_TYPE)p.m_nMonitorItemType, p.m_MonitorItemUuid, "", p.m_WallLayoutUuid, p.m_nPattern, p.m_CamUuid, false)
						})
					};
				case "GetIPWallDirInfo":
					return new VmgRequest(REQ_TYPE.REQ_GET_IP_WALL_DIR_PATH, SUB_REQ_TYPE.NONE, WallLayoutInfo(wall, Guid.Empty, (string)args[0]))
					{
						m_Read = (buf, off, len) => Bodies<SC_VMG_WALLLAYOUT_INFO_EX_PACKET, BaseObj>(buf, off, len, p => new IPWallDirInfo { m_strPath = p.m_strWallPattern })
					};
				case "SetIPWallWindow": return IPWallWindow(wall, (VmgIPWallItemInfo)args[0], (MONITOR_ITEM_TYPE)args[1], (Guid[])args[2]);
				case "WallLayoutEventClear": return new VmgRequest(REQ_TYPE.EVENT_ALARM_RESET, SUB_REQ_TYPE.WALLLAYOUT, WallLayoutInfo(wall, (Guid)args[0], ""));
				case "MonitorLayoutEventClear":
					return new VmgRequest(REQ_TYPE.EVENT_ALARM_RESET, SUB_REQ_TYPE.LAYOUT, new SC_VMG_MONITORLAYOUT_PACKET
					{
						m_WallUuid = wall, m_WallLayoutUuid = (Guid)args[0], m_nWMIndex = (uint)args[1], m_MonitorItemUuid = (Guid)args[2]
					});
				case "TileEventClear":
					return new VmgRequest(REQ_TYPE.EVENT_ALARM_RESET, SUB_REQ_TYPE.TILESPOT, new SC_SHOW_CAMERA_PACKET
					{
						m_WallUuid = wall, m_WallLayoutUuid = (Guid)args[0], m_nWMIndex = (uint)args[1], m_MonitorLayoutUuid = (Guid)args[2],
						m_nTileIndex = (uint)args[3], m_DeviceUuid = (Guid)args[4], m_CameraUuid = (Guid)args[5]
					});
				case "WallSpotReset": return new VmgRequest(REQ_TYPE.EVENT_ALARM_RESET, SUB_REQ_TYPE.NONE, WallMode(wall, WALLMODE.WALLSPOT, (Guid)args[0]));
				case "GetDeviceStatus":
					SC_VMG_DEVICE_STATUS_PACKET status = new SC_VMG_DEVICE_STATUS_PACKET { m_nLength = 1, m_arrDevice = new structDeviceStatus[256] };
					status.m_arrDevice[0] = new structDeviceStatus { m_nDeviceType = DeviceTypeOf(wall), m_nUUID = wall };
					return new VmgRequest(REQ_TYPE.GET_DEVICE_STATUS, SUB_REQ_TYPE.NONE, status)
					{
						m_Read = DeviceStatusOf, m_nEvent = EVENT_TYPE.EVENT_TYPE_DEVICE_STATUS
					};
				case "RegisterVmg": return RegisterVmg(args);
				case "RegisterDecoder": return RegisterDecoder(args);
				case "RegisterIPWallDecoder": return new VmgRequest(REQ_TYPE.REQ_SET_SVM_DECODERSERVER, SUB_REQ_TYPE.NONE, WallLayoutInfo(wall, Guid.Empty, (string)args[0]));
				case "PreRegisterSlaveConsole": return new VmgRequest(REQ_TYPE.REQ_REGISTER, SUB_REQ_TYPE.NONE, null);
				case "AutoScanVMG": return Scan(REQ_TYPE.DEVICE_SCAN, args[0].ToString(), EVENT_TYPE.AUTO_SCAN_IP, SUB_EVENT_TYPE.VMG);
				case "AutoScanVMD": return Scan(REQ_TYPE.DEVICE_AUTOSCAN, "DECODER_SERVER", EVENT_TYPE.EVENT_TYPE_AUTOSEARCH_RESPONSE, SUB_EVENT_TYPE.NONE);
				case "AutoScanDecoder": return Scan(REQ_TYPE.DEVICE_AUTOSCAN, DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO.ToString(), EVENT_TYPE.EVENT_TYPE_AUTOSEARCH_RESPONSE, SUB_EVENT_TYPE.NONE);
				case "AutoSearchDevice": return Scan(REQ_TYPE.DEVICE_SEARCH, "", EVENT_TYPE.EVENT_TYPE_AUTOSEARCH_RESPONSE, SUB_EVENT_TYPE.NONE);
				default: throw new ArgumentException("no VMG command " + strCommand);
			}
		}

		private static SC_VMG_WALLMODE_PACKET WallMode(Guid wall, WALLMODE nMode, Guid item)
		{
			return new SC_VMG_WALLMODE_PACKET { m_WallUuid = wall, m_WallMode = nMode, m_WallItemUuid = item };
		}

		private static SC_VMG_WALLLAYOUT_INFO_EX_PACKET WallLayoutInfo(Guid wall, Guid wallLayout, string strPattern)
		{
			return new SC_VMG_WALLLAYOUT_INFO_EX_PACKET { m_WallUuid = wall, m_WallLayoutUuid = wallLayout, m_strWallPattern = strPattern ?? "" };
		}

		/// <summary>A wall layout shown by its Uuid, as the VMD should lay it out (WallInfoEx2), or whole (WallLayout).</summary>
		private static VmgRequest ShowWallLayout(Guid wall, object layout)
		{
			if (layout is WallInfoEx2)
				return new VmgRequest(REQ_TYPE.SCREEN_GET, SUB_REQ_TYPE.WALL, WallInfoEx((WallInfoEx2)layout));
			WallLayout wallLayout = layout as WallLayout;
			if (wallLayout == null)
			{
				wallLayout = new WallLayout((Guid)layout, wall);
				wallLayout.m_WallUuid = wall;
				return new VmgRequest(REQ_TYPE.SCREEN_GET, SUB_REQ_TYPE.WALLLAYOUT, WallMode(wall, WALLMODE.LAYOUT, wallLayout.Uuid), wallLayout);
			}
			SC_VMG_WALLLAYOUT_EX_PACKET packet = new SC_VMG_WALLLAYOUT_EX_PACKET
			{
				m_WallUuid = wall, m_WallLayoutUuid = wallLayout.Uuid, strWallPattern = wallLayout.m_strWallPattern ?? "", m_MonitorLayoutUuid = new Guid[128]
			};
			foreach (WallLayout.WallLayoutItem item in wallLayout.m_lstWallLayoutItem)
				if (item.m_nWallMonitorIndex < 128)
					packet.m_MonitorLayoutUuid[item.m_nWallMonitorIndex] = item.m_MonitorItemUuid;
			return new VmgRequest(REQ_TYPE.SCREEN_GET, SUB_REQ_TYPE.WALLLAYOUT, packet, wallLayout);
		}

		private static VmgRequest ShowMonitorLayout(Guid wall, object[] args)
		{
			if (args.Length == 2)
				return new VmgRequest(REQ_TYPE.REQ_CHANGELAYOUT_EX, SUB_REQ_TYPE.LAYOUT, MonitorLayout(wall, (Guid)args[0], (MonitorLayoutInfoEx)args[1]));
			return new VmgRequest(REQ_TYPE.REQ_CHANGELAYOUT, SUB_REQ_TYPE.LAYOUT, new SC_VMG_MONITORLAYOUT_PACKET
			{
				m_WallUuid = wall, m_nWMIndex = (uint)args[0], m_nMonitorItemType = (uint)(MONITOR_ITEM_TYPE)args[1], m_MonitorItemUuid = (Guid)args[2]
			});
		}

		private static SC_VMG_MONITORLAYOUT_EX_PACKET MonitorLayout(Guid wall, Guid wallLayout, MonitorLayoutInfoEx info)
		{
			return new SC_VMG_MONITORLAYOUT_EX_PACKET
			{
				m_WallUuid = wall, m_WallLayoutUuid = wallLayout, m_nWMIndex = info.m_nMonitorIndex, m_MonitorItemUuid = info.m_nMonitorLayoutUUID,
				m_nPattern = info.m_nPattern, m_CamUuid = Fixed(info.m_arrCamUuid, 64), m_nMonitorItemType = (uint)info.m_nMonitorItemType
			};
		}

		private static SC_VMG_WALL_INFO_EX_PACKET WallInfoEx(WallInfoEx2 info)
		{
			SC_VMG_WALL_INFO_EX_PACKET packet = new SC_VMG_WALL_INFO_EX_PACKET
			{
				m_WallUuid = info.m_WallUuid, m_WallLayoutUuid = info.m_WallLayoutUuid, m_strWallPattern = info.strWallPattern ?? "",
				m_listML = new structMonitorLayoutInfoEx[128]
			};
			for (int i = 0; i < 128; i++)
			{
				MonitorLayoutInfoEx ml = i < info.m_lstMonitorLayoutInfoEx.Count ? info.m_lstMonitorLayoutInfoEx[i] : new MonitorLayoutInfoEx();
				packet.m_listML[i] = new structMonitorLayoutInfoEx
				{
					m_nMonitorIndex = ml.m_nMonitorIndex, m_nMonitorItemType = ml.m_nMonitorItemType, m_nMonitorLayoutUUID = ml.m_nMonitorLayoutUUID,
					m_strMonitorName = ml.m_strMonitorName ?? "", m_nWallLayoutUUID = ml.m_WallLayoutUuid, m_nPattern = ml.m_nPattern,
					m_arrCamUUID = Fixed(ml.m_arrCamUuid, 64), m_bIsSequence = ml.m_bIsSequence
				};
			}
			packet.m_nListCount = (uint)Math.Min(info.m_lstMonitorLayoutInfoEx.Count, 128);
			return packet;
		}

		private static BaseObj WallInfoEx2Of(SC_VMG_WALL_INFO_EX_PACKET p)
		{
			WallInfoEx2 info = new WallInfoEx2 { m_WallUuid = p.m_WallUuid, m_WallLayoutUuid = p.m_WallLayoutUuid, strWallPattern = p.m_strWallPattern ?? "" };
			for (int i = 0; i < p.m_nListCount && i < p.m_listML.Length; i++)
			{
				structMonitorLayoutInfoEx ml = p.m_listML[i];
				info.m_lstMonitorLayoutInfoEx.Add(new MonitorLayoutInfoEx(ml.m_nMonitorIndex, ml.m_nMonitorItemType, ml.m_nMonitorLayoutUUID, ml.m_strMonitorName,
					ml.m_nWallLayoutUUID, ml.m_nPattern, ml.m_arrCamUUID, ml.m_bIsSequence));
			}
			return info;
		}

		private static VmgRequest IPWallWindow(Guid wall, VmgIPWallItemInfo info, MONITOR_ITEM_TYPE nItemType, Guid[] arrCamUuid)
		{
			WINUNIT win = info.m_TargetWinUnit;
			// the sub-command the view switches on: a window moved (its place sent, WVI) or resized
			SUB_REQ_TYPE nSub = info.m_nTargetActionType switch
			{
				TARGET_ACTION_TYPE.MOVE or TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI => SUB_REQ_TYPE.CHANGED_TARGET_POSITION,
				TARGET_ACTION_TYPE.RESIZE or TARGET_ACTION_TYPE.MOVE_RESIZE => SUB_REQ_TYPE.CHANGED_TARGET_SIZE,
				_ => SUB_REQ_TYPE.NONE
			};
			return new VmgRequest(REQ_TYPE.CHANGED_WINDOW_DATA, nSub, new SC_VMG_IPWALL_WINDOW_PACKET
			{
				m_WallUuid = wall, m_nTargetActionType = (uint)info.m_nTargetActionType, m_nMonitorItemType = nItemType, m_nWinUnitType = win.nWinUnitType,
				m_nWinUnitUID = win.nWinUnitUID, m_strWindowTitle = win.strWindowTitle ?? "", m_strPath = win.strPath ?? "", m_nX = win.nX, m_nY = win.nY,
				m_nWidth = win.nWidth, m_nHeight = win.nHeight, m_nZOrder = win.nzOrder, m_CamUuid = Fixed(arrCamUuid, 64)
			}, info);
		}

		/// <summary>RegisterVmg's arguments: channel type, address, port, id, password, SM address, SM port, session, name, description, user group.</summary>
		private static VmgRequest RegisterVmg(object[] args)
		{
			RegisterDevice device = new RegisterDevice
			{
				m_nType = (CHANNEL_TYPE)args[0], m_strAddress = (string)args[1], m_nPort = (uint)args[2], m_strID = (string)args[3], m_strPW = (string)args[4],
				m_strSMIPaddr = (string)args[5], m_nSMPort = (uint)args[6], m_strSession = (string)args[7], m_strName = (string)args[8],
				m_strDescription = (string)args[9], m_UserGroupUuid = (Guid)args[10]
			};
			return new VmgRequest(REQ_TYPE.REGISTER_VMG, SUB_REQ_TYPE.NONE, new SC_REGISTER_DEVICE_PACKET
			{
				m_nType = device.m_nType, m_DeviceIP = device.m_strAddress, m_nDevicePort = device.m_nPort, m_strID = device.m_strID, m_strPass = device.m_strPW,
				m_strSMIPaddr = device.m_strSMIPaddr, m_nSMPort = device.m_nSMPort, m_strSession = device.m_strSession, m_strName = device.m_strName,
				m_strDescription = device.m_strDescription, m_UserGroupUuid = device.m_UserGroupUuid
			}, device);
		}

		/// <summary>RegisterDecoder's arguments: decoder type, address, port, id, password, web port, name, description, parent.</summary>
		private VmgRequest RegisterDecoder(object[] args)
		{
			return new VmgRequest(REQ_TYPE.REQ_CONNECT_DECODERSERVER, SUB_REQ_TYPE.SUB_CONNECT_VMG, new SC_VMG_REGISTER_DECODER_PACKET
			{
				m_nType = (DECODER_TYPE)Convert.ToInt32(args[0]), m_DeviceIP = (string)args[1] ?? "", m_nDevicePort = (ushort)args[2], m_strID = (string)args[3] ?? "",
				m_strPass = (string)args[4] ?? "", m_strSMIPaddr = m_LastLogIn != null ? m_LastLogIn.m_strAddress : "", m_nSMPort = m_LastLogIn != null ? m_LastLogIn.m_nPort : 0,
				m_strSession = "", m_strName = (string)args[6] ?? "", m_strDescription = (string)args[7] ?? "", m_UsergroupUuid = (Guid)args[8]
			});
		}

		private static VmgRequest Scan(REQ_TYPE nCommand, string strModelType, EVENT_TYPE nEvent, SUB_EVENT_TYPE nSubEvent)
		{
			return new VmgRequest(nCommand, SUB_REQ_TYPE.NONE, new SC_DEVICE_AUTOSCAN_PACKET { m_strModelType = strModelType })
			{
				m_Read = (buf, off, len) => Bodies<SC_DEVICE_AUTOSCAN_PACKET, BaseObj>(buf, off, len, p => new DeviceIpScan
				{
					m_nScanWaitTime = p.m_nScanWaitTime, m_strVendorName = p.m_strVendorName ?? "", m_strModelName = p.m_strModelName ?? "",
					m_strModelType = p.m_strModelType ?? "", m_strDeviceName = p.m_strDeviceName ?? "", m_strMACAddress = p.m_strMACAddress ?? "",
					m_strIPAddress = p.m_strIPAddress ?? "", m_strSubnetMask = p.m_strSubnetMask ?? "", m_strGateway = p.m_strGateway ?? "",
					m_nPort = p.m_nPort, m_nHttpPort = p.m_nHttpPort, m_bIpInstall = p.m_bIpInstall
				}),
				m_nEvent = nEvent,
				m_nSubEvent = nSubEvent
			};
		}

		private static IEnumerable<BaseObj> DeviceStatusOf(byte[] buffer, int nOffset, int nLength)
		{
			List<BaseObj> lstStatus = new List<BaseObj>();
			foreach (SC_VMG_DEVICE_STATUS_PACKET p in Bodies<SC_VMG_DEVICE_STATUS_PACKET, SC_VMG_DEVICE_STATUS_PACKET>(buffer, nOffset, nLength, p => p))
				for (int i = 0; i < p.m_nLength && i < p.m_arrDevice.Length; i++)
				{
					DeviceStatus status = new DeviceStatus { m_nDeviceType = p.m_arrDevice[i].m_nDeviceType };
					status.Uuid = p.m_arrDevice[i].m_nUUID;
					status.m_nConnected = p.m_arrDevice[i].m_nConnected == UNIT_STATUS.CONNECT ? ENTITY_STATUS.CONNECT : ENTITY_STATUS.DISCONNECT;
					lstStatus.Add(status);
				}
			return lstStatus;
		}

		/// <summary>The bodies of type T one after another in the answer, each read into what the view reads.</summary>
		private static List<TOut> Bodies<T, TOut>(byte[] buffer, int nOffset, int nLength, Func<T, TOut> read)
		{
			List<TOut> lst = new List<TOut>();
			int nSize = Marshal.SizeOf(typeof(T));
			IntPtr ptr = Marshal.AllocHGlobal(nSize);
			try
			{
				for (int nPos = nOffset; nPos + nSize <= nOffset + nLength; nPos += nSize)
				{
					Marshal.Copy(buffer, nPos, ptr, nSize);
					lst.Add(read((T)Marshal.PtrToStructure(ptr, typeof(T))));
				}
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return lst;
		}

		private static Guid[] Fixed(Guid[] arr, int nCount)
		{
			Guid[] fixedArr = new Guid[nCount];
			if (arr != null)
				Array.Copy(arr, fixedArr, Math.Min(arr.Length, nCount));
			return fixedArr;
		}
	}
}
