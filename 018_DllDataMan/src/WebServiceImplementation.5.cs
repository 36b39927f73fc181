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
        public List<BaseObj> GetMonitorSpotList(string strType, Guid ParentUuid, Guid Uuid)
        {
			if (m_WebServerURL == null || m_WebServerURL.Length == 0) {
				return null;
			}

			int nResult = 0;
            if (strType == "list")
            {
				// List로 가져올 때에는 하위의 연결정보를 모두 가져온다.
				List<BaseObj> spotList = new List<BaseObj>();

				SpotListStubModel spotList_ret = new SpotListStubModel();
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "monitor", "", "deep", ref spotList_ret);
				if (nResult == 200)
				{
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
				nResult = (int)m_WebServiceStub.GET_SPOT(ParentUuid.ToString(), Uuid.ToString(), "deep", ref spot_ret);
				if (nResult == 200 && spot_ret != null)
				{
					BaseObj obj = ObjConverter.ConvertStubModelToMonitorSpot(spot_ret);
					spotList.Add(obj);
					return spotList;
				}

				return null;
			}
            
            return null;
        }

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
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "wall", "", "deep", ref spotList_ret);
				if (nResult == 200)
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
				nResult = (int)m_WebServiceStub.GET_SPOT(ParentUuid.ToString(), Uuid.ToString(), "deep", ref spot_ret);
				if (nResult == 200 && spot_ret != null)
				{
					BaseObj obj = ObjConverter.ConvertStubModelToWallSpot(spot_ret);
					spotList.Add(obj);
					return spotList;
				}

				return null;
			}

            return null;
        }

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
				nResult = (int)m_WebServiceStub.GET_SPOT_LIST(Uuid.ToString(), "tile", "", "deep", ref spotList_ret);
				if (nResult == 200)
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
				if (nResult == 200 && spot_ret != null)
				{
					BaseObj obj = ObjConverter.ConvertStubModelToTileSpot(spot_ret);
					spotList.Add(obj);
					return spotList;
				}

				return null;
			}

            return null;
        }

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
                nResult = (int)m_WebServiceStub.GET_SEQUENCE_LIST(Uuid.ToString(), "monitor", "", "deep", ref layoutList_ret);
				if (nResult == 200)
				{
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
			nResult = (int)m_WebServiceStub.GET_SEQUENCE(ParentUuid.ToString(), Uuid.ToString(), "deep", ref layout_ret);
			if (nResult == 200 && layout_ret != null)
			{
				BaseObj obj = ObjConverter.ConvertStubModelToMonitorSequence(layout_ret);
				l_monitorSeq.Add(obj);
				return l_monitorSeq;
			}

			return null;
        }

        // 디코더 전체 UPDATE
        public int UpdateSVMDecoder(string strType, BaseObj Obj)
        {
            if (strType == "update")
            {
                ComponentStubModel Component = ObjConverter.convert((CommonLib.Channels.DecoderServer)Obj);
				HTTP_STATUS_CODE ret = this.m_WebServiceStub.PUT_COMPONENT(Obj.Uuid, Component);
				if(ret == HTTP_STATUS_CODE.HTTP_OK)
				{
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
            ComponentStubModel Component = ObjConverter.convert((CommonLib.Channels.VideoWall)Obj);
			HTTP_STATUS_CODE ret = this.m_WebServiceStub.PUT_COMPONENT(Obj.Uuid, Component);
			if(ret == HTTP_STATUS_CODE.HTTP_OK)
			{
				return (int)RES_CODE.RES_OK;
			}

			return (int)RES_CODE.RES_FAIL;
        }

        public int DeviceLogin(BaseObj Obj, ref Guid UserGroupUuid)
        {
			string jsonResult = null;
            int retCode = 0;

			Guid tmpSelfUuid = new Guid();

			CommonLib.Channels.DecoderServer DecoderServer = (CommonLib.Channels.DecoderServer)Obj;
			retCode = CheckRegistration(ref tmpSelfUuid, CommUtil.GetOIDFromBaseUnit(DecoderServer));

			if (retCode == (int)RES_CODE.RES_OK && tmpSelfUuid != Guid.Empty)
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("MESSAGE       : VMD Uuid get from SM OK  {0}...!!!", tmpSelfUuid));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));

                DecoderServer.Uuid = tmpSelfUuid;
            }
            else if (retCode == (int)RES_CODE.RES_CONNFAIL)
            {
                return retCode;
            }
            else
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("MESSAGE       : VMD Uuid get from SM fail...!!!"));
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("------------------------------------------------------------"));

                retCode = (int)RES_CODE.RES_FAIL;
                return retCode;
            }

            // 세션을 생성한다.
            if (Obj.GetType() == typeof(CommonLib.Channels.DecoderServer))
            {
                string strSelfUuid = "";
				CommUtil.ConvertbyteOIDTostrOID(ref strSelfUuid, CommUtil.GetOIDFromBaseUnit(DecoderServer));

                // REPLAY WebServerRequest 재전송 시 로그인 정보를 사용한다.
                this.m_strAuthorizationUserPassword = strSelfUuid;

                uint Timeout_In_Minute = 0;
                uint Idle_Timeout_In_Minute = 0;

				HTTP_STATUS_CODE ret = m_WebServiceStub.POST_SESSION(false, tmpSelfUuid.ToString(), strSelfUuid, "0", (int)CN_TYPE.CN_TYPE_DECODER_SERVER, "", ref Timeout_In_Minute, ref Idle_Timeout_In_Minute, ref jsonResult);
				if (ret == HTTP_STATUS_CODE.HTTP_OK)
				{
					string strResult = "";
					uint nFailedCount = 0;
					String strInstanceID = "";
					string strSessionId = "";

                    m_WebServiceStub.GET_LOGIN_RESULT(jsonResult, ref strResult, ref strInstanceID, ref strResult, ref nFailedCount, ref strSessionId, ref nFailedCount, ref nFailedCount, ref nFailedCount);
                    SetSessionInfo("", strSessionId);
					if (!string.IsNullOrEmpty(strInstanceID))
					{
						UserGroupUuid = Guid.Parse(strInstanceID);
					}
				}
                else
                {
                    retCode = (int)RES_CODE.RES_FAIL;
                }

            }
            else
                return (int)RES_CODE.RES_OK;

            return retCode;
        }

        // 디코더 로그아웃 시 세션 End 하는 동작
        public int DeviceLogout(BaseObj Obj)
        {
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

        public int GET_SEQUENCE_LIST(string device_id, string sequence_type, string usergroup, string depth, ref SequenceListStubModel sequenceList)
        {
			return (int)m_WebServiceStub.GET_SEQUENCE_LIST(device_id, sequence_type, usergroup, depth, ref sequenceList);
        }

        public int GET_WALL_LAYOUT_LIST(string device_id, string usergroup_id, string depth, ref WallLayoutListStubModel layoutList)
        {
			return (int)m_WebServiceStub.GET_WALL_LAYOUT_LIST(device_id, usergroup_id, depth, ref layoutList);
		}

        public int GET_SPOT_LIST(string device_id, string spot_type, string usergroup, string depth, ref SpotListStubModel spotList)
        {
			return (int)m_WebServiceStub.GET_SPOT_LIST(device_id, spot_type, usergroup, depth, ref spotList);
        }
		
		// Sequence Diff Update
		public int WebServerUpdateLayoutRequest(string strURL, ref string strResponseBuffer, byte[] strContent)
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
			
			req.Method = "PUT";
            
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
			catch (Exception e)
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
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}
			
			return (int)ret;
		}
		
		
		public void FinishWebRequest(IAsyncResult result)
		{
		}
		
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

				if (req.Address.Port == this.m_nV1Port)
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
				LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, strURL + " : " + e.Message, SUB_LOG_TYPE.SEQUENCE);
				
				if (httpResponse != null)
				{
					httpResponse.Close();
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
					int nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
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
				
				return (int)RES_CODE.RES_FAIL;
			}
			
			if (strResponseBuffer.Length == 0)
			{
                LogManager.OutputDebugString((int)LOG_LEVEL.DEBUG, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SEQUENCE);
				return (int)RES_CODE.RES_FAIL;
			}

			return (int)ret;
		}		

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
				if (e.Response != null)
				{
					int nStatus = (int)((HttpWebResponse)e.Response).StatusCode;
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
