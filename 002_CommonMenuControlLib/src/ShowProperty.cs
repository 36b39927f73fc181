/*
 * User control that opens a property window for whatever the user selected: a camera, a recorder,
 * or a playback file. A host must call SetDataCenter, SetXScreenHandle and SetRequest before
 * ShowProperites runs. ShowProperites copies the shared screen list under its lock and looks the
 * id up in the data center. It then shows, refreshes or recreates one of three owned info forms.
 * Request responses come back through OnResponse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonMessageForms;

namespace CommonMenuControlLib
{
    /// <summary>
    /// Each info form is kept for reuse and disposed with the control.
    /// </summary>
    public class ShowProperty : UserControl
    {
        private List<XScreenCtrl.XScreen> Ref_lstscreen;

        public MAN_TYPE m_mantype;
        /// <summary>
        /// Tile status from the last selected screen found. If no screen is selected, it keeps the
        /// value set by an earlier call.
        /// </summary>
        private CommonLib.Control.TileStatus Tile_info;
        private CameraInfoForm m_CamerainfoForm;
        private DeviceInfoForm m_DeviceinfoForm;
        private FileInfoForm m_FileInfoForm;
        /// <summary>
        /// Synchronous request callback: the request is passed by ref and the reply is read from
        /// its m_lstData after the call returns.
        /// </summary>
        private CommonLib.IManager.DeleRequest Del_Request;
        private DataCenter m_DataCenter;

        public void SetDataCenter(DataCenter dataCenter)
        {
            m_DataCenter = dataCenter;
        }

        /// <summary>
        /// Only video-profile replies are handled; every other command is ignored.
        /// </summary>
        public void OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.GET_VIDEO_PROFILES:
                    SetVideoInfoToCameraInfoForm(ResObj.m_lstData);
                    break;
            }
        }

        public void SetRequest(CommonLib.IManager.DeleRequest Send_Request)
        {
            Del_Request = Send_Request;
        }

        /// <summary>
        /// Accepts Camera and any subclass of it. The ref argument is left untouched when nothing
        /// matches.
        /// </summary>
        public bool Search_CameraInfo(Guid Camid, ref Camera cam)
        {
            var ch = m_DataCenter.GetChannel(Camid);

            if (ch != null && ch is Camera)
            {
                cam = (Camera)ch;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike Search_CameraInfo, this needs the exact Recorder type, so a subclass of Recorder
        /// is rejected.
        /// </summary>
        public bool Search_DeviceInfo(Guid Devid, ref Recorder recorder)
        {
            var ch = m_DataCenter.GetChannel(Devid);

            if (ch != null && ch.GetType() == typeof(Recorder))
            {
                recorder = (Recorder)ch;
                return true;
            }
            return false;
        }

        public void SetXScreenHandle(List<XScreenCtrl.XScreen> Xs)
        {
            Ref_lstscreen = Xs;
        }

        /// <summary>
        /// The owned forms are disposed whatever the disposing flag is, before the base control
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_CamerainfoForm != null)
            {
                m_CamerainfoForm.Dispose();
                m_CamerainfoForm = null;
            }

            if (m_DeviceinfoForm != null)
            {
                m_DeviceinfoForm.Dispose();
                m_DeviceinfoForm = null;
            }

            if (m_FileInfoForm != null)
            {
                m_FileInfoForm.Dispose();
                m_FileInfoForm = null;
            }

            base.Dispose(disposing);
        }

        #region Get EntityResolution=====
        /// <summary>
        /// Asks for the first detail entity of the camera's live-video stream. It returns null when
        /// the reply list comes back empty.
        /// </summary>
        private CommonLib.Channels.Entities.BaseEntity Req_GetEntity(Camera cam)
        {
            CommonLib.RequestObj _Req_GetEntity = new CommonLib.RequestObj();
            _Req_GetEntity.m_nCommand = CommonLib.REQ_TYPE.GET_FIRST_ENTITY_DETAIL_USE_STREAM_TYPE;

            Guid entityUuid = Guid.Empty;
            entityUuid = cam.GetEntityUuid(CommonLib.Channels.Entities.ENTITY_TYPE.LIVE_VIDEO);

            var EntityParm = new CommonLib.Channels.Entities.LiveVideoEntity(entityUuid);

            // The constructor already receives entityUuid, and this sets it again.
            EntityParm.Uuid = entityUuid; //CameraUuid

            _Req_GetEntity.m_lstData.Add(EntityParm);
            // The call must fill m_lstData with the reply before returning, because the list is
            // read straight after.
            Del_Request(ref _Req_GetEntity);

            if (_Req_GetEntity.m_lstData.Count == 0) return null;

            return (CommonLib.Channels.Entities.BaseEntity)_Req_GetEntity.m_lstData[0];

        }
        #endregion=======================

        /// <summary>
        /// Shows a camera window when _camid is a camera, a recorder window when it is a recorder,
        /// and otherwise a file window for the playback reader in args.
        /// </summary>
        public void ShowProperites(
                Guid _camid,
                XScreenCtrl.MenuEventArgs args,
                Screen locatedScreen)
        {
            XScreenCtrl.XScreen[] screens = null;

            // The copy is taken under the same lock ScreenRecord uses, so the list is not held
            // while forms open.
            lock (Ref_lstscreen)
            {
                if (Ref_lstscreen.Count == 0) return;

                screens = new XScreenCtrl.XScreen[Ref_lstscreen.Count];
                Ref_lstscreen.CopyTo(screens);
            }

            // Unreachable: the early return inside the lock handles an empty list, and screens is
            // otherwise always assigned.
            if (screens == null) return;

            Camera cam = new Camera(Guid.Empty, Guid.Empty);
            Recorder recorder = new Recorder(Guid.Empty, Guid.Empty, RECORDER_TYPE.UNKNOWN);

            var ret_cam = false;
            var ret_rec = false;
            var isShowName2 = false;

            SystemInfo _SysInfo = m_DataCenter.SysInfo;
            if (_SysInfo != null) { isShowName2 = _SysInfo.m_bViewCamName2; }

            ret_cam = Search_CameraInfo(_camid, ref cam);

            if (ret_cam)
            {
                CommonLib.Channels.Entities.BaseEntity EntityResolution = null;

                // Stream-resolution details are requested only for the MAN_030 type; for every
                // other type EntityResolution stays null.
                if (m_mantype == MAN_TYPE.MAN_030)
                {
                    EntityResolution = Req_GetEntity(cam);
                }

                // Looks up the camera's parent recorder so its details can appear in the camera
                // window.
                ret_rec = Search_DeviceInfo(cam.ParentUuid, ref recorder);

                for (int i = 0; i < screens.Length; i++)
                {
                    if (screens[i].bSelectedScreen)
                    {
                        Tile_info = screens[i].GetTileStatusFromCamUID(cam.Uuid);
                    }
                }

                // Form reuse follows three cases. No form yet: create and show it. Form alive:
                // bring it forward and refill it with the new camera. Handle gone, for example
                // after the user closed it: dispose it and build a fresh one.
                if (m_CamerainfoForm == null)
                {
                    m_CamerainfoForm = new CameraInfoForm(recorder, cam, Tile_info, locatedScreen, EntityResolution);
                    m_CamerainfoForm.bViewName2 = isShowName2;
                    m_CamerainfoForm.TopMost = true;
                    m_CamerainfoForm.Show();
                }
                else if (m_CamerainfoForm.IsHandleCreated)
                {
                    m_CamerainfoForm.Activate();
                    m_CamerainfoForm.bViewName2 = isShowName2;
                    m_CamerainfoForm.FillInfoList(recorder, cam, Tile_info, EntityResolution);
                }
                else
                {
                    m_CamerainfoForm.Dispose();
                    m_CamerainfoForm = null;
                    m_CamerainfoForm = new CameraInfoForm(recorder, cam, Tile_info, locatedScreen, EntityResolution);
                    m_CamerainfoForm.bViewName2 = isShowName2;
                    m_CamerainfoForm.TopMost = true;
                    m_CamerainfoForm.Show();
                }

            }
            else if (!Search_CameraInfo(_camid, ref cam))
            {
                // The id is not a camera, so it is tried as a recorder.
                ret_rec = Search_DeviceInfo(_camid, ref recorder);
                if (ret_rec)
                {
                    if (m_DeviceinfoForm == null)
                    {
                        m_DeviceinfoForm = new DeviceInfoForm(recorder, locatedScreen);
                        m_DeviceinfoForm.bViewName2 = isShowName2;
                        m_DeviceinfoForm.TopMost = true;
                        m_DeviceinfoForm.Show();
                    }
                    else if (m_DeviceinfoForm.IsHandleCreated)
                    {
                        m_DeviceinfoForm.Activate();
                        m_DeviceinfoForm.bViewName2 = isShowName2;
                        m_DeviceinfoForm.FillInfoList(recorder);
                    }
                    else
                    {
                        m_DeviceinfoForm.Dispose();
                        m_DeviceinfoForm = null;
                        m_DeviceinfoForm = new DeviceInfoForm(recorder, locatedScreen);
                        m_DeviceinfoForm.bViewName2 = isShowName2;
                        m_DeviceinfoForm.TopMost = true;
                        m_DeviceinfoForm.Show();
                    }
                }

            }

            // Reached with neither flag set only when the id matched nothing. The file window then
            // needs a playback reader in the menu arguments.
            if (!ret_cam && !ret_rec)
            {
                if (args.m_PbReader != null)
                {
                    for (int i = 0; i < screens.Length; i++)
                    {
                        if (screens[i].bSelectedScreen)
                        {
                            Tile_info = screens[i].GetTileStatusFromCamUID(args.m_PbReader.CamUuid);
                        }
                    }

                    if (m_FileInfoForm == null)
                    {
                        m_FileInfoForm = new FileInfoForm(args.m_PbReader, locatedScreen, Tile_info);
                        m_FileInfoForm.TopMost = true;
                        m_FileInfoForm.Show();
                    }
                    else if (m_FileInfoForm.IsHandleCreated)
                    {
                        m_FileInfoForm.Activate();
                        m_FileInfoForm.FillInfoList(args.m_PbReader, Tile_info);
                    }
                    else
                    {
                        m_FileInfoForm.Dispose();
                        m_FileInfoForm = null;
                        m_FileInfoForm = new FileInfoForm(args.m_PbReader, locatedScreen, Tile_info);
                        m_FileInfoForm.TopMost = true;
                        m_FileInfoForm.Show();
                    }
                }
            }
        }

        private void SetVideoInfoToCameraInfoForm(List<BaseObj> lstData)
        {
            // Only the first element is examined, and it must be exactly VideoProfile, not a
            // subclass.
            if ( (lstData.Count > 0) && (lstData[0].GetType() == typeof(CommonLib.Control.VideoProfile)) )
            {
                CommonLib.Control.VideoProfile videoProfile = (CommonLib.Control.VideoProfile)lstData[0];

                // Skips replies that arrive after the camera window was closed or before it was
                // created.
                if ( (m_CamerainfoForm != null) && m_CamerainfoForm.IsHandleCreated)
                {
                    for (int i = 0; i < videoProfile.m_lstProfile.Count; i++)
                    {
                    }
                }
            }
        }

    }
}
