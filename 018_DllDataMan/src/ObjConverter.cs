/*
 * Converts the program's configuration objects (management server settings, users, user groups,
 * sites, media gateways with their network and time-zone data, GIS servers) to and from the
 * web-service stub models. Most entities have one method that builds a stub model from the domain
 * object and another that builds a new domain object from a stub. The inbound methods mostly turn
 * null strings into "" and null or empty id strings into Guid.Empty, but malformed GUID or time
 * strings still throw from the parsing calls. Management server settings span three domain objects
 * but a single stub model, so they are merged on the way out and split on the way back.
 */
using System;

using CommonLib;
using CommonLib.Channels;
using WebServiceStubDll;

namespace DllDataMan
{
    public partial class ObjConverter
    {        
        #region MANAGEMENT SERVER
        /// <summary>
        /// Builds one stub from three sources. A disabled feature is sent as zero instead of as a
        /// flag: a period of 0 means password expiry is off, and miss count 0 with lock time 0
        /// means login lock is off. converterManagementServer relies on this zero convention to
        /// rebuild the flags. The miss count comes from the server object, but the lock time comes
        /// from the client config.
        /// </summary>
        public static ManagementServerStubModel convert(ManagementServer mgmtServer, ClientConfig clientConfig, GISServerInfo gisServerInfo)
        {
            ManagementServerStubModel mgmtModel = new ManagementServerStubModel();
            mgmtModel.UID = mgmtServer.Uuid.ToString();
            mgmtModel.ParentUID = mgmtServer.ParentUuid.ToString();
            mgmtModel.Type = (long)mgmtServer.ChannelType;
            mgmtModel.Name = mgmtServer.Name;
            mgmtModel.Description = mgmtServer.Description;
            mgmtModel.EventDiscardDuration = mgmtServer.m_nEventDiscardDuration;
            mgmtModel.LogExpireDay = mgmtServer.m_nLogExpireDay;            

            // Zero stands for disabled, so the stored day count is not sent while expiry is off.
            if (mgmtServer.m_bExpirePassword)
            {
                mgmtModel.PasswordChangePeriod = mgmtServer.m_nExpirePasswordDay;
            }
            else
            {
                mgmtModel.PasswordChangePeriod = 0;
            }

            // The stub holds this flag as an integer, 1 for on and 0 for off.
            mgmtModel.KeepDeviceEvent = clientConfig.m_bKeepDeviceEvent ? 1 : 0;

            // Both lock values are zeroed together so that the reverse method can detect a
            // disabled lock from the pair.
            if (clientConfig.m_bLoginLock)
            {
                mgmtModel.PasswordMissCount = mgmtServer.m_nLogInFailCnt;
                mgmtModel.LockMaintainTime = clientConfig.m_nLogInLockTime;
            }
            else
            {
                mgmtModel.PasswordMissCount = 0;
                mgmtModel.LockMaintainTime = 0;
            }
            
            // The GIS license travels inside the management server model; it is not sent as a
            // separate GIS record.
            mgmtModel.GoogleLicenseKey = gisServerInfo.m_strLicense;

            return mgmtModel;
        }

        /// <summary>
        /// Replaces all three ref arguments with new objects, so the caller's earlier instances are
        /// not changed. Any field not set here keeps the constructor's default. Zero values switch
        /// a feature off, and defaults are then filled in. For example, miss count 0 with lock time
        /// 0 gives LoginLock false, fail count 3 and lock time 30. Miss count 5 with lock time 0
        /// gives LoginLock true with lock time 0.
        /// </summary>
        public static void converterManagementServer(ManagementServerStubModel mgmtModel, ref ManagementServer mgmtServer, ref ClientConfig clientConfig, ref GISServerInfo gisServer)
        {
            mgmtServer = new ManagementServer(Guid.Empty, Guid.Empty);
            clientConfig = new ClientConfig(Guid.Empty, Guid.Empty);
            gisServer = new GISServerInfo();

            // new Guid throws FormatException on a non-empty string that is not a GUID. The parent
            // id also treats "0" as having no parent.
            mgmtServer.Uuid             = (mgmtModel.UID         != null && mgmtModel.UID         != "" ? new Guid(mgmtModel.UID)        : Guid.Empty);
            mgmtServer.ParentUuid       = (mgmtModel.ParentUID   != null && mgmtModel.ParentUID   != "" && mgmtModel.ParentUID != "0" ? new Guid(mgmtModel.ParentUID) : Guid.Empty);
            mgmtServer.Name             = (mgmtModel.Name        != null ? mgmtModel.Name        : "");
            mgmtServer.Description      = (mgmtModel.Description != null ? mgmtModel.Description : "");

            // These long values are cast with no range check. In the default unchecked context, a
            // negative value cast to uint below becomes a very large number instead of failing.
            mgmtServer.m_nEventDiscardDuration = (int)mgmtModel.EventDiscardDuration;
            mgmtServer.m_nLogExpireDay       = (int)mgmtModel.LogExpireDay;

            mgmtServer.m_nLogInFailCnt       = (uint)mgmtModel.PasswordMissCount;
            mgmtServer.m_nExpirePasswordDay  = (uint)mgmtModel.PasswordChangePeriod;

            // The same decision is made again further down, where the 30-day default is also
            // filled in. Whatever this line sets is overwritten by that block.
            mgmtServer.m_bExpirePassword = (mgmtServer.m_nExpirePasswordDay == 0 ? false : true);

            clientConfig.m_bKeepDeviceEvent  = (mgmtModel.KeepDeviceEvent == 0 ? false : true);
            clientConfig.m_nLogInLockTime    = (uint)mgmtModel.LockMaintainTime;

            // Login lock is off only when both values are zero. One non-zero value is enough to
            // enable it, and the other value is kept as it came.
            if (mgmtServer.m_nLogInFailCnt == 0 && clientConfig.m_nLogInLockTime == 0)
            {
                clientConfig.m_bLoginLock = false;
                mgmtServer.m_nLogInFailCnt = 3;         //Default
                clientConfig.m_nLogInLockTime    = 30;  //Default
            }
            else
            {
                clientConfig.m_bLoginLock = true;
            }

            // With expiry off, the day count is still set to 30 so the object holds a usable
            // period if expiry is turned on later.
            if (mgmtServer.m_nExpirePasswordDay == 0)
            {
                mgmtServer.m_bExpirePassword = false;
                mgmtServer.m_nExpirePasswordDay = 30;
            }
            else
            {
                mgmtServer.m_bExpirePassword = true;
            }

            // This value is copied without the null-to-empty default used for the other strings,
            // so a null license stays null.
            gisServer.m_strLicense = mgmtModel.GoogleLicenseKey;

        }

        #endregion
        #region USER

        /// <summary>
        /// Copies the user's fields into the stub. The password is sent as stored when
        /// m_bEncryption is set. Otherwise it is passed through StrongPW.EncryptPW first and sent
        /// as hex text.
        /// </summary>
        public static UserStubModel convert(User user)
        {
            UserStubModel userModel = new UserStubModel();

            userModel.UID               = user.Uuid.ToString();
            userModel.ParentUID         = user.ParentUuid.ToString();
            userModel.Address           = user.m_strAddress;
            userModel.Description       = user.Description;
            userModel.Email             = user.m_strEmail;
            userModel.Name              = user.Name;

            if (user.m_bEncryption)
                userModel.Password = user.m_strPassword;
            else
            {
                // BitConverter.ToString gives uppercase byte pairs joined by dashes, and the
                // dashes are removed. For example, bytes 0x0A, 0xFF become "0A-FF" and then
                // "0AFF".
                StrongPW hash = new StrongPW();
                Byte[] encrypt = hash.EncryptPW(user.m_strPassword);
                string sData = BitConverter.ToString(encrypt);
                string strhex = sData.Replace("-", "");

                userModel.Password = strhex;
            }
            userModel.Phone             = user.m_strPhone;
            userModel.UserName          = user.m_strUserName;
            // Both enums are sent as their numeric values.
            userModel.Permission        = (long)user.m_nPermission;
            userModel.UserType          = (long)user.m_userType;

            return userModel;
        }
      
        /// <summary>
        /// Builds a new User from the stub. The password string is copied as received, and the
        /// encryption flag is not set here, so it keeps the User constructor's value. Guid.Parse
        /// throws on a malformed non-empty id.
        /// </summary>
        public static User ConvertUser(UserStubModel userModel)
        {
            User user = new User(Guid.Empty, Guid.Empty);

            user.Uuid           = (userModel.UID        != null && userModel.UID != "" ? Guid.Parse(userModel.UID)          : Guid.Empty);
            user.ParentUuid     = (userModel.ParentUID  != null && userModel.ParentUID != "" ? Guid.Parse(userModel.ParentUID)    : Guid.Empty);
            user.m_strAddress   = (userModel.Address    != null ? userModel.Address     : "");
            user.Description    = (userModel.Description!= null ? userModel.Description : "");
            user.m_strEmail     = (userModel.Email      != null ? userModel.Email       : "");
            user.Name           = (userModel.Name       != null ? userModel.Name        : "");
            user.m_strPassword  = (userModel.Password   != null ? userModel.Password    : "");
            user.m_strPhone     = (userModel.Phone      != null ? userModel.Phone       : "");
            user.m_strUserName  = (userModel.UserName   != null ? userModel.UserName    : "");
            // The casts accept any number, including values that match no named enum member.
            user.m_nPermission  = (USER_CAP)userModel.Permission;
            user.m_userType     = (USER_TYPE)userModel.UserType;

            return user;
        }

        #endregion
        #region USER_GROUP

        /// <summary>
        /// A plain field copy. The permission and group type are sent as their numeric values.
        /// </summary>
        public static UserGroupStubModel convert(UserGroup userGroup)
        {
            UserGroupStubModel userGroupModel = new UserGroupStubModel();

            userGroupModel.UID              = userGroup.Uuid.ToString();
            userGroupModel.ParentUID        = userGroup.ParentUuid.ToString();
            userGroupModel.Description      = userGroup.Description;
            userGroupModel.Name             = userGroup.Name;
            userGroupModel.Permission       = (long)userGroup.m_nPermission;
            userGroupModel.GroupType        = (long)userGroup.m_userGroupType;

            return userGroupModel;
        }

        /// <summary>
        /// Mirrors the method above. Null strings become "" and empty ids become Guid.Empty, while
        /// malformed ids make Guid.Parse throw.
        /// </summary>
        public static UserGroup ConvertUserGroup(UserGroupStubModel userGroupModel)
        {
            UserGroup userGroup = new UserGroup(Guid.Empty, Guid.Empty);

            userGroup.Uuid              = (userGroupModel.UID       != null && userGroupModel.UID       != "" ? Guid.Parse(userGroupModel.UID)       : Guid.Empty);
            userGroup.ParentUuid        = (userGroupModel.ParentUID != null && userGroupModel.ParentUID != "" ? Guid.Parse(userGroupModel.ParentUID) : Guid.Empty);
            userGroup.Description       = (userGroupModel.Description!= null ? userGroupModel.Description: "");
            userGroup.Name              = (userGroupModel.Name       != null ? userGroupModel.Name        : "");
            userGroup.m_nPermission     = (USER_CAP)userGroupModel.Permission;
            userGroup.m_userGroupType   = (USER_GROUP_TYPE)userGroupModel.GroupType;

            return userGroup;
        }

        #endregion
        #region SITE
        /// <summary>
        /// The site id is written twice, once to UID and once to the lower-case uuid field, and the
        /// system GUID is added as text. IsTopSite and CreateTime are not written here, although
        /// ConvertSite reads the top and createTime fields back.
        /// </summary>
        public static SiteStubModel convert(Site site)
        {
            SiteStubModel siteModel = new SiteStubModel();

            siteModel.Description       = site.Description;
            siteModel.Name              = site.Name;
            siteModel.UID               = site.Uuid.ToString();
            siteModel.ParentUID         = site.ParentUuid.ToString();
            siteModel.Type              = (long)site.ChannelType;

            siteModel.uuid              = siteModel.UID;
            siteModel.systemuid         = site.SystemGuid.ToString();
            
            return siteModel;
        }

        /// <summary>
        /// Restores the site from the stub, including the system GUID, the top-site flag and the
        /// creation time. Empty id strings become Guid.Empty; malformed ones make new Guid throw.
        /// </summary>
        public static Site ConvertSite(SiteStubModel siteModel)
        {
            Site site = new Site(Guid.Empty, Guid.Empty);

            site.Name           = (siteModel.Name        != null ? siteModel.Name        : "");
            site.Description    = (siteModel.Description != null ? siteModel.Description : "");
            site.Uuid           = (siteModel.UID        != null && siteModel.UID != "" ? new Guid(siteModel.UID)        : Guid.Empty);
            site.ParentUuid     = (siteModel.ParentUID  != null && siteModel.ParentUID != "" ? new Guid(siteModel.ParentUID)  : Guid.Empty);
            site.SystemGuid     = (siteModel.systemuid  != null && siteModel.systemuid != "" ? new Guid(siteModel.systemuid)  : Guid.Empty);
            site.IsTopSite      = (siteModel.top ? true : false);
                            
            site.CreateTime     = siteModel.createTime;

            return site;
        }
        #endregion
        #region COMPONENT

        /// <summary>
        /// Copies the BaseUnit fields shared by every component stub. The unsigned Order is cast to
        /// long, so in the default unchecked context a value above long.MaxValue comes out
        /// negative.
        /// </summary>
        private static void ConvertBaseUnit(ref ComponentStubModel component, BaseUnit baseunit)
        {
            component.guid          = baseunit.Uuid.ToString();
            component.parentGuid    = baseunit.ParentUuid.ToString();
            component.type          = (long)baseunit.ChannelType;            
            component.name          = baseunit.Name;
            component.name2         = baseunit.Name2;

            component.description   = baseunit.Description;
            component.ordering      = (long)baseunit.Order;
            component.peerAddress   = baseunit.PeerAddress;

            component.disable       = baseunit.Disable;
            component.extension     = baseunit.Extension;
            component.externalId    = baseunit.ExtUuid; 
            component.capability    = (long)baseunit.Capability;
            component.createTime    = baseunit.CreateTime;
        }

        /// <summary>
        /// Same field copy as the overload above, but it targets the channel stub type.
        /// </summary>
        private static void ConvertBaseUnit(ref ChannelStubModel channel, BaseUnit baseunit)
        {
            channel.guid            = baseunit.Uuid.ToString();
            channel.parentGuid      = baseunit.ParentUuid.ToString();
            channel.type            = (long)baseunit.ChannelType;            
            channel.name            = baseunit.Name;
            channel.name2           = baseunit.Name2;

            channel.description     = baseunit.Description;
            channel.ordering        = (long)baseunit.Order;
            channel.peerAddress     = baseunit.PeerAddress;

            channel.disable         = baseunit.Disable;
            channel.extension       = baseunit.Extension;
            channel.externalId      = baseunit.ExtUuid;            
            channel.capability      = (long)baseunit.Capability;
            channel.createTime      = baseunit.CreateTime;
        }
        
        /// <summary>
        /// Builds a MediaGateway from a component stub. The parent is taken from currentDomainGuid,
        /// not from parentGuid, which is the field the outbound method writes. The ids are checked
        /// only for null, so an empty string reaches new Guid and throws.
        /// </summary>
        public static MediaGateway convert(ComponentStubModel component)
        {
            MediaGateway mediagateway = new MediaGateway(Guid.Empty, Guid.Empty);

            mediagateway.Uuid                   = (component.guid       != null ? new Guid(component.guid) : Guid.Empty);
            mediagateway.ParentUuid             = (component.currentDomainGuid != null ? new Guid(component.currentDomainGuid) : Guid.Empty);
            mediagateway.SystemUuid             = (component.systemGuid != null ? new Guid(component.systemGuid) : Guid.Empty);
            mediagateway.ChannelType            = (CHANNEL_TYPE)component.type;
            mediagateway.Name                   = (component.name       != null ? component.name : "");
            mediagateway.Name2                  = (component.name2      != null ? component.name2 : "");
            mediagateway.Description            = (component.description!= null ? component.description : "");
            // Cast from long to ulong. In the default unchecked context a negative ordering
            // becomes a very large number.
            mediagateway.Order                  = (ulong)component.ordering;
            mediagateway.PeerAddress            = (component.peerAddress!= null ? component.peerAddress : "");
            mediagateway.Disable                = component.disable;
            mediagateway.Extension              = component.extension;
            mediagateway.ExtUuid                = (component.externalId != null ? component.externalId : "");
            mediagateway.Capability             = (ENTITY_CAPABILITY)component.capability;
            mediagateway.CreateTime             = component.createTime;

            // Network and time-zone data are converted only when present. Otherwise the gateway
            // keeps whatever its constructor set.
            if (component.networkInfo != null)
            {
                mediagateway.NetInfo            = ConvertNetworkInfo(component.networkInfo);
            }
            if (component.timeZone != null)
            {
                mediagateway.m_TimeZone         = ConvertTimeZoneInfo(component.timeZone);
            }

            mediagateway.m_bUseTranscoder       = component.transcoderEnable;
            // The transcoder limits are narrowed to int without a range check.
            mediagateway.m_nMaxCpuUsage         = (int)component.transcoderMaxCpuUsage;
            mediagateway.m_nMaxMemoryUsage      = (int)component.transcoderMaxMemoryUsage;
            mediagateway.m_bTranscoderLicense   = component.transcoderLicense;

            return mediagateway;
        }

        #region NETWORK_INFO
        /// <summary>
        /// Builds NetworkInfo from the stub. Each address is set only when it is non-null, so a
        /// missing address keeps the NetworkInfo default. Enum casts accept any integer.
        /// </summary>
        private static NetworkInfo ConvertNetworkInfo(NetworkInfoStubModel netInfoModel)
        {
            NetworkInfo network = new NetworkInfo();

            network.m_strVendorName     = (netInfoModel.vendorName      != null ? netInfoModel.vendorName   : "");
            network.m_strModelType      = (netInfoModel.modelType       != null ? netInfoModel.modelType    : "");
            network.m_strModelName      = (netInfoModel.modelName       != null ? netInfoModel.modelName    : "");
            network.m_strVersion        = (netInfoModel.version         != null ? netInfoModel.version      : "");
            network.m_strMacAddress     = (netInfoModel.macAddress      != null ? netInfoModel.macAddress   : "");

            network.m_nConnectType      = (CONNECT_TYPE)netInfoModel.addressType;

		    // The address list may be null as a whole, and then no address is set.
		    if (netInfoModel.addressList != null)
		    {
                if (netInfoModel.addressList.tcp     != null) network.SetAddress(ADDRESS_TYPE.TCP,   netInfoModel.addressList.tcp);
                if (netInfoModel.addressList.wan     != null) network.SetAddress(ADDRESS_TYPE.WAN,   netInfoModel.addressList.wan);
                if (netInfoModel.addressList.http    != null) network.SetAddress(ADDRESS_TYPE.HTTP,  netInfoModel.addressList.http);
                if (netInfoModel.addressList.https   != null) network.SetAddress(ADDRESS_TYPE.HTTPS, netInfoModel.addressList.https);
                if (netInfoModel.addressList.rtsp    != null) network.SetAddress(ADDRESS_TYPE.RTSP,  netInfoModel.addressList.rtsp);
		    }

            // Ports are set together whenever a port list exists, even when a port is zero. The
            // UInt16 cast keeps the low 16 bits in the default unchecked context, so 65616 becomes
            // 80.
            if (netInfoModel.portList != null)
            {
                network.SetPort(ADDRESS_TYPE.TCP, (UInt16)netInfoModel.portList.tcpPort);
                network.SetPort(ADDRESS_TYPE.WAN, (UInt16)netInfoModel.portList.wanPort);
                network.SetPort(ADDRESS_TYPE.HTTP, (UInt16)netInfoModel.portList.httpPort);
                network.SetPort(ADDRESS_TYPE.HTTPS, (UInt16)netInfoModel.portList.httpsPort);
                network.SetPort(ADDRESS_TYPE.RTSP, (UInt16)netInfoModel.portList.rtspPort);
            }

            network.m_bUseDdns          = netInfoModel.useDdns;
            network.m_strDdnsID         = (netInfoModel.ddnsID       != null ? netInfoModel.ddnsID : "");
            network.m_strDdnsPassword   = (netInfoModel.ddnsPassword != null ? netInfoModel.ddnsPassword : "");
            
            network.m_bUseSSL           = netInfoModel.useSSL;
            network.m_strID             = (netInfoModel.id != null ? netInfoModel.id : "");
            network.m_strPassword       = (netInfoModel.password != null ? netInfoModel.password : "");

            network.m_nDevProtocolType  = (DEVICE_PROTOCOL_TYPE)netInfoModel.devProtocolType;
            network.m_nMedProtocolType  = (MEDIA_PROTOCOL_TYPE)netInfoModel.medProtocolType;

            return network;
		}
        /// <summary>
        /// Outbound counterpart of the method above. It always creates the address and port lists,
        /// even when NetworkInfo holds no addresses. The string fields are copied as-is and may be
        /// null. It reads netInfo right away, so a null argument throws.
        /// </summary>
        private static NetworkInfoStubModel ConvertNetworkInfo(NetworkInfo netInfo)
        {
            NetworkInfoStubModel netInfoModel = new NetworkInfoStubModel();

            netInfoModel.vendorName  = netInfo.m_strVendorName;
            netInfoModel.modelType   = netInfo.m_strModelType;
            netInfoModel.modelName   = netInfo.m_strModelName;
            netInfoModel.version     = netInfo.m_strVersion;
            netInfoModel.macAddress  = netInfo.m_strMacAddress;

            netInfoModel.addressType = (int)netInfo.m_nConnectType;

            netInfoModel.addressList            = new AddressStubModel();
            netInfoModel.addressList.tcp        = netInfo.GetAddress(ADDRESS_TYPE.TCP);
            netInfoModel.addressList.wan        = netInfo.GetAddress(ADDRESS_TYPE.WAN);
            netInfoModel.addressList.http       = netInfo.GetAddress(ADDRESS_TYPE.HTTP);
            netInfoModel.addressList.https      = netInfo.GetAddress(ADDRESS_TYPE.HTTPS);
            netInfoModel.addressList.rtsp       = netInfo.GetAddress(ADDRESS_TYPE.RTSP);

            netInfoModel.portList               = new PortStubModel();
            netInfoModel.portList.tcpPort       = netInfo.GetPort(ADDRESS_TYPE.TCP);
            netInfoModel.portList.wanPort       = netInfo.GetPort(ADDRESS_TYPE.WAN);
            netInfoModel.portList.httpPort      = netInfo.GetPort(ADDRESS_TYPE.HTTP);
            netInfoModel.portList.httpsPort     = netInfo.GetPort(ADDRESS_TYPE.HTTPS);
            netInfoModel.portList.rtspPort      = netInfo.GetPort(ADDRESS_TYPE.RTSP);

            netInfoModel.useDdns                = netInfo.m_bUseDdns;
            netInfoModel.ddnsID                 = netInfo.m_strDdnsID;
            netInfoModel.ddnsPassword           = netInfo.m_strDdnsPassword;

            netInfoModel.useSSL                 = netInfo.m_bUseSSL;
            netInfoModel.id                     = netInfo.m_strID;
            netInfoModel.password               = netInfo.m_strPassword;

            netInfoModel.devProtocolType        = (int)netInfo.m_nDevProtocolType;
            netInfoModel.medProtocolType        = (int)netInfo.m_nMedProtocolType;

            return netInfoModel;
        }
        #endregion

        #region TIMEZONE
        /// <summary>
        /// Reads the DST start and end as fixed-position digit strings. Characters 0–1 give the
        /// month, character 2 is stored in wDay, character 3 gives the day of week and characters
        /// 4–5 give the hour. For example, "032102" gives month 3, wDay 2, day of week 1 and hour
        /// 2. A string shorter than six characters makes Substring throw, and non-digits make
        /// UInt16.Parse throw.
        /// </summary>
        private static TimeZoneInfo2 ConvertTimeZoneInfo(TimeZoneStubModel timeZoneModel)
        {   
            TimeZoneInfo2 timeZone = null;

            CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION zoneInfo = new CommonLib.TimeZoneInfo2.TIME_ZONE_INFORMATION();
            // The stub's bias goes to DaylightBias, while gmt (set below) goes to the main Bias.
            zoneInfo.DaylightBias = (int)timeZoneModel.bias;
            // Read once so that both transition dates carry the same current year.
            DateTime nowDateTime = DateTime.Now;

            // An empty or null string leaves DaylightDate at the struct's default.
            if (!string.IsNullOrEmpty(timeZoneModel.startDst))
            {
                CommonLib.TimeZoneInfo2.SYSTEMTIME daylightDate  = new CommonLib.TimeZoneInfo2.SYSTEMTIME();
                daylightDate.wYear          = (UInt16)nowDateTime.Year;
                daylightDate.wMonth         = UInt16.Parse(timeZoneModel.startDst.Substring(0, 2));
                UInt16 wDay                 = UInt16.Parse(timeZoneModel.startDst.Substring(2, 1));
                daylightDate.wDayOfWeek     = UInt16.Parse(timeZoneModel.startDst.Substring(3, 1));
                daylightDate.wHour          = UInt16.Parse(timeZoneModel.startDst.Substring(4, 2));
                daylightDate.wDay           = wDay;

                zoneInfo.DaylightDate = daylightDate;
            }
            // Same parsing as the start date. This field's name is spelled endDST in the stub,
            // while the start field is startDst.
            if (!string.IsNullOrEmpty(timeZoneModel.endDST))
            {
                CommonLib.TimeZoneInfo2.SYSTEMTIME standardDate = new CommonLib.TimeZoneInfo2.SYSTEMTIME();
                standardDate.wYear          = (UInt16)nowDateTime.Year;
                standardDate.wMonth         = UInt16.Parse(timeZoneModel.endDST.Substring(0, 2));
                UInt16 wDay                 = UInt16.Parse(timeZoneModel.endDST.Substring(2, 1));
                standardDate.wDayOfWeek     = UInt16.Parse(timeZoneModel.endDST.Substring(3, 1));
                standardDate.wHour          = UInt16.Parse(timeZoneModel.endDST.Substring(4, 2));
                standardDate.wDay           = wDay;
                zoneInfo.StandardDate = standardDate;
            }
           

            // The cast to int has no range check.
            zoneInfo.Bias               = (int)timeZoneModel.gmt;

            timeZone                    = new TimeZoneInfo2(zoneInfo);
         
            return timeZone;
        }
        #endregion

        /// <summary>
        /// Copies the shared base fields first and then overrides some of them, so this order
        /// matters. An empty parent is replaced by the default site id, and an empty name by
        /// "MediaGateway". The OID is filled in by CommUtil, and subType repeats the channel type
        /// as uint.
        /// </summary>
        public static ComponentStubModel convert(MediaGateway mediagateway)
        {
            ComponentStubModel componentModel = new ComponentStubModel();

            ConvertBaseUnit(ref componentModel, mediagateway);

            // ConvertNetworkInfo reads the object's fields right away, so the gateway must have
            // non-null NetInfo.
            componentModel.networkInfo              = ConvertNetworkInfo(mediagateway.NetInfo);

            // This runs after ConvertBaseUnit has written parentGuid, so it overrides that value
            // for gateways that have no parent.
            if (mediagateway.ParentUuid == Guid.Empty)
            {
                componentModel.parentGuid           = DEF_VALUE.DEFAULT_SITE_UID.ToString();
            }
            if (mediagateway.Name == null || mediagateway.Name == "")
            {
                componentModel.name                 = "MediaGateway";
            }

            // CommUtil derives the OID from the gateway and writes it into the model's oid field
            // through the ref argument.
            CommUtil.ConvertbyteOIDTostrOID(ref componentModel.oid, CommUtil.GetOIDFromBaseUnit(mediagateway));
            componentModel.subType                  = (uint)mediagateway.ChannelType;

            componentModel.transcoderEnable         = mediagateway.m_bUseTranscoder;
            componentModel.transcoderMaxCpuUsage    = mediagateway.m_nMaxCpuUsage;
            componentModel.transcoderMaxMemoryUsage = mediagateway.m_nMaxMemoryUsage;
            componentModel.transcoderLicense        = mediagateway.m_bTranscoderLicense;

            return componentModel;
        }

        #endregion


        #region GIS_SERVER
        /// <summary>
        /// A plain field copy. The config type is sent as type, the port is widened to long, and
        /// the GIS type is sent as uint.
        /// </summary>
        public static GisServerStubModel convert(GISServerInfo gisInfo)
        {
            GisServerStubModel gisModel = new GisServerStubModel();

            gisModel.guid           = gisInfo.Uuid.ToString();
            gisModel.parentGuid     = gisInfo.ParentUuid.ToString();
            gisModel.type           = (long)gisInfo.ConfigType;
            gisModel.name           = gisInfo.Name;
            gisModel.description    = gisInfo.Description;
            gisModel.serverIP       = gisInfo.m_strServerIP;
            gisModel.portNum        = (long)gisInfo.m_nPortNum;
            gisModel.id             = gisInfo.m_strID;
            gisModel.password       = gisInfo.m_strPassword;
            gisModel.license        = gisInfo.m_strLicense;
            gisModel.gisType        = (uint)gisInfo.m_nGISType;

            return gisModel;
        }

        /// <summary>
        /// Builds a new GISServerInfo. Empty ids become Guid.Empty, malformed ones make new Guid
        /// throw, and null strings become "".
        /// </summary>
        public static GISServerInfo convertGIS(GisServerStubModel gisModel)
        {
            GISServerInfo gisServer = new GISServerInfo(Guid.Empty, Guid.Empty, 0);

            gisServer.Uuid          = (gisModel.guid         != null && gisModel.guid         != "" ? new Guid(gisModel.guid)        : Guid.Empty);
            gisServer.ParentUuid    = (gisModel.parentGuid   != null && gisModel.parentGuid   != "" ? new Guid(gisModel.parentGuid)  : Guid.Empty);
            gisServer.Name          = (gisModel.name         != null ? gisModel.name        : "");
            gisServer.Description   = (gisModel.description  != null ? gisModel.description : "");
            gisServer.m_strServerIP = (gisModel.serverIP     != null ? gisModel.serverIP    : "");
            // Cast from long to uint with no range check. In the default unchecked context a
            // negative port becomes a very large number.
            gisServer.m_nPortNum    = (uint)gisModel.portNum;
            gisServer.m_strID       = (gisModel.id           != null ? gisModel.id          : "");
            gisServer.m_strPassword = (gisModel.password     != null ? gisModel.password    : "");
            gisServer.m_strLicense  = (gisModel.license      != null ? gisModel.license     : "");
            // Any numeric gisType is accepted, even values that match no named GIS_TYPE member.
            gisServer.m_nGISType    = (GISServerInfo.GIS_TYPE)gisModel.gisType;
            return gisServer;
        }

        #endregion
    }
}
