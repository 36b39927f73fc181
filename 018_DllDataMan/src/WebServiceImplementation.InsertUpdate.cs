/*
 * Sends create, read, update and delete calls for management objects to a web server and turns
 * each outcome into an integer ExceptionCode. Two transport paths are used side by side: typed
 * calls on m_WebServiceStub that return an HTTP_STATUS_CODE, and raw requests whose URLs are built
 * from m_strHttp, m_WebServerURL and m_nV1Port and passed to the WebServerRequest family of
 * helpers. Most insert methods wrap one converted object in a list model, POST it, and copy the
 * first returned UID into the caller's ref Guid. All methods share the connection fields and, for
 * the map-image uploads, the stored session value and authorization user name and password.
 */
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMessageForms;
using LogLib;
using MQClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using WebServiceStubDll;

namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        // 기기 삭제
        public int DeleteUnit(BaseObj Obj)
        {
            // A null object fails at once with EX_FAIL, before GetType is called on it.
            if (Obj == null)
            {
                return (int)ExceptionCode.EX_FAIL;
            }
            // Each branch compares with typeof(...) == type, which is an exact runtime type match,
            // so an instance of a subclass of a listed type matches no branch and ends in the
            // final else.
            Type type = Obj.GetType();
            Guid nParentUuid = Obj.ParentUuid;
            string strResourcePath;
            string strResult;
            int nRet;
            Guid uuid = Obj.Uuid;
            string strUuid = uuid.ToString();

            // Each branch only picks the resource URL; the one delete request is sent after the
            // chain ends, so a new type needs just a URL branch here. Note the mixed prefixes:
            // some paths start with "/V1/..." and others with "/v3/...".
            if (typeof(UserGroup) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/UserGroup/" + strUuid;
            }
            else if (typeof(User) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/User/" + strUuid;
            }
            else if (typeof(Site) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/Site/" + strUuid;
            }
            else if (typeof(EventActionTable) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/" + strUuid;
            }
            else if (typeof(Layout) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + strUuid;
            }
            else if (typeof(Recorder) == type || typeof(DecoderServer) == type || typeof(Vmg) == type || typeof(VideoWall) == type)
            {
                // Recorders, decoder servers, gateways and walls are all deleted as components by their own id.
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/components/" + strUuid;
            }
            else if (typeof(WallLayout) == type || typeof(WallSequence) == type || typeof(MonitorSequence) == type
                || typeof(WallSpot) == type || typeof(MonitorSpot) == type || typeof(TileSpot) == type)
            {
                // Video-wall layouts, sequences and spots are handed whole to
                // DeleteVideoWallConfig, and its code is returned unchanged without the shared
                // request below.
                return DeleteVideoWallConfig(Obj);
            }
            else if (typeof(ScheduleInfo) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/Schedule/" + strUuid;
            }
            else if (typeof(Camera) == type)
            {
                // Camera, PanoramaCamera, Sensor and Relay all go to the same
                // "/v3/channels/{uuid}" path, so the server is addressed only by the channel id.
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/channels/" + strUuid;
            }
            else if (typeof(PanoramaCamera) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/channels/" + strUuid;
            }
            else if (typeof(Sensor) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/channels/" + strUuid;
            }
            else if (typeof(Relay) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/channels/" + strUuid;
            }
            else if (typeof(Favorite) == type)
            {
                // A favorite is nested under its owning user, taken from ParentUuid, giving
                // ".../V1/Domain/User/{parent}/Favorite/{uuid}".
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/User/" + Obj.ParentUuid.ToString() + "/Favorite/" + strUuid;
            }
            else if (typeof(RecordSchedule) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/Schedule/Recording/" + strUuid;
            }
            else if (typeof(TransactionServer) == type)
            {
                strResourcePath = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/servers/" + strUuid;
            }
            else if (typeof(LDAPServerInfo) == type)
            {
                // LDAP servers are removed through DeleteLDAP by Uuid, and its result is returned
                // as is.
                return DeleteLDAP(Obj.Uuid);
            }
            else
            {
                // Any type not listed fails with EX_FAIL and no request is sent.
                return (int)ExceptionCode.EX_FAIL;
            }

            strResult = null;
            // Any non-success code from WebServerRequest becomes EX_FAIL. The response body is not
            // inspected here, whereas DeleteMediaGateway and DeleteRecorders pass theirs to
            // GetResult.
            nRet = WebServerRequest(strResourcePath, ref strResult, true);
            if (nRet != (int)ExceptionCode.EX_SUCCESS)
            {
                return (int)ExceptionCode.EX_FAIL;
            }
            return (int)ExceptionCode.EX_SUCCESS;
        }

        // 미디어 게이트웨이 삭제
        public int DeleteMediaGateway(BaseObj Obj)
        {
            // new Guid() is Guid.Empty. The caller's object has its ParentUuid cleared before the
            // request is sent, so the change stays even if the delete later fails.
            Obj.ParentUuid = new Guid();
            string strResult = null;
            int nRet = 0;

            nRet = WebServerRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/servers/" + Obj.Uuid.ToString(), ref strResult, true);
            if (nRet == (int)ExceptionCode.EX_SUCCESS)
            {
                // When the transport succeeds, the final code comes from GetResult parsing the
                // body, so an error reported by the server can still end as a non-success code.
                nRet = GetResult(strResult);
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }
            return nRet;
        }

        // 녹화기 리스트 삭제
        public int DeleteRecorders(List<BaseObj> objList)
        {
            string strResult = null;
            Guid ParenetUuid = Guid.Empty;

            // An empty list returns EX_NULL_INSTANCE without a request. A null list throws on
            // Count.
            if (objList.Count > 0)
            {
                // The first item's ParentUuid is used as the server id for the whole batch, so
                // every item is expected to share that parent.
                ParenetUuid = objList[0].ParentUuid;
            }
            else
            {
                return (int)ExceptionCode.EX_NULL_INSTANCE;
            }

            // The ids are joined into one "guids=" query so that a single request deletes the
            // whole list.
            string targetUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/servers/" + ParenetUuid.ToString() + "/components?guids=";
            foreach (BaseObj obj in objList)
            {
                targetUrl += obj.Uuid.ToString();
                targetUrl += ",";
            }
            // The loop leaves a trailing comma, which is trimmed here; for ids A and B,
            // "...?guids=A,B," becomes "...?guids=A,B". Because the list is known to be non-empty,
            // there is always a comma to remove.
            targetUrl = targetUrl.Substring(0, targetUrl.Length - 1);

            {
                int nRet = 0;
                nRet = WebServerRequest(targetUrl, ref strResult, true);
                if (nRet == (int)ExceptionCode.EX_SUCCESS)
                {
                    nRet = GetResult(strResult);
                }
                else
                {
                    nRet = (int)ExceptionCode.EX_FAIL;
                }
                return nRet;
            }

        }

        // EMAIL 리스트 받아오기
        public List<BaseObj> SelectEmailList()
        {
            List<BaseObj> objList = new List<BaseObj>();
            EmailListStubModel listStubModel = new EmailListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.GET_EMAIL(ref listStubModel);

            // On any status other than HTTP_OK the method returns null rather than an empty list,
            // so callers must tell failure (null) apart from having no emails (empty list).
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                // If the server answers OK with a null EMAIL list, this foreach throws.
                foreach (EmailStubModel stubModel in listStubModel.EMAIL)
                {
                    Email email = ObjConverter.convertEmail(stubModel);
                    objList.Add(email);
                }
                return objList;
            }
            return null;
        }



        // 파노라마 카메라와 분할 카메라 매핑 정보를 받아오는 함수
        public PanoramaAssignInfo SelectPanoramaCameraAssignInfo(PanoramaAssignInfo obj)
        {
            PanoramaAssignInfo result = new PanoramaAssignInfo();

            string sResult = "";
            // The mapping is read from "/v2/components/{parent}/channels/{uuid}/mapping", with the
            // parent and channel ids taken from the request object.
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/components/" + obj.ParentUuid.ToString() + "/channels/" + obj.Uuid.ToString() + "/mapping";

            // The return code of WebServerRequest_JSON is not checked. Whatever ends up in sResult
            // is handed straight to the deserializer.
            WebServerRequest_JSON(strUrl, ref sResult, false);
            MappingList mappingList = JsonConvert.DeserializeObject<MappingList>(sResult);


            // A null MappingList or a null Mapping list leaves the result with no camera entries
            // instead of throwing.
            if (mappingList != null && mappingList.Mapping != null)
            {
                for (int i = 0; i < mappingList.Mapping.Count; i++)
                {
                    PanoramaAssignInfo.PanoramaAssignCamInfo camInfo = new PanoramaAssignInfo.PanoramaAssignCamInfo();
                    // Each MappingPID and MappingID string is parsed with new Guid(string), which
                    // throws FormatException if the server sends a malformed id.
                    camInfo.m_BoxCamParentUuid = new Guid(mappingList.Mapping[i].MappingPID);
                    camInfo.m_BoxCamUuid = new Guid(mappingList.Mapping[i].MappingID);
                    result.m_lstPanoramaAssignCamInfo.Add(camInfo);
                }
            }

            // The result always carries the requested Uuid and ParentUuid, even when no mappings
            // came back.
            result.Uuid = obj.Uuid;
            result.ParentUuid = obj.ParentUuid;
            return result;
        }
        #region InsertMethods
        // 사용자 그룹 추가
        public int InsertUserGroup(BaseObj Obj, ref Guid nUID)
        {
            UserGroupListStubModel userGroup = new UserGroupListStubModel();
            // The cast throws InvalidCastException if Obj is not a UserGroup; the other Insert and
            // Update methods cast the same way.
            UserGroupStubModel stubModel = ObjConverter.convert((UserGroup)Obj);
            // The POST endpoint takes a list, so the single group is wrapped in a one-element
            // USERGROUP list.
            userGroup.USERGROUP = new List<UserGroupStubModel>();
            userGroup.USERGROUP.Add(stubModel);

            RegisterResListStubModel registerRes = new RegisterResListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_USERGROUP(userGroup, ref registerRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                // Only UID[0] is read because exactly one object was posted. On any status other
                // than OK, nUID is left as the caller passed it.
                nUID = new Guid(registerRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 사용자 추가
        public int InsertUser(BaseObj Obj, ref Guid nUID)
        {
            UserListStubModel userList = new UserListStubModel();
            UserStubModel userStubModel = ObjConverter.convert((User)Obj);
            userList.USER = new List<UserStubModel>();
            userList.USER.Add(userStubModel);

            RegisterResListStubModel registerRes = new RegisterResListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_USER(userList, ref registerRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nUID = new Guid(registerRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 즐겨찾기 추가
        public int InsertFavorite(BaseObj Obj, ref Guid nUID)
        {
            // ConvertFavorite already builds the list model. The owning user's id is sent
            // separately as ParentUuid.
            FavoriteListStubModel favorite = ObjConverter.ConvertFavorite((Favorite)Obj);
            RegisterResListStubModel registerRes = new RegisterResListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_FAVORITE(Obj.ParentUuid, favorite, ref registerRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nUID = new Guid(registerRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 녹화기 추가
        public int InsertExternalDevice(BaseObj Obj, ref Guid nUID)
        {
            ComponentStubModel componentStubModel = null;

            componentStubModel = ObjConverter.convert((Recorder)Obj);
            // A new client-side Guid is put in oid before posting. The id handed back to the
            // caller is the server's register.guid, not this oid.
            componentStubModel.oid = Guid.NewGuid().ToString();

            RegisterResStubModel register = new RegisterResStubModel();
            // nRet first holds the HTTP status cast to int, then is replaced by an ExceptionCode,
            // so the caller only ever sees EX_FAIL or EX_SUCCESS.
            int nRet = (int)m_WebServiceStub.POST_COMPONENT(componentStubModel, ref register);
            if (nRet != (int)HTTP_STATUS_CODE.HTTP_OK)
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }
            else
            {
                // On success the Recorder is updated in place with the server's externalId, Status
                // ENTITY_ON and Extension true, so the caller's object reflects its registered
                // state without a re-read.
                nUID = new Guid(register.guid);
                ((Recorder)Obj).ExtUuid = register.externalId;
                ((Recorder)Obj).Status = ENTITY_STATUS.ENTITY_ON;
                ((Recorder)Obj).Extension = true;
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }

            return nRet;
        }

        // 카메라 채널 추가
        public int POST_CHANNEL(BaseObj unit, ref Guid nNewUID)
        {
            System.Collections.Generic.List<ChannelStubModel> listChannelStub = new List<ChannelStubModel>();

            // The `is` checks also match subclasses, unlike the exact type match in DeleteUnit. A
            // unit that is none of Camera, Sensor or Relay leaves the list empty, and the empty
            // list is still posted.
            if (unit is Camera)
            {
                ChannelStubModel cctv = ObjConverter.convert((Camera)unit);
                // Each channel gets a fresh client-side oid, as in InsertExternalDevice.
                cctv.oid = Guid.NewGuid().ToString();
                listChannelStub.Add(cctv);
            }
            else if (unit is Sensor)
            {
                ChannelStubModel al = ObjConverter.convert((Sensor)unit);
                al.oid = Guid.NewGuid().ToString();
                listChannelStub.Add(al);
            }
            else if (unit is Relay)
            {
                ChannelStubModel ao = ObjConverter.convert((Relay)unit);
                ao.oid = Guid.NewGuid().ToString();
                listChannelStub.Add(ao);
            }

            RegisterChannelResStubModel register = new RegisterChannelResStubModel();
            // The channel is posted under its parent component, taken from unit.ParentUuid.
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_CHANNELV2_LIST(unit.ParentUuid.ToString(), listChannelStub, ref register);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nNewUID = new Guid(register.guid);
                ((BaseUnit)unit).ExtUuid = register.externalId;
                return (int)ExceptionCode.EX_SUCCESS;
            }

            return (int)ExceptionCode.EX_FAIL;
        }

        // 외부 디코딩 카메라를 추가합니다.
        public int InsertExternalCamera(BaseObj Obj, ref Guid nUID)
        {
            // The external camera, alarm-in and alarm-out inserts all delegate here, and
            // POST_CHANNEL picks the converter by runtime type.
            return POST_CHANNEL(Obj, ref nUID);
        }

        // 알람 입력을 추가합니다.
        public int InsertExternalAlarmIn(BaseObj Obj, ref Guid nUID)
        {
            return POST_CHANNEL(Obj, ref nUID);
        }

        // 알람 출력을 추가합니다.
        public int InsertExternalAlarmOut(BaseObj Obj, ref Guid nUID)
        {
            return POST_CHANNEL(Obj, ref nUID);
        }

        // 레이아웃 추가
        public int InsertLayout(BaseObj Obj, ref Guid nUID)
        {
            // For layouts the converter returns the list model directly, so no wrapping is done
            // here.
            LayoutListStubModel layoutList = ObjConverter.convert((Layout)Obj);
            RegisterResListStubModel regiseterRes = new RegisterResListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_LAYOUT(layoutList, ref regiseterRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nUID = new Guid(regiseterRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 이메일 추가
        public int InsertEmail(BaseObj Obj, ref Guid nUID)
        {
            {
                EmailListStubModel emailListStub = new EmailListStubModel();
                EmailStubModel stubModel = ObjConverter.convert((Email)Obj);
                emailListStub.EMAIL = new List<EmailStubModel>();
                emailListStub.EMAIL.Add(stubModel);

                RegisterResListStubModel registerResList = new RegisterResListStubModel();

                // As with the other list-based inserts, one email is posted and the first returned
                // UID is taken on success.
                HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_EMAIL(emailListStub, ref registerResList);
                if (nRet == HTTP_STATUS_CODE.HTTP_OK)
                {
                    nUID = new Guid(registerResList.UID[0]);
                    return (int)ExceptionCode.EX_SUCCESS;
                }
            }
            return (int)ExceptionCode.EX_FAIL;

        }

        // 사이트 추가
        public int InsertSite(BaseObj Obj, ref Guid nUID)
        {
            SiteListStubModel siteStub = new SiteListStubModel();
            SiteStubModel stubModel = ObjConverter.convert((Site)Obj);
            siteStub.SITE = new List<SiteStubModel>();
            siteStub.SITE.Add(stubModel);

            RegisterResListStubModel registerRes = new RegisterResListStubModel();
            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_SITE(siteStub, ref registerRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nUID = new Guid(registerRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }


        // 연결 사이트 추가
        public int InsertFederatedSite(BaseObj Obj, ref Guid nUID, ref uint status)
        {
            // The federation site is serialized with Newtonsoft.Json and sent as a UTF-8 body
            // through WebServerRequestFederation rather than the typed stub.
            FederationsiteStubModel fedration = ObjConverter.ConvertFederationSite((FederationSiteInfo)Obj);
            string code = JsonConvert.SerializeObject(fedration);
            byte[] bPostString = System.Text.Encoding.UTF8.GetBytes(code);

            string strResult = null;
            int nRet = 0;

            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/sites";
            nRet = WebServerRequestFederation(strUrl, ref strResult, bPostString, false);
            if (nRet == (int)ExceptionCode.EX_SUCCESS)
            {
                // The response is read back into the same model type. On success it fills nUID,
                // the numeric status and the object's new ParentUuid.
                FederationsiteStubModel rstFederation = JsonConvert.DeserializeObject<FederationsiteStubModel>(strResult);
                nUID = new Guid(rstFederation.guid);
                status = (uint)rstFederation.status;
                Obj.ParentUuid = new Guid(rstFederation.parentguid);
            }
            // Unlike most inserts here, a non-success code is returned unchanged rather than
            // collapsed to EX_FAIL.
            return nRet;
        }


        // 미디어 게이트웨이 추가
        public int InsertMediaGateway(BaseObj Obj, ref Guid nUID)
        {
            byte[] bPostString = null;
            string strResult = null;
            int nRet = 0;
            string strUrl;

            strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/zeroconf";
            // The request to "/v1/zeroconf" is sent with a null body.
            nRet = WebServerSMAssignRequest(strUrl, ref strResult, bPostString, true);
            if (nRet == (int)ExceptionCode.EX_SUCCESS)
            {
                {
                    if (nRet == (int)ExceptionCode.EX_SUCCESS)
                    {
                        // On success the object's Uuid is set to nUID exactly as the caller passed
                        // it in, because nothing in this method assigns nUID.
                        Obj.Uuid = nUID;
                    }
                }
            }
            else
            {
                // EX_NOT_MATCH_INSTALL_KEY is passed through so callers can tell an install-key
                // mismatch apart from other failures, which all become EX_FAIL.
                if(nRet == (int)ExceptionCode.EX_NOT_MATCH_INSTALL_KEY)
                {
                    return nRet;
                }
                nRet = (int)ExceptionCode.EX_FAIL;
            }

            return nRet;
        }

        // EventAction 추가
        public int InsertEventActionTable(BaseObj Obj, ref Guid nUID)
        {
            // The converter builds the whole event-action list model, and the first returned UID
            // becomes nUID.
            EventActionListStubModel eventActionList = ObjConverter.ConvertEventActionTable((EventActionTable)Obj);
            RegisterResListStubModel regiseterRes = new RegisterResListStubModel();

            HTTP_STATUS_CODE nRet = m_WebServiceStub.POST_EVENTACTION_TABLE(eventActionList, ref regiseterRes);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                nUID = new Guid(regiseterRes.UID[0]);
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }
        #endregion




        #region UpdateMethods

        // Mgmt 업데이트
        public int UpdateMgmt(BaseObj Obj)
        {
            byte[] bPostString = null;
            string strResult = null;
            int nRet = 0;
            // A null body is sent to "/V1/Domain", and the helper's code is returned unchanged.
            nRet = WebServerRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain", ref strResult, bPostString, true);
            return nRet;
        }

        // 사용자 그룹 정보 수정
        public int UpdateUserGroup(BaseObj Obj)
        {
            UserGroupStubModel stubModel = ObjConverter.convert((UserGroup)Obj);
            // User groups are sent as a one-element list, while UpdateUser sends a single model.
            UserGroupListStubModel stubList = new UserGroupListStubModel();
            stubList.USERGROUP = new List<UserGroupStubModel>();
            stubList.USERGROUP.Add(stubModel);

            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_USERGROUP(stubList);

            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 사이트나 사용자 그룹의 할당 모니터링 정보 갱신
        public int UpdateSiteAssignTable(Guid siteGuid, List<string> guidList, SiteTableInfo.OPERATION operation)
        {
            int nRet = 0;
           
            HTTP_STATUS_CODE result = HTTP_STATUS_CODE.HTTP_OK;
            // Only OPERATION_ADD (PUT) and OPERATION_DEL (DELETE) send a request. Any other
            // operation leaves result at its initial HTTP_OK, so the method returns EX_SUCCESS
            // without contacting the server.
            if (operation == SiteTableInfo.OPERATION.OPERATION_ADD)
            {
                result = m_WebServiceStub.PUT_SITE_ASSIGN(siteGuid, guidList);
            }
            else if (operation == SiteTableInfo.OPERATION.OPERATION_DEL)
            {
                result = m_WebServiceStub.DELETE_SITE_ASSIGN(siteGuid, guidList);
            }

            if (result == HTTP_STATUS_CODE.HTTP_OK)
            {
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }

                return nRet;
        }

        // 사용자 그룹의 할당 모니터링 정보 갱신
        public int UpdateUserGroupAssignTable(Guid userGroupGuid, List<string> guidList, SiteTableInfo.OPERATION operation)
        {
            int nRet = 0;
            

            HTTP_STATUS_CODE result = HTTP_STATUS_CODE.HTTP_OK;
            // As in UpdateSiteAssignTable, any operation other than ADD or DEL returns EX_SUCCESS
            // without sending a request.
            if (operation == SiteTableInfo.OPERATION.OPERATION_ADD)
            {
                result = m_WebServiceStub.PUT_USERGROUP_ASSIGN(userGroupGuid, guidList);
            }
            else if (operation == SiteTableInfo.OPERATION.OPERATION_DEL)
            {
                result = m_WebServiceStub.DELETE_USERGROUP_ASSIGN(userGroupGuid, guidList);
            }
            if (result == HTTP_STATUS_CODE.HTTP_OK)
            {
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }
            
            return nRet;
        }

        // Layout grid와 적용 할 모니터의 Mapping 정보로 Grid에 모니터 정보 갱신
        public int UpdateLayoutAssignTable(Guid userGroupGuid, Dictionary<string, string> userGroupMapping)
        {
            int nRet = 0;

            // The whole grid-to-monitor dictionary is sent in one PUT for the group.
            HTTP_STATUS_CODE result = m_WebServiceStub.PUT_USERGROUP_LAYOUT(userGroupGuid, userGroupMapping);
            if (result == HTTP_STATUS_CODE.HTTP_OK)
            {
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }
            return nRet;
        }

        // 사용자와 그룹의 layout 할당 정보를 삭제하는 함수
        public int DeleteLayoutAssignTable(Guid userGroupGuid, List<string> layoutList)
        {
            int nRet = 0;

            // The listed layout ids are removed from the group in one DELETE.
            HTTP_STATUS_CODE result = m_WebServiceStub.DELETE_USERGROUP_LAYOUT(userGroupGuid, layoutList);
            if (result == HTTP_STATUS_CODE.HTTP_OK)
            {
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }
            return nRet;
        }

        // 사용자 정보 수정
        public int UpdateUser(BaseObj Obj)
        {
            UserStubModel stubModel = ObjConverter.convert((User)Obj);
            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_USER(stubModel);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                // The new name and password go to SetAuthorizationKeyInfo only when the edited
                // user is the one logged in (m_nLogInUID). Edits to other users leave the
                // session's credentials untouched.
                if (m_nLogInUID == Obj.Uuid)
                {
                    User user = (User)Obj;
                    SetAuthorizationKeyInfo(user.Name, user.m_strPassword);
                }
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // 카메라 프리셋 변경
        public int UpdateCameraPreset(PtzCtrl Obj)
        {
            PresetListStubModel stubModel = ObjConverter.ConvertCameraPreset(Obj);
            // The preset list is addressed by the camera's parent component (ParentUuid) and the
            // camera itself (Uuid).
            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_CAMERA_PRESET(Obj.ParentUuid, Obj.Uuid, stubModel);

            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }

            return (int)ExceptionCode.EX_FAIL;
        }

        // 즐겨찾기 변경
        public int UpdateFavorite(BaseObj Obj)
        {
            FavoriteListStubModel favoriteList = ObjConverter.ConvertFavorite((Favorite)Obj);
            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_FAVORITE(Obj.ParentUuid, Obj.Uuid, favoriteList);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        // Epos 수정
        public int UpdateEpos(BaseObj Obj)
        {
            byte[] bPostString = null;
            string strResult = null;
            int nRet = 0;

            // The device and EPOS ids are placed in the query using Guid's default hyphenated
            // form, and a null body is sent. The if/else below only collapses every non-success
            // code to EX_FAIL.
            nRet = WebServerRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/MediaGateway/Device/EPOSObject?DeviceID=" + Obj.ParentUuid + "&EPOSID=" + Obj.Uuid, ref strResult, bPostString, true);
            if (nRet == (int)ExceptionCode.EX_SUCCESS)
            {
                nRet = (int)ExceptionCode.EX_SUCCESS;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }

            return nRet;
        }

        // 레이아웃 정보 수정
        public int UpdateLayout(BaseObj Obj)
        {
            Layout layout = null;
            int nRet = 0;

            // A null copy fails before any upload or PUT is attempted.
            layout = ((Layout)Obj).Copy();

            if (layout == null)
            {
                nRet = (int)ExceptionCode.EX_FAIL;
                return nRet;
            }

            if (layout.m_lstMap != null)
            {
                // Only the first map entry's image and icon files are uploaded, and this happens
                // before the layout PUT. Their return codes are ignored, so the PUT still runs if
                // a file is missing or an upload fails.
                if (layout.m_lstMap.Count > 0)
                {
                    UpdateMapImage(layout.Uuid, layout.m_lstMap[0].m_strMapImagePath);
                    UpdateMapEntryImage(layout.Uuid, layout.m_lstMap[0].m_strIconCabPath);
                }
            }

            // The request body is converted from the object passed in.
            LayoutListStubModel layoutList = ObjConverter.convert((Layout)Obj);
            HTTP_STATUS_CODE http_nRet = m_WebServiceStub.PUT_LAYOUT(layoutList);
            if (http_nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;

        }

        // 레이아웃 맵 이미지 수정
        public int UpdateMapImage(Guid nLayoutUID, String strMapPath)
        {
            // A missing local file returns EX_FAIL before any network call; the only trace is a
            // console message.
            if (!File.Exists(strMapPath))
            {

                Console.WriteLine("{0} does not exist.", strMapPath);
                return (int)ExceptionCode.EX_FAIL;
            }

            // A new client is created for each upload, so the headers added below apply only to
            // this one request.
            CookieAwareWebClient wc = new CookieAwareWebClient();
            Uri fileAddress = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/Image");

            string targetUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/Image";

            // The time is read as local time and converted with ToUniversalTime before it is
            // turned into seconds.
            DateTime utcNow = DateTime.Now;
            // The x-caldavio-date header is the current UTC time as time_t seconds, and the same value
            // is passed into the signature so the two agree.
            string SecTick = string.Format("{0}", CommonLib.CommUtil.ConvertDateTimeToTimeT(utcNow.ToUniversalTime()));
            // With an empty stored password the signature is built with "" as the password;
            // otherwise the stored password is used. Both branches add the same date header.
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                StrongPW strongPW = new StrongPW();
                wc.Headers.Add("x-caldavio-date", SecTick);
                wc.Headers.Add("Authorization", CommonLib.CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, targetUrl.Substring(targetUrl.IndexOf('/', 8), targetUrl.Length - targetUrl.IndexOf('/', 8)), SecTick, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", SecTick);
                wc.Headers.Add("Authorization", CommonLib.CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, targetUrl.Substring(targetUrl.IndexOf('/', 8), targetUrl.Length - targetUrl.IndexOf('/', 8)), SecTick, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            try
            {
                // WebClient.UploadFile sends the file as a multipart POST. Only WebException is
                // caught and mapped to EX_FAIL; any other exception propagates to the caller.
                wc.UploadFile(fileAddress, strMapPath);

            }
            catch (WebException e)
            {
                return (int)ExceptionCode.EX_FAIL;
            }

            return (int)ExceptionCode.EX_SUCCESS;
        }

        // 레이아웃 맵 엔트리 이미지 수정
        public int UpdateMapEntryImage(Guid nLayoutUID, String strMapEntryPath)
        {
            // This mirrors UpdateMapImage but uploads to "/Map/Configuration", with the same file
            // check, signing and error mapping.
            if (!File.Exists(strMapEntryPath))
            {

                Console.WriteLine("{0} does not exist.", strMapEntryPath);
                return (int)ExceptionCode.EX_FAIL;
            }

            CookieAwareWebClient wc = new CookieAwareWebClient();
            Uri fileAddress = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/Configuration");

            string targetUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/Configuration";

            DateTime utcNow = DateTime.Now;
            string SecTick = string.Format("{0}", CommonLib.CommUtil.ConvertDateTimeToTimeT(utcNow.ToUniversalTime()));
            // The same empty-password rule as in UpdateMapImage decides which password is passed
            // into the signature.
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                StrongPW strongPW = new StrongPW();
                wc.Headers.Add("x-caldavio-date", SecTick);
                wc.Headers.Add("Authorization", CommonLib.CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, targetUrl.Substring(targetUrl.IndexOf('/', 8), targetUrl.Length - targetUrl.IndexOf('/', 8)), SecTick, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", SecTick);
                wc.Headers.Add("Authorization", CommonLib.CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, targetUrl.Substring(targetUrl.IndexOf('/', 8), targetUrl.Length - targetUrl.IndexOf('/', 8)), SecTick, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            try
            {
                // Only a WebException from the upload is turned into EX_FAIL here.
                wc.UploadFile(fileAddress, strMapEntryPath);

            }
            catch (WebException e)
            {
                return (int)ExceptionCode.EX_FAIL;
            }

            return (int)ExceptionCode.EX_SUCCESS;
        }

        // 이메일 수정
        public int UpdateEmail(BaseObj Obj)
        {
            EmailListStubModel emailListStub = new EmailListStubModel();
            emailListStub.EMAIL = new List<EmailStubModel>();
            EmailStubModel stubModel = ObjConverter.convert((Email)Obj);
            emailListStub.EMAIL.Add(stubModel);

            // The single email is sent inside a one-element EMAIL list, like in InsertEmail.
            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_EMAIL(emailListStub);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }

            return (int)ExceptionCode.EX_FAIL;
        }

        // 파노라마 카메라와 분할 카메라 매핑 정보를 갱신하는 함수
        public int UpdatePanoramaCameraAssignInfo(PanoramaAssignInfo panoramaInfo, bool bDelete)
        {
            // A null or empty assignment list fails before any request is built, for both delete
            // and update.
            if (panoramaInfo.m_lstPanoramaAssignCamInfo == null)
            {
                return (int)ExceptionCode.EX_FAIL;
            }

            if (panoramaInfo.m_lstPanoramaAssignCamInfo.Count == 0)
            {
                return (int)ExceptionCode.EX_FAIL;
            }

            MappingList mappingList = new MappingList();
            mappingList.Mapping = new List<Mapping>();
            // TargetID is the panorama channel. Each entry below names one box camera by its
            // parent id and its own id.
            mappingList.TargetID = panoramaInfo.Uuid.ToString();
            string sMappingBoxCams = "";
            for (int i = 0; i < panoramaInfo.m_lstPanoramaAssignCamInfo.Count; i++)
            {
                Mapping mapping = new Mapping();
                mapping.MappingPID = panoramaInfo.m_lstPanoramaAssignCamInfo[i].m_BoxCamParentUuid.ToString();
                mapping.MappingID = panoramaInfo.m_lstPanoramaAssignCamInfo[i].m_BoxCamUuid.ToString();
                mapping.MappingType = 8;

                // This builds repeated uid query values: the first id is bare, and later ids get
                // "&uid=", so ids A and B become "A&uid=B", which is appended after "?uid=" to
                // give "?uid=A&uid=B".
                if (i == 0)
                {
                    sMappingBoxCams = sMappingBoxCams + mapping.MappingID;
                }
                else
                {
                    sMappingBoxCams = sMappingBoxCams + "&uid=" + mapping.MappingID;
                }
                mappingList.Mapping.Add(mapping);
            }

            JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
            // NullValueHandling.Ignore omits null properties from the JSON, so unset Mapping
            // fields are not sent at all.
            jsonSetting.NullValueHandling = NullValueHandling.Ignore;
            string outputJson = JsonConvert.SerializeObject(mappingList, jsonSetting);
            string strResult = "";
            byte[] bPostString = null;
            bPostString = System.Text.Encoding.UTF8.GetBytes(outputJson);

            int nRet = 0;
            // A delete names the box cameras in the query and goes through WebServerRequest_JSON2;
            // an update posts the full mapping list to the bare "/mapping" path through
            // WebServerRequest_JSON_STATUSCODE.
            if (bDelete)
            {
                if (sMappingBoxCams.Length > 0)
                {
                    nRet = WebServerRequest_JSON2(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/components/" + panoramaInfo.ParentUuid.ToString() + "/channels/" + panoramaInfo.Uuid.ToString() + "/mapping?uid=" + sMappingBoxCams, ref strResult, bPostString, true);
                }
            }
            else
            {
                nRet = WebServerRequest_JSON_STATUSCODE(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/components/" + panoramaInfo.ParentUuid.ToString() + "/channels/" + panoramaInfo.Uuid.ToString() + "/mapping", ref strResult, bPostString, false);
            }


            // The helper's code is returned without being collapsed to EX_FAIL.
            return nRet;
        }

        // 사이트 정보 수정
        public int UpdateSite(BaseObj Obj)
        {
            // Sites are sent as a single model, not wrapped in a list.
            SiteStubModel stubModel = ObjConverter.convert((Site)Obj);
            HTTP_STATUS_CODE nRet = m_WebServiceStub.PUT_SITE(stubModel);
            if (nRet == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)ExceptionCode.EX_SUCCESS;
            }
            return (int)ExceptionCode.EX_FAIL;
        }

        #endregion UpdateMethods

        // 미디어 게이트웨이 ddns 정보 변경
        public int UpdateMediaGatewayDDNS(Guid nUID, string strDDNS, string ip, uint nPort, bool bDDns)
        {
            int nRet = 0;

            return nRet;
        }

        public int UpdateDDNS(string strDDNS, bool bDDNS, ref int status)
        {
            string strResult = null;
            int nRet = 0;

            // The on/off choice only changes the type query value; strDDNS is inserted into the
            // query exactly as given.
            if (bDDNS)
            {
                nRet = WebServerRequest_DDNS(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/ddns?type=on&ddnsid=" + strDDNS, ref strResult, null);
            }
            else
            {
                nRet = WebServerRequest_DDNS(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/ddns?type=off&ddnsid=" + strDDNS, ref strResult, null);
            }
            if (nRet == (int)ExceptionCode.EX_SUCCESS)
            {
                // On success the response body is parsed and its Status is copied into the ref
                // argument. On failure status keeps the caller's value and the method returns
                // EX_FAIL.
                ManagementServerDdnsStubModel DDNSStubModel = JsonConvert.DeserializeObject<ManagementServerDdnsStubModel>(strResult);
                status = (int)DDNSStubModel.Status;
            }
            else
            {
                nRet = (int)ExceptionCode.EX_FAIL;
            }

            return nRet;
        }
    }


}
