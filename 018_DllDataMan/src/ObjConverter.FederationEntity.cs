/*
 * Converts between the program's control and entity objects and the stub models of the web-service
 * layer. Several conversions come as overload pairs, one per direction. Each builds a new target
 * object and copies fields across, turning Guids into strings going out and parsing them and
 * casting numeric codes back to enums coming in. Guid and number parsing of incoming strings
 * throws on malformed input, because nothing here catches it. The outgoing federation site
 * conversion also encrypts the password and hex-encodes it before it reaches the stub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;
using LogLib;
using LOG_TYPE = CommonLib.LOG_TYPE;
using System.Collections;
using MQClient;
using WebServiceStubDll;
namespace DllDataMan
{
    public partial class ObjConverter
    {
        /// <summary>
        /// Maps each license key to one type entry, with the license ID as Value and the product
        /// name as Name, in list order.
        /// </summary>
        public static TypeConfigStubModel ConvertLicenseToTypeConfig(License license)
        {
            TypeConfigStubModel typeConfigStubModel = new TypeConfigStubModel();

            // A null or empty key list leaves Type unassigned rather than setting it to an empty
            // list.
            if (license.lstKeyInfo != null && license.lstKeyInfo.Count > 0)
            {
                typeConfigStubModel.Type = new List<TypeConfigStubModel.TypeStubModel>();
                //Loop license.lstKeyInfo
                foreach (CommonLib.Control.License.KeyInfo lst in license.lstKeyInfo) {
                    TypeConfigStubModel.TypeStubModel typeStubModel = new TypeConfigStubModel.TypeStubModel();
                    typeStubModel.Value = lst.strLicenseID;
                    typeStubModel.Name = lst.strProductName;

                    typeConfigStubModel.Type.Add(typeStubModel);
                }
            }
            return typeConfigStubModel;
        }

        /// <summary>
        /// Wraps the control's single preset group in a one-element list: the duration becomes
        /// PatrolInterval, the camera Guid becomes the CamID string, and the preset indices are
        /// copied in order.
        /// </summary>
        public static PresetGroupListStubModel ConvertPresetGroup(PresetGroupCtrl presetGroupCtrl) {

            PresetGroupListStubModel presetGroupListStubModel = new PresetGroupListStubModel();
            presetGroupListStubModel.PresetGroup = new List<PresetGroupStubModel>();
            PresetGroupStubModel presetGroupStubModel = new PresetGroupStubModel();
            presetGroupStubModel.PatrolInterval = presetGroupCtrl.m_nPresetDuration;
            presetGroupStubModel.CamID = presetGroupCtrl.m_CamUuid.ToString();
            presetGroupStubModel.Sequence = new PresetGroupStubModel.PresetSequenceStubModel();
            // Index is created only when at least one preset index exists, so a control with no
            // presets yields a Sequence whose Index is unassigned; m_lstPresetIdx itself must not
            // be null.
            if (presetGroupCtrl.m_lstPresetIdx.Count > 0) {
                presetGroupStubModel.Sequence.Index = new List<int>();
                foreach (int idx in presetGroupCtrl.m_lstPresetIdx) {
                    presetGroupStubModel.Sequence.Index.Add(idx);
                }
            }

            presetGroupListStubModel.PresetGroup.Add(presetGroupStubModel);
            return presetGroupListStubModel;
        }

        /// <summary>
        /// Reverse of the overload above: only the first group in the list is read and later groups
        /// are ignored; a null or empty list returns a PresetGroupCtrl exactly as constructed.
        /// </summary>
        public static PresetGroupCtrl ConvertPresetGroup(PresetGroupListStubModel presetGroupListStubModel)
        {

            PresetGroupCtrl presetGroupCtrl = new PresetGroupCtrl();
            if (presetGroupListStubModel.PresetGroup != null && presetGroupListStubModel.PresetGroup.Count > 0)
            {
                PresetGroupStubModel presetGroupStubModel = presetGroupListStubModel.PresetGroup[0];
                // CamID must be a valid Guid string; new Guid throws FormatException on bad text
                // and ArgumentNullException on null.
                presetGroupCtrl.m_CamUuid = new Guid(presetGroupStubModel.CamID);
                presetGroupCtrl.m_nPresetDuration = presetGroupStubModel.PatrolInterval;
                // A missing Sequence or Index leaves the preset index list untouched.
                if (presetGroupStubModel.Sequence != null && presetGroupStubModel.Sequence.Index != null) {
                    foreach (int n in presetGroupStubModel.Sequence.Index) {
                        presetGroupCtrl.m_lstPresetIdx.Add(n);
                    }
                }
            }
            return presetGroupCtrl;
        }

        /// <summary>
        /// Dispatches on the numeric type field to build a live video, talk or playback entity for
        /// each stub, keeping input order. Stubs of any other type are skipped, so the result can
        /// be shorter than the input. The field copying matches convertLiveVideoEntity,
        /// convertTalkEntity and convertPlaybackVideoEntity further down.
        /// </summary>
        public static List<BaseEntity> ConvertEntityList(IList<EntityStubModel> entityStubModelList)
        {
            List<BaseEntity> baseEntityList = new List<BaseEntity>();

            foreach (EntityStubModel entityStubModel in entityStubModelList) {
                if (entityStubModel.type == (long)MQ_ENTITY_TYPE.MQ_ENTITYTYPE_LIVEVIDEO)
                {
                    LiveVideoEntity liveVideoEntity = new LiveVideoEntity(new Guid(entityStubModel.guid));
                    // Capability is copied only for live video; the playback branch does not set
                    // it.
                    liveVideoEntity.Capability = (ENTITY_CAPABILITY)entityStubModel.capability;
                    liveVideoEntity.m_nVideoCodecCap = (CODEC_TYPE)entityStubModel.videoCodecCap;
                    liveVideoEntity.m_nAudioCodecCap = (CODEC_TYPE)entityStubModel.audioCodecCap;

                    baseEntityList.Add(liveVideoEntity);
                }
                else if (entityStubModel.type == (long)MQ_ENTITY_TYPE.MQ_ENTITYTYPE_TALK)
                {
                    TalkEntity talkEntity = new TalkEntity(new Guid(entityStubModel.guid));
                    talkEntity.m_nCodec = (CODEC_TYPE)entityStubModel.codec;
                    // These casts narrow the stub's numbers to int and short.
                    talkEntity.m_nSampleRate = (int)entityStubModel.sampleRate;
                    talkEntity.m_nBitsPerSample = (short)entityStubModel.bitsPerSample;
                    talkEntity.m_nChannel = (short)entityStubModel.channel;
                    talkEntity.m_nFrameSize = (int)entityStubModel.frameSize;

                    baseEntityList.Add(talkEntity);
                }
                else if (entityStubModel.type == (long)MQ_ENTITY_TYPE.MQ_ENTITYTYPE_PLAYBACKVIDEO) {
                    PlaybackVideoEntity playbackVideoEntity = new PlaybackVideoEntity(new Guid(entityStubModel.guid));
                    playbackVideoEntity.m_nVideoCodecCap = (CODEC_TYPE)entityStubModel.videoCodecCap;
                    playbackVideoEntity.m_nAudioCodecCap = (CODEC_TYPE)entityStubModel.audioCodecCap;
                    playbackVideoEntity.m_nPlayCap = (PLAYBACK_CAP)entityStubModel.playCap;
                    playbackVideoEntity.m_nSpeedCap = (PLAYBACK_SPEED_CAP)entityStubModel.speedCap;
                    playbackVideoEntity.m_nSlowSpeedCap = (PLAYBACK_SPEED_CAP)entityStubModel.slowSpeedCap;

                    baseEntityList.Add(playbackVideoEntity);
                }
            }

            return baseEntityList;
        }

        /// <summary>
        /// Builds the outgoing stub for a site, sending the port as a decimal string. guid,
        /// parentguid, request ID, status and error code are not written here, although the reverse
        /// overload reads them.
        /// </summary>
        public static FederationsiteStubModel ConvertFederationSite(FederationSiteInfo federationSiteInfo)
        {
            FederationsiteStubModel federationsiteStubModel = new FederationsiteStubModel();
            federationsiteStubModel.ip = federationSiteInfo.m_strServerIP;
            federationsiteStubModel.port = federationSiteInfo.m_nPortNum.ToString();
            federationsiteStubModel.siteName = federationSiteInfo.Name;
            federationsiteStubModel.description = federationSiteInfo.Description;
            // mqInfo is filled from the site's MQ info.
            federationsiteStubModel.mqInfo = federationSiteInfo.m_strmqInfo;
            federationsiteStubModel.userName = federationSiteInfo.m_strUsername;
            StrongPW strongPW = new StrongPW();
            // The encrypted bytes are rendered as hex by BitConverter.ToString, e.g. bytes 0x1A
            // and 0x2B give "1A-2B"; removing the hyphens leaves "1A2B", two uppercase hex
            // characters per encrypted byte.
            byte[] encrypted_pw = strongPW.EncryptPW(federationSiteInfo.m_strPassword);
            string encrypted_password = BitConverter.ToString(encrypted_pw);
            string encrypted_pw_without_hyphen = encrypted_password.Replace("-", "");
            federationsiteStubModel.password = encrypted_pw_without_hyphen;
            // Sync job details are sent only when syncObj exists; otherwise syncJob stays
            // unassigned.
            if (federationSiteInfo.syncObj != null) {
                federationsiteStubModel.syncJob = new FederationsiteStubModel.SyncjobStubModel();
                federationsiteStubModel.syncJob.jobid = federationSiteInfo.syncObj.jobID;
                federationsiteStubModel.syncJob.siteuid = federationSiteInfo.syncObj.siteGUID.ToString();
                federationsiteStubModel.syncJob.timeinterval = (int)federationSiteInfo.syncObj.timeInterval;
                federationsiteStubModel.syncJob.status = federationSiteInfo.syncObj.status;
                federationsiteStubModel.syncJob.enable = federationSiteInfo.syncObj.isEnabled;
                long tryParseLong = 0;
                
                // lastSync is held as text and sent as a long only when it parses completely:
                // "12345" passes through as 12345, while null, "" or "n/a" make TryParse fail and
                // give 0.
                if (long.TryParse(federationSiteInfo.syncObj.lastSync, out tryParseLong)) {
                    federationsiteStubModel.syncJob.lastsynctime = tryParseLong;
                } else {
                    federationsiteStubModel.syncJob.lastsynctime = 0;
                }
                

            }
            return federationsiteStubModel;
        }

        /// <summary>
        /// Builds a FederationSiteInfo from a server stub. guid, parentguid and, when present,
        /// syncJob.siteuid must be valid Guid strings, and port must be a decimal unsigned integer,
        /// or the Guid constructor and uint.Parse throw. Only domainGuid tolerates null or an empty
        /// string, which map to Guid.Empty.
        /// </summary>
        public static FederationSiteInfo ConvertFederationSite(FederationsiteStubModel federationsiteStubModel)
        {
            FederationSiteInfo fedSite = new FederationSiteInfo(new Guid(federationsiteStubModel.guid), new Guid(federationsiteStubModel.parentguid));
            fedSite.m_strServerIP = federationsiteStubModel.ip;
            fedSite.m_nPortNum = uint.Parse(federationsiteStubModel.port);
            fedSite.Name = federationsiteStubModel.siteName;
            fedSite.m_strUsername = federationsiteStubModel.userName;
            fedSite.m_strPassword = federationsiteStubModel.password;
            fedSite.m_strReqID = (uint)federationsiteStubModel.requestid;
            fedSite.m_fedStatus = (FederationStatus)federationsiteStubModel.status;
            fedSite.m_strmqInfo = federationsiteStubModel.mqInfo;
            fedSite.Description = federationsiteStubModel.description;
            fedSite.m_nErrorCode = federationsiteStubModel.errorcode;
            fedSite.m_MgmtUuid = (federationsiteStubModel.domainGuid != null && federationsiteStubModel.domainGuid != "") ? new Guid(federationsiteStubModel.domainGuid) : Guid.Empty;
            // The sync job is rebuilt only when the stub carries one; jobName and lastSyncStatus
            // are read here, while lastsynctime is not copied back into lastSync.
            if (federationsiteStubModel.syncJob != null) {
                fedSite.syncObj = new SyncConfigurationDetails();
                fedSite.syncObj.siteGUID = new Guid(federationsiteStubModel.syncJob.siteuid);
                fedSite.syncObj.jobID = federationsiteStubModel.syncJob.jobid;
                fedSite.syncObj.jobName = federationsiteStubModel.syncJob.jobname;
                fedSite.syncObj.isEnabled = federationsiteStubModel.syncJob.enable;
                fedSite.syncObj.timeInterval = federationsiteStubModel.syncJob.timeinterval;
                fedSite.syncObj.status = federationsiteStubModel.syncJob.status;
                fedSite.syncObj.lastSyncStatus = federationsiteStubModel.syncJob.lastsyncstatus;
            }
            return fedSite;
        }

        /// <summary>
        /// Copies a federation request stub into the control object; uuid must parse as a Guid, and
        /// the created and updated times are stored as the ToString text of the stub's values.
        /// </summary>
        public static FederationSiteRequestInfo ConvertFederationRequest(FederationRequestStubModel federationRequestStubModel)
        {
            FederationSiteRequestInfo federationSiteRequestInfo = new FederationSiteRequestInfo();
            federationSiteRequestInfo.m_id = (uint)federationRequestStubModel.id;
            federationSiteRequestInfo.Uuid = new Guid(federationRequestStubModel.uuid);
            federationSiteRequestInfo.m_ip = federationRequestStubModel.ip;
            federationSiteRequestInfo.m_requestorid = federationRequestStubModel.requestorid;
            federationSiteRequestInfo.Name = federationRequestStubModel.name;
            federationSiteRequestInfo.m_fedStatus = (FederationStatus)federationRequestStubModel.status;
            federationSiteRequestInfo.m_createdtime = federationRequestStubModel.createdtime.ToString();
            federationSiteRequestInfo.m_updatedtime = federationRequestStubModel.updatedtime.ToString();
            federationSiteRequestInfo.m_note = federationRequestStubModel.note;

            return federationSiteRequestInfo;
        }
#region FEDERATIONEVENT
        /// <summary>
        /// The two event filter conversions are not exact inverses: this direction sends SystemUuid
        /// but no description, while the other reads Name into fedevent_description and leaves the
        /// system UUID unset. The log type travels as its int value.
        /// </summary>
        public static FederationEventFilterStubModel ConvertFederationEvent(FederationEventInfo federationEventInfo) {
            return new FederationEventFilterStubModel() {
                EventCode = federationEventInfo.fedevent_code,
                SystemUuid = federationEventInfo.fedevent_systemuuid,
                Status = federationEventInfo.fedevent_status,
                Source = (int)federationEventInfo.fedevent_type
            };
        }

        public static FederationEventInfo ConvertFederationEvent(FederationEventFilterStubModel federationEventFilterStubModel) {
            return new FederationEventInfo() {
                fedevent_code = federationEventFilterStubModel.EventCode,
                fedevent_description = federationEventFilterStubModel.Name,
                fedevent_status = federationEventFilterStubModel.Status,
                fedevent_type = (LOG_TYPE)federationEventFilterStubModel.Source
            };
        }

        /// <summary>
        /// The foreach casts each element to FederationEventInfo, so a list holding any other
        /// BaseObj type throws InvalidCastException; an empty list yields an empty result.
        /// </summary>
        public static List<FederationEventFilterStubModel> ConvertFederationEventList(List<BaseObj> list) {
            List<FederationEventFilterStubModel> federationEventFilterStubModelList = new List<FederationEventFilterStubModel>();
            foreach (FederationEventInfo info in list) {
                FederationEventFilterStubModel stub = ObjConverter.ConvertFederationEvent(info);
                federationEventFilterStubModelList.Add(stub);
            }
            return federationEventFilterStubModelList;
        }

#endregion
        /// <summary>
        /// Produces one mapping per device, with MappingID the device and MappingPID its old
        /// gateway, while TargetID names the new gateway for all of them. An empty ltDevice gives
        /// an empty Mapping list.
        /// </summary>
        public static MediaGatewayMappingStubModel ConvertMediaGatewayMapping(ChangeMediagatewayInfo changeMediagatewayInfo)
        {
            MediaGatewayMappingStubModel mediaGatewayMappingStubModel = new MediaGatewayMappingStubModel();
            mediaGatewayMappingStubModel.TargetID = changeMediagatewayInfo.m_NewMediagatewayUuid.ToString();
            mediaGatewayMappingStubModel.Mapping = new List<MediaGatewayMappingStubModel.MappingStubModel>();
            foreach (ChangeMediagatewayInfo.DeviceInfo info in changeMediagatewayInfo.ltDevice) {
                MediaGatewayMappingStubModel.MappingStubModel mappingStubModel = new MediaGatewayMappingStubModel.MappingStubModel();
                mappingStubModel.MappingID = info.m_DeviceUuid.ToString();
                mappingStubModel.MappingPID = info.m_OldMediagatewayUuid.ToString();

                mediaGatewayMappingStubModel.Mapping.Add(mappingStubModel);
            }

            return mediaGatewayMappingStubModel;
        }
        
        /// <summary>
        /// Builds one live video entity from a stub without checking its type field; the caller
        /// chooses which single-entity converter applies.
        /// </summary>
        public static LiveVideoEntity convertLiveVideoEntity(EntityStubModel entityStubModel) {
            LiveVideoEntity liveVideoEntity = new LiveVideoEntity(new Guid(entityStubModel.guid));
            liveVideoEntity.Capability = (ENTITY_CAPABILITY)entityStubModel.capability;
            liveVideoEntity.m_nVideoCodecCap = (CODEC_TYPE)entityStubModel.videoCodecCap;
            liveVideoEntity.m_nAudioCodecCap = (CODEC_TYPE)entityStubModel.audioCodecCap;
            return liveVideoEntity;
        }

        /// <summary>
        /// Same as the talk branch of ConvertEntityList, for one stub and without a type check.
        /// </summary>
        public static TalkEntity convertTalkEntity(EntityStubModel entityStubModel) {
            TalkEntity talkEntity = new TalkEntity(new Guid(entityStubModel.guid));
            talkEntity.m_nCodec = (CODEC_TYPE)entityStubModel.codec;
            talkEntity.m_nSampleRate = (int)entityStubModel.sampleRate;
            talkEntity.m_nBitsPerSample = (short)entityStubModel.bitsPerSample;
            talkEntity.m_nChannel = (short)entityStubModel.channel;
            talkEntity.m_nFrameSize = (int)entityStubModel.frameSize;
            return talkEntity;
        }

        /// <summary>
        /// Same as the playback branch of ConvertEntityList, for one stub and without a type check.
        /// </summary>
        public static PlaybackVideoEntity convertPlaybackVideoEntity(EntityStubModel entityStubModel) {
            PlaybackVideoEntity playbackVideoEntity = new PlaybackVideoEntity(new Guid(entityStubModel.guid));
            playbackVideoEntity.m_nVideoCodecCap = (CODEC_TYPE)entityStubModel.videoCodecCap;
            playbackVideoEntity.m_nAudioCodecCap = (CODEC_TYPE)entityStubModel.audioCodecCap;
            playbackVideoEntity.m_nPlayCap = (PLAYBACK_CAP)entityStubModel.playCap;
            playbackVideoEntity.m_nSpeedCap = (PLAYBACK_SPEED_CAP)entityStubModel.speedCap;
            playbackVideoEntity.m_nSlowSpeedCap = (PLAYBACK_SPEED_CAP)entityStubModel.slowSpeedCap;
            return playbackVideoEntity;
        }

        /// <summary>
        /// Copies the five NTP fields one to one; only the interval changes name, from
        /// ntpSyncInterval on the stub to ntpSyncIntervalMinute here.
        /// </summary>
        public static NtpSetting convertNtpSetting(NtpSettingStubModel ntpSettingStubModel) {
            NtpSetting ntpSetting = new NtpSetting() {
                ntpServerEnabled = ntpSettingStubModel.ntpServerEnabled,
                ntpEnabled = ntpSettingStubModel.ntpEnabled,
                ntpHostName = ntpSettingStubModel.ntpHostName,
                lastSyncTime = ntpSettingStubModel.lastSyncTime,
                ntpSyncIntervalMinute = ntpSettingStubModel.ntpSyncInterval
            };
            return ntpSetting;
        }

        /// <summary>
        /// Inverse of the overload above, copying the same five fields back.
        /// </summary>
        public static NtpSettingStubModel convertNtpSetting(NtpSetting ntpSetting) {
            NtpSettingStubModel ntpSettingStubModel = new NtpSettingStubModel() {
                ntpServerEnabled=ntpSetting.ntpServerEnabled,
                ntpEnabled = ntpSetting.ntpEnabled,
                ntpHostName = ntpSetting.ntpHostName,
                lastSyncTime = ntpSetting.lastSyncTime,
                ntpSyncInterval = ntpSetting.ntpSyncIntervalMinute
            };
            return ntpSettingStubModel;
        }

        /// <summary>
        /// The seed is taken once, when the type is initialized, from the milliseconds since system
        /// start, and feeds the single static Random below.
        /// </summary>
        private static readonly int seed = Environment.TickCount;
        private static readonly Random rd = new Random(seed);
    }
}
