using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace WebServiceStubDll
{
    // The rest of the SM REST client: the calls the data manager (018) makes, with the SM's unit
    // ids as Guid (the calls above take the older numeric ids). Each call goes through GET, POST,
    // PUT and DELETE above (session cookie and signed Authorization header) and (de)serializes the
    // JSON body as the *StubModel named in it. Paths follow the resource layout of the calls
    // above: /v2/components, /v2/channels, /v2/devices for the units, /V1/Domain for users, user
    // groups and sites, /V1/Management for server settings, /V1/Workflow for events and actions.
    public partial class WebServiceStub
    {
        private static readonly JsonSerializerSettings s_jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        private string Url(string path)
        {
            return m_strHttp + m_strAddress + ":" + m_strPort + path;
        }

        /// <summary>Appends name=value to the path, skipping empty values.</summary>
        private static string Query(string path, params string[] nameValues)
        {
            StringBuilder sb = new StringBuilder(path);
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                if (string.IsNullOrEmpty(nameValues[i + 1]))
                    continue;
                sb.Append(sb.ToString().Contains("?") ? "&" : "?");
                sb.Append(nameValues[i]).Append('=').Append(Uri.EscapeDataString(nameValues[i + 1]));
            }
            return sb.ToString();
        }

        private static string GuidList<T>(IEnumerable<T> list)
        {
            return list == null ? "" : string.Join(",", list);
        }

        private HTTP_STATUS_CODE GetJson<T>(string path, ref T result)
        {
            string responseData = "";
            HTTP_STATUS_CODE returnCode = GET(Url(path), ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK && !string.IsNullOrEmpty(responseData))
            {
                result = JsonConvert.DeserializeObject<T>(responseData, s_jsonSettings);
            }
            return returnCode;
        }

        private HTTP_STATUS_CODE SendJson<T>(string method, string path, object body, ref T result)
        {
            string responseData = "";
            byte[] sendData = body == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, s_jsonSettings));
            HTTP_STATUS_CODE returnCode;
            if (method == "POST")
                returnCode = POST(Url(path), ref responseData, sendData, m_bUser, true);
            else
                returnCode = PUT(Url(path), ref responseData, sendData, m_bUser, true);

            if (returnCode == HTTP_STATUS_CODE.HTTP_OK && !string.IsNullOrEmpty(responseData))
            {
                result = JsonConvert.DeserializeObject<T>(responseData, s_jsonSettings);
            }
            return returnCode;
        }

        private HTTP_STATUS_CODE SendJson(string method, string path, object body)
        {
            object ignored = null;
            return SendJson(method, path, body, ref ignored);
        }

        /// <summary>DELETE with a JSON answer.</summary>
        public HTTP_STATUS_CODE DELETE(string strURL, bool bUser)
        {
            return DELETE(strURL, bUser, true);
        }

        #region Session

        /// <summary>
        /// Logs in (POST /V1/Session): the id, the password (encrypted), the client's address, the
        /// kind of client and its version. The answer body is handed back for GET_LOGIN_RESULT; on
        /// refusal the SM's failed-login count and lock time are read from it.
        /// </summary>
        public HTTP_STATUS_CODE POST_SESSION(bool bForce, string strID, string strPwd, string strIp, int nService, string strVersion, ref uint nLogInFailCnt, ref uint nLockTime, ref string strResponse)
        {
            m_strLoginID = strID;
            m_strLoginPW = strPwd;

            LoginRequestStubModel loginRequest = new LoginRequestStubModel();
            loginRequest.id = strID;
            loginRequest.password = EncryptPassword(strPwd);
            loginRequest.ip = strIp;
            loginRequest.service = nService;
            loginRequest.clientVersion = strVersion;
            if (bForce)
                loginRequest.force = true;

            string responseData = "";
            byte[] sendData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(loginRequest, s_jsonSettings));
            HTTP_STATUS_CODE returnCode = POST(Url("/V1/Session"), ref responseData, sendData, m_bUser, true);
            strResponse = responseData;

            if (!string.IsNullOrEmpty(responseData))
            {
                try
                {
                    LoginResponseStubModel loginRes = JsonConvert.DeserializeObject<LoginResponseStubModel>(responseData, s_jsonSettings);
                    if (loginRes != null)
                    {
                        nLogInFailCnt = loginRes.FailCount;
                        nLockTime = loginRes.LockTime;
                    }
                }
                catch (JsonException)
                {
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Reads a login answer: the user (or the device's instance), its group and site, the
        /// password change period, the session and the licence. Returns the SM's result code, 0 on
        /// success; a body that is no login answer gives 1.
        /// </summary>
        public uint GET_LOGIN_RESULT(string strResponse, ref string strUserUID, ref string strUserGroupUID, ref string strSiteUID, ref uint nPasswordChangePeriod, ref string strSessionID, ref uint nLicenseStatus, ref uint nLicenseFeatureID, ref uint nLicenseCap)
        {
            if (string.IsNullOrEmpty(strResponse))
                return 1;

            LoginResponseStubModel loginRes;
            try
            {
                loginRes = JsonConvert.DeserializeObject<LoginResponseStubModel>(strResponse, s_jsonSettings);
            }
            catch (JsonException)
            {
                return 1;
            }
            if (loginRes == null)
                return 1;

            strUserUID = loginRes.UserUID ?? loginRes.InstanceID ?? "";
            strUserGroupUID = loginRes.UserGroupUID ?? loginRes.InstanceID ?? "";
            strSiteUID = loginRes.SiteUID ?? "";
            nPasswordChangePeriod = loginRes.PasswordChangePeriod;
            strSessionID = loginRes.SessionId ?? "";
            nLicenseStatus = loginRes.LicenseStatus;
            nLicenseFeatureID = loginRes.LicenseFeatureID;
            nLicenseCap = loginRes.LicenseCap;
            if (!string.IsNullOrEmpty(loginRes.SessionId))
                m_strSession = loginRes.SessionId;
            return loginRes.Result;
        }

        #endregion

        #region Components, servers, channels, entities

        public HTTP_STATUS_CODE GET_COMPONENT(Guid uid, ref ComponentStubModel component)
        {
            return GetJson("/v2/components/" + uid, ref component);
        }

        public HTTP_STATUS_CODE GET_COMPONENT_LIST(string component_type, Guid parent, Guid usergroup, long page, long page_count, ref ComponentListStubModel componentList)
        {
            return GetJson(Query("/v2/components", "component_type", component_type,
                "parent", parent == Guid.Empty ? "" : parent.ToString(),
                "usergroup", usergroup == Guid.Empty ? "" : usergroup.ToString(),
                "page", page > 0 ? page.ToString() : "", "page_count", page > 0 ? page_count.ToString() : ""), ref componentList);
        }

        public HTTP_STATUS_CODE GET_COMPONENTV2_LIST(string strServerUuid, ref List<ComponentStubModel> componentList)
        {
            return GetJson("/v2/servers/" + strServerUuid + "/components", ref componentList);
        }

        public HTTP_STATUS_CODE GET_COMPONENT_GUID_LIST(List<Guid> lstGuid, ref List<ComponentStubModel> componentList)
        {
            return GetJson(Query("/v2/components", "guids", GuidList(lstGuid)), ref componentList);
        }

        /// <summary>The components of one type (CHANNEL_TYPE: gateways, decoder servers, walls).</summary>
        public HTTP_STATUS_CODE GET_COMPONENT_TYPE_LIST(long type, ref List<ComponentStubModel> componentList)
        {
            return GetJson(Query("/v2/components", "type", type.ToString()), ref componentList);
        }

        public HTTP_STATUS_CODE POST_COMPONENT_WITHOUT_SERVER(ComponentStubModel component, ref RegisterResStubModel registerRes)
        {
            return SendJson("POST", "/v2/components?server=none", component, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_COMPONENT(Guid uid, ComponentStubModel component)
        {
            return SendJson("PUT", "/v2/components/" + uid, component);
        }

        public HTTP_STATUS_CODE PATCH_COMPONENT(Guid uid, ComponentStubModel component)
        {
            return SendJson("PUT", "/v2/components/" + uid + "?patch=true", component);
        }

        public HTTP_STATUS_CODE DELETE_COMPONENT(Guid uid, bool depth)
        {
            return DELETE(Url("/v2/components/" + uid + (depth ? "?depth=deep" : "")), m_bUser, true);
        }

        public HTTP_STATUS_CODE PUT_COMPONENT_DDNS(Guid uid, string ddns_type, DDNSStubModel ddns, ref DDNSStubModel response)
        {
            return SendJson("PUT", Query("/v2/components/" + uid, "ddns_type", ddns_type), ddns, ref response);
        }

        /// <summary>Maps the component to the server (PUT /v2/servers/{server}/components/{component}).</summary>
        public HTTP_STATUS_CODE PUT_COMPONENT_MAPPING(Guid serverUid, Guid componentUid)
        {
            return SendJson("PUT", "/v2/servers/" + serverUid + "/components/" + componentUid, null);
        }

        public HTTP_STATUS_CODE GET_SERVER(string uid, ref ComponentStubModel server)
        {
            return GetJson("/v2/servers/" + uid, ref server);
        }

        public HTTP_STATUS_CODE GET_SERVER_LIST(long serverType, ref List<ComponentStubModel> serverList)
        {
            return GetJson(Query("/v2/servers", "server_type", serverType.ToString()), ref serverList);
        }

        public HTTP_STATUS_CODE GET_SERVER_LIST(ref List<ComponentStubModel> serverList)
        {
            return GetJson("/v2/servers", ref serverList);
        }

        public HTTP_STATUS_CODE PUT_SERVER(Guid uid, ComponentStubModel server)
        {
            return SendJson("PUT", "/v2/servers/" + uid, server);
        }

        public HTTP_STATUS_CODE PATCH_SERVER(Guid uid, ComponentStubModel server)
        {
            return SendJson("PUT", "/v2/servers/" + uid + "?patch=true", server);
        }

        public HTTP_STATUS_CODE GET_CHANNEL(Guid channel_id, ref ChannelStubModel channel)
        {
            return GetJson("/v2/channels/" + channel_id, ref channel);
        }

        public HTTP_STATUS_CODE GET_CHANNELV2_LIST(string strComponentUuid, ref List<ChannelStubModel> channelList)
        {
            return GetJson("/v2/components/" + strComponentUuid + "/channels", ref channelList);
        }

        public HTTP_STATUS_CODE GET_CHANNEL_GUID_LIST(List<Guid> lstGuid, ref List<ChannelStubModel> channelList)
        {
            return GetJson(Query("/v2/channels", "guids", GuidList(lstGuid)), ref channelList);
        }

        public HTTP_STATUS_CODE GET_ALL_CHANNELS(ref List<ChannelStubModel> channelList)
        {
            return GetJson("/v2/channels", ref channelList);
        }

        public HTTP_STATUS_CODE GET_CHANNEL_MAPPING(ref List<ChannelMappingStubModel> mappingList)
        {
            return GetJson("/v2/channels/mapping", ref mappingList);
        }

        public HTTP_STATUS_CODE POST_CHANNELV2_LIST(string strComponentUuid, List<ChannelStubModel> channelList, ref RegisterChannelResStubModel registerRes)
        {
            return SendJson("POST", "/v2/components/" + strComponentUuid + "/channels", channelList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_CHANNEL(Guid device_id, Guid channel_id, ChannelStubModel channel)
        {
            return SendJson("PUT", "/v2/components/" + device_id + "/channels/" + channel_id, channel);
        }

        public HTTP_STATUS_CODE PATCH_CHANNEL(Guid device_id, Guid channel_id, ChannelStubModel channel)
        {
            return SendJson("PUT", "/v2/components/" + device_id + "/channels/" + channel_id + "?patch=true", channel);
        }

        public HTTP_STATUS_CODE GET_ENTITIY(Guid uid, ref EntityStubModel entity)
        {
            return GetJson("/v2/entities/" + uid, ref entity);
        }

        public HTTP_STATUS_CODE GET_ENTITY_GUID_LIST(List<Guid> lstGuid, ref List<EntityStubModel> entityList)
        {
            return GetJson(Query("/v2/entities", "guids", GuidList(lstGuid)), ref entityList);
        }

        #endregion

        #region Video wall layouts, sequences, spots (ids as text)

        public HTTP_STATUS_CODE GET_WALL_LAYOUT_LIST(string device_id, string usergroup_id, string depth, ref WallLayoutListStubModel layoutList)
        {
            return GetJson(Query("/v2/devices/layouts", "device", device_id, "usergroup", usergroup_id, "depth", depth), ref layoutList);
        }

        public HTTP_STATUS_CODE GET_SEQUENCE(string device_id, string sequence_id, string depth, ref SequenceStubModel sequence)
        {
            return GetJson(Query("/v2/devices/" + device_id + "/sequences/" + sequence_id, "depth", depth), ref sequence);
        }

        public HTTP_STATUS_CODE GET_SEQUENCE_LIST(string device_id, string sequence_type, string usergroup, string depth, ref SequenceListStubModel sequenceList)
        {
            return GetJson(Query("/v2/devices/sequences", "device", device_id, "sequence_type", sequence_type, "usergroup", usergroup, "depth", depth), ref sequenceList);
        }

        public HTTP_STATUS_CODE GET_SPOT(string device_id, string spot_id, string depth, ref SpotStubModel spot)
        {
            return GetJson(Query("/v2/devices/" + device_id + "/spots/" + spot_id, "depth", depth), ref spot);
        }

        public HTTP_STATUS_CODE GET_SPOT_LIST(string device_id, string spot_type, string usergroup, string depth, ref SpotListStubModel spotList)
        {
            return GetJson(Query("/v2/devices/spots", "device", device_id, "spot_type", spot_type, "usergroup", usergroup, "depth", depth), ref spotList);
        }

        // Adds, changes and deletes of the calls above (POST_LAYOUT, POST_SEQUENCE, POST_SPOT, ...
        // with numeric ids), under the wall (device) that holds them; a sequence or spot is posted
        // with the type its list is read by.

        public HTTP_STATUS_CODE POST_WALL_LAYOUT(string device_id, WallLayoutStubModel layout, ref RegisterResStubModel registerRes)
        {
            return SendJson("POST", "/v2/devices/" + device_id + "/layouts", layout, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_WALL_LAYOUT(string device_id, string layout_id, WallLayoutStubModel layout)
        {
            return SendJson("PUT", "/v2/devices/" + device_id + "/layouts/" + layout_id, layout);
        }

        public HTTP_STATUS_CODE DELETE_WALL_LAYOUT(string device_id, string layout_id)
        {
            return DELETE(Url("/v2/devices/" + device_id + "/layouts/" + layout_id), m_bUser, true);
        }

        public HTTP_STATUS_CODE POST_SEQUENCE(string device_id, string sequence_type, SequenceStubModel sequence, ref RegisterResStubModel registerRes)
        {
            return SendJson("POST", Query("/v2/devices/" + device_id + "/sequences", "sequence_type", sequence_type), sequence, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_SEQUENCE(string device_id, string sequence_id, SequenceStubModel sequence)
        {
            return SendJson("PUT", "/v2/devices/" + device_id + "/sequences/" + sequence_id, sequence);
        }

        public HTTP_STATUS_CODE DELETE_SEQUENCE(string device_id, string sequence_id)
        {
            return DELETE(Url("/v2/devices/" + device_id + "/sequences/" + sequence_id), m_bUser, true);
        }

        public HTTP_STATUS_CODE POST_SPOT(string device_id, string spot_type, SpotStubModel spot, ref RegisterResStubModel registerRes)
        {
            return SendJson("POST", Query("/v2/devices/" + device_id + "/spots", "spot_type", spot_type), spot, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_SPOT(string device_id, string spot_id, SpotStubModel spot)
        {
            return SendJson("PUT", "/v2/devices/" + device_id + "/spots/" + spot_id, spot);
        }

        public HTTP_STATUS_CODE DELETE_SPOT(string device_id, string spot_id)
        {
            return DELETE(Url("/v2/devices/" + device_id + "/spots/" + spot_id), m_bUser, true);
        }

        #endregion

        #region Users, user groups, sites

        public HTTP_STATUS_CODE GET_USER(Guid uid, ref UserStubModel user)
        {
            return GetJson("/V1/Domain/User/" + uid, ref user);
        }

        public HTTP_STATUS_CODE GET_USER_LIST(Guid userGroupUid, ref UserListStubModel userList)
        {
            return GetJson(Query("/V1/Domain/User", "usergroup", userGroupUid == Guid.Empty ? "" : userGroupUid.ToString()), ref userList);
        }

        public HTTP_STATUS_CODE POST_USER(UserListStubModel userList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Domain/User", userList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_USER(UserStubModel user)
        {
            return SendJson("PUT", "/V1/Domain/User/" + user.UID, user);
        }

        public HTTP_STATUS_CODE GET_USERGROUP(Guid uid, ref UserGroupStubModel userGroup)
        {
            return GetJson("/V1/Domain/UserGroup/" + uid, ref userGroup);
        }

        public HTTP_STATUS_CODE GET_USERGROUP_LIST(ref UserGroupListStubModel userGroupList)
        {
            return GetJson("/V1/Domain/UserGroup", ref userGroupList);
        }

        public HTTP_STATUS_CODE POST_USERGROUP(UserGroupListStubModel userGroupList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Domain/UserGroup", userGroupList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_USERGROUP(UserGroupListStubModel userGroupList)
        {
            return SendJson("PUT", "/V1/Domain/UserGroup", userGroupList);
        }

        /// <summary>Assigns units (their ids) to the user group.</summary>
        public HTTP_STATUS_CODE PUT_USERGROUP_ASSIGN(Guid userGroupUid, List<string> guidList)
        {
            return SendJson("PUT", "/V1/Domain/UserGroup/" + userGroupUid + "/Assign", guidList);
        }

        public HTTP_STATUS_CODE DELETE_USERGROUP_ASSIGN(Guid userGroupUid, List<string> guidList)
        {
            return DELETE(Url(Query("/V1/Domain/UserGroup/" + userGroupUid + "/Assign", "guids", GuidList(guidList))), m_bUser, true);
        }

        /// <summary>Assigns layouts to the user group: layout id to its mapping value.</summary>
        public HTTP_STATUS_CODE PUT_USERGROUP_LAYOUT(Guid userGroupUid, Dictionary<string, string> layoutMapping)
        {
            return SendJson("PUT", "/V1/Domain/UserGroup/" + userGroupUid + "/Layout", layoutMapping);
        }

        public HTTP_STATUS_CODE DELETE_USERGROUP_LAYOUT(Guid userGroupUid, List<string> layoutList)
        {
            return DELETE(Url(Query("/V1/Domain/UserGroup/" + userGroupUid + "/Layout", "guids", GuidList(layoutList))), m_bUser, true);
        }

        public HTTP_STATUS_CODE GET_SITE(Guid uid, ref SiteListStubModel siteList)
        {
            return GetJson("/V1/Domain/Site/" + uid, ref siteList);
        }

        public HTTP_STATUS_CODE GET_SITE_LIST(ref SiteListStubModel siteList)
        {
            return GetJson("/V1/Domain/Site", ref siteList);
        }

        public HTTP_STATUS_CODE POST_SITE(SiteListStubModel siteList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Domain/Site", siteList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_SITE(SiteStubModel site)
        {
            return SendJson("PUT", "/V1/Domain/Site/" + site.UID, site);
        }

        public HTTP_STATUS_CODE PUT_SITE_ASSIGN(Guid siteUid, List<string> guidList)
        {
            return SendJson("PUT", "/V1/Domain/Site/" + siteUid + "/Assign", guidList);
        }

        public HTTP_STATUS_CODE DELETE_SITE_ASSIGN(Guid siteUid, List<string> guidList)
        {
            return DELETE(Url(Query("/V1/Domain/Site/" + siteUid + "/Assign", "guids", GuidList(guidList))), m_bUser, true);
        }

        #endregion

        #region Management settings

        public HTTP_STATUS_CODE GET_MANAGEMENTSERVER(ref ManagementServerStubModel mgmt)
        {
            return GetJson("/V1/Management/Server", ref mgmt);
        }

        public HTTP_STATUS_CODE PUT_MANAGEMENTSERVER(ManagementServerStubModel mgmt)
        {
            return SendJson("PUT", "/V1/Management/Server", mgmt);
        }

        public HTTP_STATUS_CODE GET_EMAIL(ref EmailListStubModel emailList)
        {
            return GetJson("/V1/Management/Preference/Email", ref emailList);
        }

        public HTTP_STATUS_CODE POST_EMAIL(EmailListStubModel emailList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Management/Preference/Email", emailList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_EMAIL(EmailListStubModel emailList)
        {
            return SendJson("PUT", "/V1/Management/Preference/Email", emailList);
        }

        /// <summary>The SM's type table of the given kind (1 camera types, 2 confirm types).</summary>
        public HTTP_STATUS_CODE GET_TYPE_CONFIG(int nType, ref TypeConfigStubModel typeConfig)
        {
            return GetJson(Query("/V1/Management/TypeConfig", "type", nType.ToString()), ref typeConfig);
        }

        /// <summary>The index the SM keeps an uploaded file under.</summary>
        public HTTP_STATUS_CODE GET_FILE_NAME(string strFileName, ref FileInfoStubModel fileInfo)
        {
            return GetJson(Query("/V1/Management/File", "name", strFileName), ref fileInfo);
        }

        public HTTP_STATUS_CODE GET_FAVORITE(Guid uid, ref FavoriteListStubModel favoriteList)
        {
            return GetJson("/V1/Management/Preference/Favorite/" + uid, ref favoriteList);
        }

        public HTTP_STATUS_CODE POST_FAVORITE(Guid parentUid, FavoriteListStubModel favoriteList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Management/Preference/Favorite/" + parentUid, favoriteList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_FAVORITE(Guid parentUid, Guid uid, FavoriteListStubModel favoriteList)
        {
            return SendJson("PUT", "/V1/Management/Preference/Favorite/" + parentUid + "/" + uid, favoriteList);
        }

        public HTTP_STATUS_CODE GET_LAYOUT(Guid uid, ref LayoutListStubModel layoutList)
        {
            return GetJson("/V1/Management/Preference/Layout/" + uid, ref layoutList);
        }

        /// <summary>The layouts of a user (or, for Guid.Empty, every layout).</summary>
        public HTTP_STATUS_CODE GET_LAYOUT_LIST(Guid uid, ref LayoutListStubModel layoutList)
        {
            return GetJson(Query("/V1/Management/Preference/Layout", "user", uid == Guid.Empty ? "" : uid.ToString()), ref layoutList);
        }

        public HTTP_STATUS_CODE GET_LAYOUT_MAP(Guid uid, ref LayoutListStubModel layoutList)
        {
            return GetJson("/V1/Management/Preference/Layout/" + uid + "/Map", ref layoutList);
        }

        public HTTP_STATUS_CODE GET_LAYOUT_PANORAMA(Guid uid, ref LayoutListStubModel layoutList)
        {
            return GetJson("/V1/Management/Preference/Layout/" + uid + "/Panorama", ref layoutList);
        }

        public HTTP_STATUS_CODE POST_LAYOUT(LayoutListStubModel layoutList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Management/Preference/Layout", layoutList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_LAYOUT(LayoutListStubModel layoutList)
        {
            return SendJson("PUT", "/V1/Management/Preference/Layout", layoutList);
        }

        public HTTP_STATUS_CODE GET_CAMERA_PRESET(Guid parentUid, Guid uid, ref PresetListStubModel presetList)
        {
            return GetJson("/V1/Device/" + parentUid + "/Camera/" + uid + "/Preset", ref presetList);
        }

        public HTTP_STATUS_CODE PUT_CAMERA_PRESET(Guid parentUid, Guid uid, PresetListStubModel presetList)
        {
            return SendJson("PUT", "/V1/Device/" + parentUid + "/Camera/" + uid + "/Preset", presetList);
        }

        public HTTP_STATUS_CODE GET_PRESET_GROUP(Guid uid, ref PresetGroupListStubModel presetGroupList)
        {
            return GetJson("/V1/Device/Camera/" + uid + "/PresetGroup", ref presetGroupList);
        }

        public HTTP_STATUS_CODE PUT_PRESET_GROUP(PresetGroupListStubModel presetGroupList)
        {
            return SendJson("PUT", "/V1/Device/Camera/PresetGroup", presetGroupList);
        }

        #endregion

        #region Workflow: event actions, events, logs

        public HTTP_STATUS_CODE GET_EVENTACTION_TABLE(ref EventActionListStubModel eventActionList)
        {
            return GetJson("/V1/Workflow", ref eventActionList);
        }

        /// <summary>The event-action rules the query (source unit, event type) matches.</summary>
        public HTTP_STATUS_CODE GET_EVENTACTION_TABLE(EventActionQueryStubModel query, ref EventActionListStubModel eventActionList)
        {
            return SendJson("POST", "/V1/Workflow/Query", query, ref eventActionList);
        }

        public HTTP_STATUS_CODE GET_EVENTACTION(Guid uid, ref EventActionListStubModel eventActionList)
        {
            return GetJson("/V1/Workflow/" + uid, ref eventActionList);
        }

        public HTTP_STATUS_CODE POST_EVENTACTION_TABLE(EventActionListStubModel eventActionList, ref RegisterResListStubModel registerRes)
        {
            return SendJson("POST", "/V1/Workflow", eventActionList, ref registerRes);
        }

        public HTTP_STATUS_CODE PUT_EVENTACTION_TABLE(EventActionListStubModel eventActionList)
        {
            return SendJson("PUT", "/V1/Workflow", eventActionList);
        }

        /// <summary>Searches the event log; the raw answer is handed back as well.</summary>
        public HTTP_STATUS_CODE POST_EVENT_SEARCH(LogQueryStubModel logQuery, ref WorkFlowMessageStubModel workFlowMessage, ref string strResponse)
        {
            string responseData = "";
            byte[] sendData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(logQuery, s_jsonSettings));
            HTTP_STATUS_CODE returnCode = POST(Url("/V1/Workflow/Event/Search"), ref responseData, sendData, m_bUser, true);
            strResponse = responseData;
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK && !string.IsNullOrEmpty(responseData))
            {
                workFlowMessage = JsonConvert.DeserializeObject<WorkFlowMessageStubModel>(responseData, s_jsonSettings);
            }
            return returnCode;
        }

        /// <summary>The history (confirmations, transfers) of one event log.</summary>
        public HTTP_STATUS_CODE GET_EVENT_SEARCH_HISTORY(string strLogUid, ref WorkFlowMessageStubModel workFlowMessage)
        {
            return GetJson("/V1/Workflow/Event/" + strLogUid + "/History", ref workFlowMessage);
        }

        public HTTP_STATUS_CODE POST_LOG_MESSAGE(LogMessageStubModel message)
        {
            return SendJson("POST", "/V1/Workflow/Event", message);
        }

        #endregion
    }
}
