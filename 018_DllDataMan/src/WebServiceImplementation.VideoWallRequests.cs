/*
 * Wraps a web-service stub and raw HTTP calls for a video-wall system. The stub-based methods
 * fetch, insert, update and delete monitor, wall and tile spots, sequences, wall layouts and
 * components, and convert between stub models and BaseObj types through ObjConverter. DeviceLogin
 * resolves a decoder server's Uuid, opens a session and stores its id and the OID text used for
 * authorization. The WebServer*Request helpers send JSON bytes with an authorization header and
 * return reply text through a ref buffer. They refuse to run while m_strSessionVal is null or
 * empty, and m_nV1Port decides how they read replies. List methods return null on failure; the int
 * methods return RES_CODE or ExceptionCode values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

using LogLib;
using WebServiceStubDll;

using CommonLib;
using CommonLib.Channels;

using Newtonsoft.Json;
using System.Windows.Forms;


namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        /// <summary>
        /// Fetches monitor spots and converts each to a MonitorSpot. Returns null when no server
        /// URL is set, when strType is not "list", "total" or "single", or when the request fails,
        /// so callers cannot tell these cases apart.
        /// </summary>
        public List<BaseObj> GetMonitorSpotList(string strType, Guid ParentUuid, Guid Uuid)
        {
			// No request is made without a configured server address.
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return null;
			}

			int nResult = 0;
            // "list" asks for every monitor spot under the device Uuid, with depth "deep" and an
            // empty user-group filter; ParentUuid is not read on this path.
            if (strType == "list")
            {
				// List로 가져올 때에는 하위의 연결정보를 모두 가져온다.
				List<BaseObj> spotList = new List<BaseObj>();

				SpotListStubModel spotList_ret = new SpotListStubModel();
				// The stub fills spotList_ret through the ref argument, and its HTTP status is
				// cast to int for comparison.
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "monitor", "", "deep", ref spotList_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK)
				{
					// An HTTP_OK reply with a null SpotList still gives null, while an empty
					// SpotList gives an empty list.
					if (spotList_ret != null && spotList_ret.SpotList != null)
					{
						foreach (SpotStubModel model in spotList_ret.SpotList)
						{
							MonitorSpot monitorSpot = ObjConverter.ConvertStubModelToMonitorSpot(model);
							spotList.Add(monitorSpot);
						}

						return spotList;
					}
				}

                return null;
            }
			else if (strType == "total" || strType == "single")
			{
				List<BaseObj> spotList = new List<BaseObj>();

				SpotStubModel spot_ret = new SpotStubModel();
				// "total" and "single" both fetch one spot by parent and id and wrap it in a
				// one-element list, so callers handle every mode as a list.
				nResult = (int)m_WebServiceStub.GET_SPOT(ParentUuid.ToString(), Uuid.ToString(), "deep", ref spot_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK && spot_ret != null)
				{
					spotList.Add(ObjConverter.ConvertStubModelToMonitorSpot(spot_ret));
					return spotList;
				}

				return null;
			}
            
            // Any other strType ends here with null and no request.
            return null;
        }

        /// <summary>
        /// Same flow as GetMonitorSpotList, but spots are requested with type "wall" and converted
        /// to WallSpot.
        /// </summary>
        public List<BaseObj> GetWallSpotList(string strType, Guid ParentUuid, Guid Uuid)
        {
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return null;
			}

			int nResult = 0;
            if (strType == "list")
            {
				List<BaseObj> spotList = new List<BaseObj>();

				SpotListStubModel spotList_ret = new SpotListStubModel();
				// Uuid names the device whose wall spots are listed; ParentUuid is used only by
				// the single fetch below.
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "wall", "", "deep", ref spotList_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK)
				{
					if (spotList_ret != null && spotList_ret.SpotList != null)
					{
						foreach (SpotStubModel model in spotList_ret.SpotList)
						{
							WallSpot wallSpot = ObjConverter.ConvertStubModelToWallSpot(model);
							spotList.Add(wallSpot);
						}

						return spotList;
					}
				}

                return null;
            }
			else if (strType == "total" || strType == "single")
			{
				List<BaseObj> spotList = new List<BaseObj>();

				SpotStubModel spot_ret = new SpotStubModel();
				// One spot, looked up by ParentUuid and Uuid, comes back as a one-element list, or
				// null on a non-OK status or a null reply.
				nResult = (int)m_WebServiceStub.GET_SPOT(ParentUuid.ToString(), Uuid.ToString(), "deep", ref spot_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK && spot_ret != null)
				{
					spotList.Add(ObjConverter.ConvertStubModelToWallSpot(spot_ret));
					return spotList;
				}

				return null;
			}

            return null;
        }

        /// <summary>
        /// Same flow for spot type "tile", converting to TileSpot; ParentuUuid fills the ParentUuid
        /// role of the sibling methods.
        /// </summary>
        public List<BaseObj> GetTileSpotList(string strType, Guid ParentuUuid, Guid Uuid)
        {
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return null;
			}
			
			int nResult = 0;
            if (strType == "list")
            {
				List<BaseObj> spotList = new List<BaseObj>();
				SpotListStubModel spotList_ret = new SpotListStubModel();
				// Results are converted in server order; each stub model becomes one TileSpot.
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "tile", "", "deep", ref spotList_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK)
				{
					if (spotList_ret != null && spotList_ret.SpotList != null)
					{
						foreach (SpotStubModel model in spotList_ret.SpotList)
						{
							TileSpot tileSpot = ObjConverter.ConvertStubModelToTileSpot(model);
							spotList.Add(tileSpot);
						}

						return spotList;
					}
				}

                return null;
            }
			else if (strType == "total" || strType == "single")
			{
				List<BaseObj> spotList = new List<BaseObj>();
				SpotStubModel spot_ret = new SpotStubModel();
				nResult = (int)m_WebServiceStub.GET_SPOT(ParentuUuid.ToString(), Uuid.ToString(), "deep", ref spot_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK && spot_ret != null)
				{
					spotList.Add(ObjConverter.ConvertStubModelToTileSpot(spot_ret));
					return spotList;
				}

				return null;
			}

            return null;
        }

        /// <summary>
        /// Fetches monitor sequences. Unlike the spot methods, every strType other than "list"
        /// falls through to the single-sequence request, so "total", "single" or any other text
        /// fetches one sequence.
        /// </summary>
        public List<BaseObj> GetMonitorSeqList(string strType, Guid ParentUuid, Guid Uuid)
        {
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return null;
			}
			
			int nResult = 0;
            if (strType == "list")
            {
				List<BaseObj> layoutList = new List<BaseObj>();
				SequenceListStubModel layoutList_ret = new SequenceListStubModel();
                // Requests sequences of type "monitor" under the device Uuid with depth "deep".
                nResult = (int)m_WebServiceStub.GET_SEQUENCE_LIST(Uuid.ToString(), "monitor", "", "deep", ref layoutList_ret);
				if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK)
				{
					// Sequences come back in the LayoutList property of SequenceListStubModel; a
					// null list after HTTP_OK gives null.
					if (layoutList_ret != null && layoutList_ret.LayoutList != null)
					{
						foreach(SequenceStubModel model in layoutList_ret.LayoutList)
						{
							MonitorSequence monitorSeq = ObjConverter.ConvertStubModelToMonitorSequence(model);
							layoutList.Add(monitorSeq);
						}

						return layoutList;
					}
				}

                return null;
            }

            List<BaseObj> l_monitorSeq = new List<BaseObj>();

			SequenceStubModel layout_ret = new SequenceStubModel();
			// Single fetch by parent and id; the result is wrapped in a one-element list, or null
			// on a non-OK status or a null reply.
			nResult = (int)m_WebServiceStub.GET_SEQUENCE(ParentUuid.ToString(), Uuid.ToString(), "deep", ref layout_ret);
			if (nResult == (int)HTTP_STATUS_CODE.HTTP_OK && layout_ret != null)
			{
				l_monitorSeq.Add(ObjConverter.ConvertStubModelToMonitorSequence(layout_ret));
				return l_monitorSeq;
			}

			return null;
        }

        // 디코더 전체 UPDATE
        public int UpdateSVMDecoder(string strType, BaseObj Obj)
        {
            // Only "update" sends anything; any other strType returns RES_OK without a request.
            // Obj must be a DecoderServer, because both the component and its monitor list are
            // read through that cast.
            if (strType == "update")
            {
                ComponentStubModel Component = ObjConverter.convert((CommonLib.Channels.DecoderServer)Obj);
				// The decoder server component is written first, and its monitors are sent only if
				// that PUT returns HTTP_OK.
				HTTP_STATUS_CODE ret = this.m_WebServiceStub.PUT_COMPONENT(Obj.Uuid, Component);
				if(ret == HTTP_STATUS_CODE.HTTP_OK)
				{
					// Each monitor is sent as a channel under its own ParentUuid. The loop stops
					// at the first non-OK reply and returns RES_FAIL, so channels already sent
					// stay updated on the server. With an empty monitor list only the component is
					// updated.
					foreach(CommonLib.Channels.DecoderMonitor monitor in ((CommonLib.Channels.DecoderServer)Obj).m_lstDecoderMonitor)
					{
						ChannelStubModel Channel = ObjConverter.convert(monitor);
						ret = this.m_WebServiceStub.PUT_CHANNEL(monitor.ParentUuid, monitor.Uuid, Channel);
						if(ret != HTTP_STATUS_CODE.HTTP_OK)
						{
							return (int)RES_CODE.RES_FAIL;
						}
					}
				}
				else
				{
					return (int)RES_CODE.RES_FAIL;
				}

                return (int)RES_CODE.RES_OK;
            }

            return (int)RES_CODE.RES_OK;
        }

        // 비디오 월을 업데이트 한다.
        public int UpdateVideoWall(BaseObj Obj)
        {
            // Obj must be a VideoWall. The component is replaced by one PUT keyed by Obj.Uuid, and
            // only HTTP_OK counts as RES_OK.
            ComponentStubModel Component = ObjConverter.convert((CommonLib.Channels.VideoWall)Obj);
			HTTP_STATUS_CODE ret = this.m_WebServiceStub.PUT_COMPONENT(Obj.Uuid, Component);
			if(ret == HTTP_STATUS_CODE.HTTP_OK)
			{
				return (int)RES_CODE.RES_OK;
			}

			return (int)RES_CODE.RES_FAIL;
        }

        /// <summary>
        /// Registers a decoder server and opens a session for it in two steps. CheckRegistration
        /// resolves the server's Uuid from its OID, then POST_SESSION logs in with that Uuid as id
        /// and the OID text as password. Returns RES_CONNFAIL unchanged, RES_FAIL on any other
        /// lookup or login failure, and RES_OK otherwise; UserGroupUuid is written only when the
        /// login reply carries an instance id.
        /// </summary>
        public int DeviceLogin(BaseObj Obj, ref Guid UserGroupUuid)
        {
			string jsonResult = null;
            int retCode = 0;

			// Starts as Guid.Empty, so a lookup that reports RES_OK without filling it is still
			// treated as a failure.
			Guid tmpSelfUuid = new Guid();

			// Obj must be a DecoderServer, because its OID is read before any type check.
			CommonLib.Channels.DecoderServer DecoderServer = (CommonLib.Channels.DecoderServer)Obj;
			retCode = CheckRegistration(ref tmpSelfUuid, CommUtil.GetOIDFromBaseUnit(DecoderServer));

			if (retCode == (int)RES_CODE.RES_OK && tmpSelfUuid != Guid.Empty)
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("MESSAGE       : VMD Uuid get from SM OK  {0}...!!!", tmpSelfUuid));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));

                // The server-assigned Uuid replaces the object's own, and the session below is
                // opened with it.
                DecoderServer.Uuid = tmpSelfUuid;
            }
            else if (retCode == (int)RES_CODE.RES_CONNFAIL)
            {
                // A connection failure is passed through so callers can tell it apart from a
                // lookup that answered without a Uuid.
                return retCode;
            }
            else
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("MESSAGE       : VMD Uuid get from SM fail...!!!"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));

                // Any other result is collapsed to RES_FAIL, and no session is attempted.
                retCode = (int)RES_CODE.RES_FAIL;
                return retCode;
            }

            // 세션을 생성한다.
            if (Obj.GetType() == typeof(CommonLib.Channels.DecoderServer))
            {
                // Reached only when Obj's runtime type is exactly DecoderServer; a derived type
                // skips the session and returns RES_OK.
                string strSelfUuid = "";
				// The OID bytes are turned into text, which serves both as the session password
				// and as the stored authorization value.
				CommUtil.ConvertbyteOIDTostrOID(ref strSelfUuid, CommUtil.GetOIDFromBaseUnit(DecoderServer));

                // REPLAY WebServerRequest 재전송 시 로그인 정보를 사용한다.
                this.m_strAuthorizationUserPassword = strSelfUuid;

                // Both are filled by POST_SESSION and are not read afterwards.
                uint Timeout_In_Minute = 0;
                uint Idle_Timeout_In_Minute = 0;

				// jsonResult receives the reply body for GET_LOGIN_RESULT to parse; the client
				// type passed is CN_TYPE_DECODER_SERVER.
				HTTP_STATUS_CODE ret = m_WebServiceStub.POST_SESSION(false, tmpSelfUuid.ToString(), strSelfUuid, "0", (int)CN_TYPE.CN_TYPE_DECODER_SERVER, "", ref Timeout_In_Minute, ref Idle_Timeout_In_Minute, ref jsonResult);
				if (ret == HTTP_STATUS_CODE.HTTP_OK)
				{
					string strResult = "";
					uint nFailedCount = 0;
					String strInstanceID = "";
					string strSessionId = "";

                    // Several out slots share the same locals, so only strInstanceID and
                    // strSessionId are read afterwards.
                    m_WebServiceStub.GET_LOGIN_RESULT(jsonResult, ref strResult, ref strInstanceID, ref strResult, ref nFailedCount, ref strSessionId, ref nFailedCount, ref nFailedCount, ref nFailedCount);
                    // The parsed session id is stored through SetSessionInfo with an empty first
                    // argument.
                    SetSessionInfo("", strSessionId);
					if (!string.IsNullOrEmpty(strInstanceID))
					{
						// Guid.Parse throws on text that is not a Guid. An empty or null instance
						// id leaves UserGroupUuid as the caller passed it.
						UserGroupUuid = Guid.Parse(strInstanceID);
					}
				}
                else
                {
                    // The Uuid assigned above stays on the object even when the session request
                    // fails.
                    retCode = (int)RES_CODE.RES_FAIL;
                }

            }
            else
                return (int)RES_CODE.RES_OK;

            // On the success path retCode still holds RES_OK from the registration check.
            return retCode;
        }

        // 디코더 로그아웃 시 세션 End 하는 동작
        public int DeviceLogout(BaseObj Obj)
        {
			// Fails without a request when no server address is set.
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return (int)RES_CODE.RES_FAIL;
			}

			string url = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Session";
			HTTP_STATUS_CODE ret = m_WebServiceStub.DELETE(url, true);
			if (ret == HTTP_STATUS_CODE.HTTP_OK)
			{
				return (int)RES_CODE.RES_OK;
			}

			return (int)RES_CODE.RES_FAIL;
		}

        /// <summary>
        /// Copies connection and login values into the stub. A null argument leaves that property
        /// unchanged, while an empty string overwrites it, so callers pass null to change only some
        /// fields.
        /// </summary>
        public void SetVMDWebServiceStubInfo(string strAddress, string strPort, string strID, string strPassword, string strSession)
        {
            if (strAddress != null)
            {
                m_WebServiceStub.ADDRESS = strAddress;
            }

            if (strPort != null)
            {
                m_WebServiceStub.PORT = strPort;
            }

            if (strID != null)
            {
                m_WebServiceStub.LOGIN_ID = strID;
            }

            if (strPassword != null)
            {
                m_WebServiceStub.LOGIN_PW = strPassword;
            }

            if (strSession != null)
            {
                m_WebServiceStub.SESSION = strSession;
            }
        }

        /// <summary>
        /// Thin pass-through that returns the HTTP status as an int. Callers therefore compare
        /// against (int)HTTP_STATUS_CODE values, not RES_CODE.
        /// </summary>
        public int GET_SEQUENCE_LIST(string device_id, string sequence_type, string usergroup, string depth, ref SequenceListStubModel sequenceList)
        {
			return (int)m_WebServiceStub.GET_SEQUENCE_LIST(device_id, sequence_type, usergroup, depth, ref sequenceList);
        }

        /// <summary>
        /// Same pass-through for wall layouts; layoutList is filled by the stub through the ref
        /// argument.
        /// </summary>
        public int GET_WALL_LAYOUT_LIST(string device_id, string usergroup_id, string depth, ref WallLayoutListStubModel layoutList)
        {
			return (int)m_WebServiceStub.GET_WALL_LAYOUT_LIST(device_id, usergroup_id, depth, ref layoutList);
		}

        public int GET_SPOT_LIST(string device_id, string spot_type, string usergroup, string depth, ref SpotListStubModel spotList)
        {
			return (int)m_WebServiceStub.GET_SPOT_LIST(device_id, spot_type, usergroup, depth, ref spotList);
        }

        // 비디오월 구성: VMG와 월(컴포넌트), 월 레이아웃, 시퀀스, 스팟을 SM에 추가/변경/삭제/조회한다.

        /// <summary>The wall a wall layout, sequence or spot belongs to: its parent, else its m_WallUuid.</summary>
        private static Guid WallOf(BaseObj Obj)
        {
            // A non-empty ParentUuid wins over any m_WallUuid. The types are then checked in
            // order, and any other object gives Guid.Empty.
            if (Obj.ParentUuid != Guid.Empty) return Obj.ParentUuid;
            if (Obj is WallLayout) return ((WallLayout)Obj).m_WallUuid;
            if (Obj is WallSequence) return ((WallSequence)Obj).m_WallUuid;
            if (Obj is MonitorSequence) return ((MonitorSequence)Obj).m_WallUuid;
            if (Obj is WallSpot) return ((WallSpot)Obj).m_WallUuid;
            if (Obj is MonitorSpot) return ((MonitorSpot)Obj).m_WallUuid;
            if (Obj is TileSpot) return ((TileSpot)Obj).m_WallUuid;
            return Guid.Empty;
        }

        /// <summary>
        /// Any object that is not a WallSequence is sent as "monitor".
        /// </summary>
        private static string SequenceType(BaseObj Obj) { return Obj is WallSequence ? "wall" : "monitor"; }

        /// <summary>
        /// Objects that are neither WallSpot nor MonitorSpot are sent as "tile", matching the
        /// TileSpot cast in ConvertSpot.
        /// </summary>
        private static string SpotType(BaseObj Obj) { return Obj is WallSpot ? "wall" : (Obj is MonitorSpot ? "monitor" : "tile"); }

        private static SequenceStubModel ConvertSequence(BaseObj Obj)
        {
            // Anything that is not a WallSequence is cast to MonitorSequence.
            return Obj is WallSequence ? ObjConverter.convert((WallSequence)Obj) : ObjConverter.convert((MonitorSequence)Obj);
        }

        private static SpotStubModel ConvertSpot(BaseObj Obj)
        {
            // Checked in the same order as SpotType, so the type string and the model always
            // agree.
            if (Obj is WallSpot) return ObjConverter.convert((WallSpot)Obj);
            if (Obj is MonitorSpot) return ObjConverter.convert((MonitorSpot)Obj);
            return ObjConverter.convert((TileSpot)Obj);
        }

        // VMG 또는 월 추가
        public int InsertVideoWallComponent(BaseObj Obj, ref Guid nUID)
        {
            // Anything that is not a Vmg is converted as a VideoWall.
            ComponentStubModel component = Obj is Vmg ? ObjConverter.convert((Vmg)Obj) : ObjConverter.convert((VideoWall)Obj);
            RegisterResStubModel register = new RegisterResStubModel();
            HTTP_STATUS_CODE ret = m_WebServiceStub.POST_COMPONENT(component, ref register);
            // Success needs HTTP_OK and a non-null guid in the reply. On failure nUID keeps its
            // input value, and the return uses ExceptionCode rather than RES_CODE.
            if (ret != HTTP_STATUS_CODE.HTTP_OK || register == null || register.guid == null)
            {
                return (int)ExceptionCode.EX_FAIL;
            }
            // new Guid throws if the returned text is not a Guid.
            nUID = new Guid(register.guid);
            return (int)ExceptionCode.EX_SUCCESS;
        }

        // VMG 업데이트
        public int UpdateVmg(BaseObj Obj)
        {
            // Obj must be a Vmg; it is replaced by one PUT keyed by its Uuid.
            HTTP_STATUS_CODE ret = m_WebServiceStub.PUT_COMPONENT(Obj.Uuid, ObjConverter.convert((Vmg)Obj));
            return ret == HTTP_STATUS_CODE.HTTP_OK ? (int)RES_CODE.RES_OK : (int)RES_CODE.RES_FAIL;
        }

        // 월 레이아웃, 시퀀스, 스팟 추가: 월(device) 아래에 등록한다.
        public int InsertVideoWallConfig(BaseObj Obj, ref Guid nUID)
        {
            // The wall id becomes both the URL parent and the model's ParentUID, so the body and
            // the path name the same wall.
            string strWall = WallOf(Obj).ToString();
            RegisterResStubModel register = new RegisterResStubModel();
            HTTP_STATUS_CODE ret;
            // WallLayout is checked first, then either sequence type; every other object is
            // treated as a spot.
            if (Obj is WallLayout)
            {
                WallLayoutStubModel model = ObjConverter.convert((WallLayout)Obj);
                model.ParentUID = strWall;
                ret = m_WebServiceStub.POST_WALL_LAYOUT(strWall, model, ref register);
            }
            else if (Obj is WallSequence || Obj is MonitorSequence)
            {
                SequenceStubModel model = ConvertSequence(Obj);
                model.ParentUID = strWall;
                // The sequence type string ("wall" or "monitor") goes in the request alongside the
                // wall id.
                ret = m_WebServiceStub.POST_SEQUENCE(strWall, SequenceType(Obj), model, ref register);
            }
            else
            {
                SpotStubModel model = ConvertSpot(Obj);
                model.ParentUID = strWall;
                ret = m_WebServiceStub.POST_SPOT(strWall, SpotType(Obj), model, ref register);
            }

            // The reply's UID is preferred and guid is the fallback. For example, with UID null
            // and guid set, guid is used; with both null the result is EX_FAIL and nUID is
            // untouched.
            if (ret != HTTP_STATUS_CODE.HTTP_OK || register == null || (register.UID ?? register.guid) == null)
            {
                return (int)ExceptionCode.EX_FAIL;
            }
            nUID = new Guid(register.UID ?? register.guid);
            return (int)ExceptionCode.EX_SUCCESS;
        }

        public int UpdateVideoWallConfig(BaseObj Obj)
        {
            // Uses the same dispatch and ParentUID rule as InsertVideoWallConfig, but the object's
            // own Uuid names the item to replace; returns RES_CODE values.
            string strWall = WallOf(Obj).ToString();
            string strUuid = Obj.Uuid.ToString();
            HTTP_STATUS_CODE ret;
            if (Obj is WallLayout)
            {
                WallLayoutStubModel model = ObjConverter.convert((WallLayout)Obj);
                model.ParentUID = strWall;
                ret = m_WebServiceStub.PUT_WALL_LAYOUT(strWall, strUuid, model);
            }
            else if (Obj is WallSequence || Obj is MonitorSequence)
            {
                SequenceStubModel model = ConvertSequence(Obj);
                model.ParentUID = strWall;
                ret = m_WebServiceStub.PUT_SEQUENCE(strWall, strUuid, model);
            }
            else
            {
                SpotStubModel model = ConvertSpot(Obj);
                model.ParentUID = strWall;
                ret = m_WebServiceStub.PUT_SPOT(strWall, strUuid, model);
            }
            // Only HTTP_OK counts as success; any other status gives RES_FAIL.
            return ret == HTTP_STATUS_CODE.HTTP_OK ? (int)RES_CODE.RES_OK : (int)RES_CODE.RES_FAIL;
        }

        public int DeleteVideoWallConfig(BaseObj Obj)
        {
            // Uses the same dispatch without a body. Unlike the update, the result uses
            // ExceptionCode values.
            string strWall = WallOf(Obj).ToString();
            string strUuid = Obj.Uuid.ToString();
            HTTP_STATUS_CODE ret;
            if (Obj is WallLayout)
                ret = m_WebServiceStub.DELETE_WALL_LAYOUT(strWall, strUuid);
            else if (Obj is WallSequence || Obj is MonitorSequence)
                ret = m_WebServiceStub.DELETE_SEQUENCE(strWall, strUuid);
            else
                ret = m_WebServiceStub.DELETE_SPOT(strWall, strUuid);
            return ret == HTTP_STATUS_CODE.HTTP_OK ? (int)ExceptionCode.EX_SUCCESS : (int)ExceptionCode.EX_FAIL;
        }

        // VMG, 월, 디코더 서버 목록
        public List<BaseObj> SelectVideoWallComponentList(Type tID)
        {
            // Maps the requested type to a channel type: Vmg and VideoWall map directly, and any
            // other Type falls to DECODER_SERVER.
            CHANNEL_TYPE nType = typeof(Vmg) == tID ? CHANNEL_TYPE.VM_GATEWAY : (typeof(VideoWall) == tID ? CHANNEL_TYPE.VIDEO_WALL : CHANNEL_TYPE.DECODER_SERVER);
            List<ComponentStubModel> components = new List<ComponentStubModel>();
            // A non-OK status returns null. A null component list after HTTP_OK is treated as
            // empty and gives an empty list.
            if (m_WebServiceStub.GET_COMPONENT_TYPE_LIST((long)nType, ref components) != HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            List<BaseObj> list = new List<BaseObj>();
            foreach (ComponentStubModel component in components ?? new List<ComponentStubModel>())
            {
                // Each component is converted by the channel type chosen above, so the list holds
                // one kind of object.
                if (nType == CHANNEL_TYPE.VM_GATEWAY)
                    list.Add(ObjConverter.ConvertVmg(component));
                else if (nType == CHANNEL_TYPE.VIDEO_WALL)
                    list.Add(ObjConverter.ConvertStubModelToVideoWall(component));
                else
                    list.Add(ObjConverter.ConvertDecoderServer(component));
            }
            return list;
        }

        // 월 레이아웃 목록 (wallUuid: Guid.Empty는 모든 월)
        public List<BaseObj> SelectWallLayoutList(Guid wallUuid)
        {
            // Returns null only on a non-OK status; an OK reply without a layout list gives an
            // empty list, unlike the Get*List methods above.
            WallLayoutListStubModel layoutList = new WallLayoutListStubModel();
            if (GET_WALL_LAYOUT_LIST(wallUuid.ToString(), "", "deep", ref layoutList) != (int)HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            List<BaseObj> list = new List<BaseObj>();
            if (layoutList != null && layoutList.LayoutList != null)
            {
                foreach (WallLayoutStubModel model in layoutList.LayoutList)
                {
                    list.Add(ObjConverter.ConvertStubModelToWallLayout(model));
                }
            }
            return list;
        }

        // 월 시퀀스 목록 (wallUuid: Guid.Empty는 모든 월)
        public List<BaseObj> SelectWallSequenceList(Guid wallUuid)
        {
            SequenceListStubModel sequenceList = new SequenceListStubModel();
            // Sequences are requested with type "wall". As with layouts, null means HTTP failure
            // and an empty list means no sequences.
            if (GET_SEQUENCE_LIST(wallUuid.ToString(), "wall", "", "deep", ref sequenceList) != (int)HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            List<BaseObj> list = new List<BaseObj>();
            if (sequenceList != null && sequenceList.LayoutList != null)
            {
                foreach (SequenceStubModel model in sequenceList.LayoutList)
                {
                    list.Add(ObjConverter.ConvertStubModelToWallSequence(model));
                }
            }
            return list;
        }
		
		// Sequence Diff Update
		public int WebServerUpdateLayoutRequest(string strURL, ref string strResponseBuffer, byte[] strContent)
		{
			// Each raw request helper refuses to run without a non-empty m_strSessionVal. It then
			// returns RES_FAIL and leaves strResponseBuffer as passed.
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;
			
			// Stays RES_OK; every failure returns early, so reaching the end means success.
			RES_CODE ret = RES_CODE.RES_OK;
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;
			
			// The body is sent as UTF-8 JSON and a JSON reply is requested.
			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";
			
			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			// The timeout is in milliseconds, here 10 seconds for GetRequestStream and
			// GetResponse.
			req.Timeout = 10000;
			// Headers have to be in place before the request stream is opened or the response
			// fetched, so the authorization header is added here, before any body is sent.
			AddAuthorizationHeader(req, strURL);
			
			// This helper always sends PUT.
			req.Method = "PUT";
            
			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					// Opening the stream and writing the body sends the request; the byte count
					// written equals the ContentLength set above.
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				// HttpWebRequest throws WebException for error statuses, so reaching the next line
				// means a success status.
				httpResponse = (HttpWebResponse)req.GetResponse();
				
				// Both port branches read the full reply body the same way here.
				if (req.Address.Port == this.m_nV1Port)
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);

					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				else
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);
					
					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				
				httpResponse.Close();
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (Exception e)
			{
				// This helper catches every exception type, not only WebException, so errors
				// outside HTTP also end as RES_FAIL after logging.
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}
			
			// An empty reply body counts as failure even after a success status.
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}
			
			return (int)ret;
		}
		
		
		/// <summary>
		/// Has the AsyncCallback signature and an empty body; nothing is read or closed when it
		/// runs.
		/// </summary>
		public void FinishWebRequest(IAsyncResult result)
		{
		}
		
		/// <summary>
		/// Posts a resource-monitoring request and reports the result through strResponseBuffer.
		/// </summary>
		public int WebServerSendResourceMonitoringRequest(String strURL, ref String strResponseBuffer, byte[] strContent)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;
			
			RES_CODE ret = RES_CODE.RES_OK;

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;

			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";

			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			// 4.5 seconds, shorter than the other helpers.
			req.Timeout = 4500;
			AddAuthorizationHeader(req, strURL);

			req.Method = "POST";

			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				httpResponse = (HttpWebResponse)req.GetResponse();

				// On the V1 port only the status name is kept, for example 200 gives "OK". The
				// body is not read, so the length check below passes for any success status.
				if (req.Address.Port == this.m_nV1Port)
				{
					strResponseBuffer = String.Format("{0}", httpResponse.StatusCode);
				}
				else
				{
					// On other ports the full reply body is returned.
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);
					
					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}

				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				// Only WebException is caught here, so other exceptions reach the caller.
				// e.Response holds the error reply and is closed to release the connection.
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, strURL + " : " + e.Message, SUB_LOG_TYPE.SEQUENCE);
				
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (e.Response != null)
				{
					e.Response.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}

			return (int)ret;
		}
		
		
		/// <summary>
		/// Sends an assignment as PUT when bUpdate is true and as POST otherwise, and always
		/// returns the reply body.
		/// </summary>
		public int WebServerSMAssignRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;
			
			RES_CODE ret = RES_CODE.RES_OK;
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;
			
			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";
			
			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			req.Timeout = 10000;
			AddAuthorizationHeader(req, strURL);
			
			// Both branches log the same "UPDATE URL" text, so the log does not show which method
			// was used.
			if (bUpdate == true)
			{
				req.Method = "PUT";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}
			else
			{
				req.Method = "POST";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}
			
			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				httpResponse = (HttpWebResponse)req.GetResponse();
				
				// The body is read regardless of port or method, so an empty success reply fails
				// the length check below.
				imageStream = httpResponse.GetResponseStream();
				StreamReader imageReader = new StreamReader(imageStream);
				
				strResponseBuffer = imageReader.ReadToEnd();
				imageReader.Close();
				
				httpResponse.Close();
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);

				if (e.Response != null)
				{
					// The status is read before the error response is closed, and each error path
					// returns RES_FAIL.
					int nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
					e.Response.Close();
					if (nStatusCode == 807)
					{
						return (int)RES_CODE.RES_FAIL;
					}
				}
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}
			
			return (int)ret;
		}
		
		/// <summary>
		/// General insert or update request with a 15-second timeout; bUpdate picks PUT over POST.
		/// </summary>
		public int WebServerRequest(String strURL, ref String strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;
			
			RES_CODE ret = RES_CODE.RES_OK;
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;
			
			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";
			
			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			req.Timeout = 15000;
			AddAuthorizationHeader(req, strURL);
			
			if (bUpdate == true)
			{
				req.Method = "PUT";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}
			else
			{
				req.Method = "POST";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}

			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				httpResponse = (HttpWebResponse)req.GetResponse();
				
				// On the V1 port, a PUT keeps only the status name while a POST reads the body;
				// other ports always read the body. For example, a V1 PUT answered with 200 sets
				// "OK" and returns RES_OK, while a V1 POST answered with an empty body returns
				// RES_FAIL.
				if (req.Address.Port == this.m_nV1Port)
				{					
					if (req.Method == "PUT")
					{
						strResponseBuffer = String.Format("{0}", httpResponse.StatusCode);
					}
					else
					{
						imageStream = httpResponse.GetResponseStream();
						StreamReader imageReader = new StreamReader(imageStream);
						
						strResponseBuffer = imageReader.ReadToEnd();
						imageReader.Close();
					}
				}
				else
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);
					
					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				
				httpResponse.Close();
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				// The error reply, if any, is closed so its connection is released.
				if (e.Response != null)
				{
					e.Response.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);
				
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}

			return (int)ret;
		}		

		/// <summary>
		/// Always sends PUT with a 15-second timeout. Both port branches read the body, so an empty
		/// success reply is reported as RES_FAIL.
		/// </summary>
		public int WebServerRequest_DDNS(String strURL, ref String strResponseBuffer, byte[] strContent)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;

			RES_CODE ret = RES_CODE.RES_OK;

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;

			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";

			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			req.Timeout = 15000;
			AddAuthorizationHeader(req, strURL);
			
			req.Method = "PUT";
            LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);

			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				httpResponse = (HttpWebResponse)req.GetResponse();
				
				if (req.Address.Port == this.m_nV1Port)
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);

					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				else
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);
					
					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				
				httpResponse.Close();
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (e.Response != null)
				{
					e.Response.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);

				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}

			return (int)ret;
		}

		/// <summary>
		/// Sends POST with a 40-second timeout, the longest here. The result is only the status
		/// name, so no response stream is opened and imageStream stays null.
		/// </summary>
		public int WebServerRequest_EmailTest(String strURL, ref String strResponseBuffer, byte[] strContent)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;

			RES_CODE ret = RES_CODE.RES_OK;

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;
			
			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";
			
			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			req.Timeout = 40000;
			AddAuthorizationHeader(req, strURL);
			
			req.Method = "POST";
            LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			
			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				httpResponse = (HttpWebResponse)req.GetResponse();

                // For example, 200 gives "OK"; a status name is never empty, so any success status
                // returns RES_OK.
                strResponseBuffer = String.Format("{0}", httpResponse.StatusCode);
				
				httpResponse.Close();
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (e.Response != null)
				{
					e.Response.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);
				
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}

			return (int)ret;
		}
		
		/// <summary>
		/// Handles requests like WebServerRequest, but maps error replies to distinct codes.
		/// </summary>
		public int WebServerRequest_SSLOption(String strURL, ref String strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			if (this.m_strSessionVal == null)
				return (int)RES_CODE.RES_FAIL;
			
			if (m_strSessionVal.Length == 0)
				return (int)RES_CODE.RES_FAIL;
			
			RES_CODE ret = RES_CODE.RES_OK;
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpResponse = null;
			Stream imageStream = null;
			
			req.Credentials = CredentialCache.DefaultCredentials;
			
			req.ContentType = "application/json;charset=UTF-8";
			req.Accept = "application/json";
			
			//	POST -> Parameter가 없는 경우도 있기 때문에... Length는 항상 정의 해 두어야 한다.
			if (strContent == null)
			{
				req.ContentLength = 0;
			}
			else
			{
				req.ContentLength = strContent.Length;
			}
			req.Timeout = 15000;
			AddAuthorizationHeader(req, strURL);
			
			if (bUpdate == true)
			{
				req.Method = "PUT";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}
			else
			{
				req.Method = "POST";
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.WEBSERVICE);
			}
			
			// POST는 Parameter가 있을 경우에만 처리한다.
			try
			{
				if (strContent != null && req.ContentLength > 0)
				{
					Stream newStream = req.GetRequestStream();  // Send
					newStream.Write(strContent, 0, strContent.Length);
					newStream.Close();
				}
				
				httpResponse = (HttpWebResponse)req.GetResponse();
				
				if (req.Address.Port == this.m_nV1Port)
				{
					if (req.Method == "PUT")
					{
						strResponseBuffer = String.Format("{0}", httpResponse.StatusCode);
					}
					else
					{
						imageStream = httpResponse.GetResponseStream();
						StreamReader imageReader = new StreamReader(imageStream);
						
						strResponseBuffer = imageReader.ReadToEnd();
						imageReader.Close();
					}
				}
				else
				{
					imageStream = httpResponse.GetResponseStream();
					StreamReader imageReader = new StreamReader(imageStream);
					
					strResponseBuffer = imageReader.ReadToEnd();
					imageReader.Close();
				}
				
				httpResponse.Close();
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
			}
			catch (WebException e)
			{
				if (httpResponse != null)
				{
					httpResponse.Close();
				}
				
				if (imageStream != null)
				{
					imageStream.Close();
				}
				
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("####[{0}]{1} : {2} ", req.Method, strURL, e.Message), SUB_LOG_TYPE.SEQUENCE);
				// A status equal to HTTP_STATUS_CODE.HTTP_NOT_FOUND gives RES_NOT_FOUND, and one
				// equal to HTTP_BAD_REQUEST gives RES_INVALID_REQ_VALUE. Any other status, or an
				// error with no response, gives RES_FAIL.
				if (e.Response != null)
				{
					int nStatus = (int)((HttpWebResponse)e.Response).StatusCode;
					e.Response.Close();
					if (nStatus == (int)HTTP_STATUS_CODE.HTTP_NOT_FOUND)
					{
						return (int)RES_CODE.RES_NOT_FOUND;
					}
					else if (nStatus == (int)HTTP_STATUS_CODE.HTTP_BAD_REQUEST)
					{
						return (int)RES_CODE.RES_INVALID_REQ_VALUE;
					}
				}
				
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}
			
			return (int)ret;
		}
    }
}
