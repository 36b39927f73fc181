/*
 * Keeps one PanoramaImageGenerator per panorama camera Uuid and coordinates it with the server
 * through the DeleRequest delegate given to the constructor. MediaOpen creates and registers a
 * generator, and MediaClose unsubscribes its box cameras and disposes it. Answers arrive in
 * OnResponse and OnEvent and form a chain: a successful subscribe stores the panorama media id and
 * asks for assign info. Assign info with more than one camera asks for map info. Map info is
 * applied by stopping the generator's media thread, unsubscribing the box cameras, setting the
 * map, resubscribing and restarting the thread when the generator is valid. MakePanoMap builds a
 * map on a worker thread and sends its path to the server, whose PANORAMA_PANOMAP answer or event
 * is applied the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.IO;
using static PanoramaView.Decoder;

using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using CommonLib.IManager;



namespace PanoramaView
{
    public class PanoramaViewMediator
    {
        /// <summary>
        /// The dictionary starts empty and is filled only by MediaOpen; every later handler looks
        /// generators up in it by panorama camera Uuid.
        /// </summary>
        public PanoramaViewMediator(UInt32 screenId, DeleRequest deleRequest)
        {
            m_nScreenId = screenId;
            Request = deleRequest;
            m_dicPanoramaImageGenerator = new Dictionary<Guid, PanoramaImageGenerator>();
        }


        /// <summary>
        /// 파노라마 카메라 미디어 On
        /// </summary>
        /// <param name="reqObj"></param>
        /// <param name="nFrameRate"></param>
        /// <param name="deleGetImageDevideValue"></param>
        public void MediaOpen(RequestObj reqObj, uint nFrameRate, DeleGetImageDevideValue deleGetImageDevideValue)
        {
            // Only the first element of m_lstData is examined; if it is not a MediaReq, no
            // generator is created and no request is sent.
            MediaReq mediaReq = reqObj.m_lstData[0] as MediaReq;
            if (mediaReq != null)
            {
                // The generator gets the caller's D_OnMedia callback, so panorama frames go back
                // to the requester, together with the tile, screen, camera ids, profile type and
                // the divide-value delegate.
                PanoramaImageGenerator panoramaImageGenerator = new PanoramaImageGenerator(mediaReq.D_OnMedia, mediaReq.m_nTileID, m_nScreenId, mediaReq.Uuid, mediaReq.ParentUuid, mediaReq.m_nProfileType, deleGetImageDevideValue);
                panoramaImageGenerator.m_nFrameRate = nFrameRate;

                // Dictionary.Add throws ArgumentException when a generator for this Uuid is
                // already registered, and then the request below is not sent.
                m_dicPanoramaImageGenerator.Add(mediaReq.Uuid, panoramaImageGenerator);
                // The generator is registered before the request is sent, so a response for this
                // Uuid handled in OnResponse can find it and store the panorama media id.
                Request(ref reqObj);
            }
        }

        /// <summary>
        /// 파노라마 카메라 미디어 Off
        /// </summary>
        /// <param name="reqObj"></param>
        public void MediaClose(RequestObj reqObj)
        {
            MediaReq mediaReq = reqObj.m_lstData[0] as MediaReq;
            if (mediaReq != null)
            {
                // The close request goes first, and box cameras are unsubscribed while the
                // generator is still in the dictionary, because MediaOpenOrCloseForBoxCamera finds
                // it only there; removing it earlier would leave the box subscriptions open.
                Request(ref reqObj);
                MediaOpenOrCloseForBoxCamera(mediaReq.Uuid, false);
                if (m_dicPanoramaImageGenerator.ContainsKey(mediaReq.Uuid))
                {
                    // Dispose runs before Remove, while the generator can still be reached through
                    // the dictionary.
                    m_dicPanoramaImageGenerator[mediaReq.Uuid].Dispose();
                    m_dicPanoramaImageGenerator.Remove(mediaReq.Uuid);
                }

            }
        }

        /// <summary>
        /// 파노라마 Assign 정보 요청
        /// </summary>
        public void RequestPanoramaAssignInfo(Guid nUID, Guid nParentUID)
        {
            // Only the two ids are filled in; the server's answer is handled in the
            // GET_PANORAMA_ASSIGN_INFO case of OnResponse.
            PanoramaAssignInfo panoramaAssignInfo = new PanoramaAssignInfo();
            panoramaAssignInfo.Uuid = nUID;
            panoramaAssignInfo.ParentUuid = nParentUID;

            RequestObj reqObj = new RequestObj(REQ_TYPE.GET_PANORAMA_ASSIGN_INFO);
            reqObj.m_lstData.Add(panoramaAssignInfo);
            Request(ref reqObj);
        }

        /// <summary>
        /// 파노라마 Map 정보 요청
        /// </summary>
        public void RequestPanoramaMapInfo(Guid panoCamUid, Guid panoCamParentUid)
        {
            PanoramaMapInfo panoramaMapInfo = new PanoramaMapInfo();
            panoramaMapInfo.Uuid = panoCamUid;
            panoramaMapInfo.ParentUuid = panoCamParentUid;

            // The map file path becomes <DB path>\LivePanoMap\<panorama camera Guid>.txt, with the
            // LivePanoMap folder created if it is missing, so each panorama camera has its own map
            // file.
            string strMapFilePath = CommUtil.GetDBPath() + "\\LivePanoMap";
            if (!System.IO.Directory.Exists(strMapFilePath))
                System.IO.Directory.CreateDirectory(strMapFilePath);
            strMapFilePath = strMapFilePath + "\\" + panoCamUid.ToString() + ".txt";
            panoramaMapInfo.m_strMapFilePath = strMapFilePath;

            RequestObj reqObj = new RequestObj(REQ_TYPE.GET_PANORAMA_MAP_INFO);
            reqObj.m_lstData.Add(panoramaMapInfo);
            Request(ref reqObj);
        }

        /// <summary>
        /// Box 카메라 미디어 ON/OFF
        /// </summary>
        public void MediaOpenOrCloseForBoxCamera(Guid nPanoCamUid, bool bMediaOpen)
        {
            // Unknown panorama Uuids are ignored, so calling this for a closed or never-opened
            // camera does nothing.
            if (m_dicPanoramaImageGenerator.ContainsKey(nPanoCamUid))
            {
                PanoramaImageGenerator panorama = m_dicPanoramaImageGenerator[nPanoCamUid];
                // One subscribe or unsubscribe request is sent for each box camera listed in the
                // generator's m_lstBoxCamUid, in list order.
                foreach (PanoramaAssignInfo.PanoramaAssignCamInfo camInfo in panorama.m_lstBoxCamUid)
                {
                    MediaReq mediaReq = new MediaReq();
                    // The box camera requests use the panorama screen id times 100; for example
                    // screen 3 sends requests with screen id 300.
                    mediaReq.m_nScreenID = panorama.m_nScreenId * 100;
                    mediaReq.m_nTileID = panorama.m_nTileId;
                    mediaReq.m_nStreamType = STREAM_TYPE.SUBSTREAM;
                    mediaReq.Uuid = camInfo.m_BoxCamUuid;
                    mediaReq.ParentUuid = camInfo.m_BoxCamParentUuid;
                    // The profile type is read from the generator when each request is built, so
                    // values changed on the generator before a resubscribe take effect here.
                    mediaReq.m_nProfileType = panorama.m_nProfileType;
                    // Every box camera's media is delivered to the same generator's OnMedia, so
                    // frames from all box cameras in the panorama reach one generator.
                    mediaReq.D_OnMedia += panorama.OnMedia;

                    RequestObj reqObj = new RequestObj();
                    reqObj.m_nScreenID = mediaReq.m_nScreenID;
                    if (bMediaOpen)
                    {
                        reqObj.m_nCommand = REQ_TYPE.MEDIA_SUBSCRIBE;
                    }
                    else
                    {
                        reqObj.m_nCommand = REQ_TYPE.MEDIA_UNSUBSCRIBE;
                        // For an unsubscribe, the media id recorded at subscribe time is sent
                        // back; if none was recorded, the fresh MediaReq's default m_nMediaID is
                        // sent, and Remove is a no-op.
                        if (panorama.m_dicMediaId.ContainsKey(mediaReq.Uuid))
                        {
                            mediaReq.m_nMediaID = panorama.m_dicMediaId[mediaReq.Uuid];
                        }
                        panorama.m_dicMediaId.Remove(mediaReq.Uuid);
                    }

                    reqObj.m_lstData.Add(mediaReq);
                    Request(ref reqObj);

                    // The media id is read after Request returns, so the stored value is whatever
                    // Request left in mediaReq; Add throws if the same box Uuid is already
                    // recorded, for example when it is listed twice.
                    if(bMediaOpen)
                        panorama.m_dicMediaId.Add(mediaReq.Uuid, mediaReq.m_nMediaID);

                }

                //Media Open 일 경우 디코딩 쓰레드 실행 명령
                if (bMediaOpen)
                {
                    // After starting the decoding thread, m_dicBuffer is polled under its lock
                    // every 100 ms until no entry is null. The loop breaks after 101 sleeps, about
                    // 10 seconds, without reporting a timeout, and it sleeps at least once even
                    // when every buffer is already filled. The calling thread is blocked for that
                    // time.
                    panorama.RunDecodingThread();
                    int iCount = 0;
                    bool bWaiting = true;
                    while (bWaiting)
                    {
                        lock (panorama.m_dicBuffer)
                        {
                            bWaiting = panorama.m_dicBuffer.Any(p => p.Value == null);
                        }
                        Thread.Sleep(100);
                        iCount++;
                        if (iCount > 100)
                            break;
                    }
                }
                else
                    panorama.StopDecodingThread();

            }
        }

        /// <summary>
        /// Responses with any result code other than NO_ERROR are ignored entirely, so a failed
        /// step ends the request chain silently.
        /// </summary>
        public void OnResponse(RequestObj resObj)
        {
            if (resObj.m_nResCode == RES_CODE.NO_ERROR)
            {
                switch (resObj.m_nCommand)
                {
                    case REQ_TYPE.MEDIA_SUBSCRIBE:
                        // Only the first data element is examined; responses for Uuids without a
                        // generator, such as box camera subscriptions, fall through.
                        MediaReq mediaReq = resObj.m_lstData[0] as MediaReq;
                        if (mediaReq != null)
                        {
                            if (m_dicPanoramaImageGenerator.ContainsKey(mediaReq.Uuid))
                            {
                                // The panorama media id is stored before assign info is requested,
                                // which is the next link in the open chain.
                                m_dicPanoramaImageGenerator[mediaReq.Uuid].m_nPanoCamMediaId = mediaReq.m_nMediaID;
                                RequestPanoramaAssignInfo(mediaReq.Uuid, mediaReq.ParentUuid);
                            }
                        }

                        break;
                    case REQ_TYPE.GET_PANORAMA_ASSIGN_INFO:
                        if(resObj.m_lstData[0] as PanoramaAssignInfo != null)
                        {
                            PanoramaAssignInfo panoramaAssignInfo = resObj.m_lstData[0] as PanoramaAssignInfo;
                            // Assign info is stored on the generator first; a map is requested
                            // only when more than one camera is assigned, so with zero or one
                            // camera the chain stops here.
                            if (m_dicPanoramaImageGenerator.ContainsKey(panoramaAssignInfo.Uuid))
                            {
                                //파노라마 Assign 정보 저장, Grid UI Size 계산
                                m_dicPanoramaImageGenerator[panoramaAssignInfo.Uuid].SetPanoramaAssignInfo(panoramaAssignInfo);

                                //PanoramaImageGenerator 멤버에 저장하고 카메라 2개 이상일 경우 Map 정보 요청
                                if (panoramaAssignInfo.m_lstPanoramaAssignCamInfo.Count > 1)
                                    RequestPanoramaMapInfo(panoramaAssignInfo.Uuid, panoramaAssignInfo.ParentUuid);
                            }
                        }


                        break;
                    case REQ_TYPE.GET_PANORAMA_MAP_INFO:
                        if (resObj.m_lstData[0] as PanoramaMapInfo != null)
                        {
                            PanoramaMapInfo panoramaMapInfo = resObj.m_lstData[0] as PanoramaMapInfo;
                            if (m_dicPanoramaImageGenerator.ContainsKey(panoramaMapInfo.Uuid))
                            {
                                PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[panoramaMapInfo.Uuid];
                                // The order is needed: the image thread stops before box streams
                                // are torn down, the map is applied with no box streams open, and
                                // the boxes are resubscribed afterwards. Unlike the other
                                // handlers, this case resubscribes without checking the box count.
                                panoramaImageGenerator.StopOnMediaThread();

                                //Pano Map 설정 전에 박스 연결 해제
                                MediaOpenOrCloseForBoxCamera(panoramaMapInfo.Uuid, false);

                                //Pano Map 설정
                                panoramaImageGenerator.SetPanoramaMapInfo(panoramaMapInfo);

                                //Pano Map 설정 후에 박스 연결 설정
                                MediaOpenOrCloseForBoxCamera(panoramaMapInfo.Uuid, true);

                                // m_bIsValid is read after SetPanoramaMapInfo, so the thread
                                // restarts only when the applied map leaves the generator valid.
                                if (panoramaImageGenerator.m_bIsValid)
                                {
                                    panoramaImageGenerator.RunOnMediaThread();
                                }
                            }
                        }
                        break;
                    case REQ_TYPE.GET_BOXES_INFO:
                        //GET_CHANNEL 명령에 대한 응답
                        if (resObj.m_lstData.Count > 0)
                        {
                            // Each returned Camera whose sub type is PANORAMA_CAM and has a
                            // generator is reapplied. Such a camera is expected to be a
                            // PanoramaCamera; otherwise the cast below throws
                            // InvalidCastException.
                            foreach (BaseObj obj in resObj.m_lstData)
                            {
                                Camera camInfo = obj as Camera;
                                if (camInfo != null && ((BaseChannel)camInfo).ChannelSubType == CHANNEL_SUB_TYPE.PANORAMA_CAM)
                                {
                                    if (m_dicPanoramaImageGenerator.ContainsKey(camInfo.Uuid))
                                    {
                                        PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[camInfo.Uuid];
                                        panoramaImageGenerator.StopOnMediaThread();
                                        //Pano Map 설정 전에 박스 연결 해제
                                        MediaOpenOrCloseForBoxCamera(camInfo.Uuid, false);

                                        //Update된 Pano Cam 설정정보 반영
                                        panoramaImageGenerator.m_nFrameRate = ((PanoramaCamera)camInfo).m_nFrameRate;
                                        // Frame rate and profile are changed while the box streams
                                        // are closed, so the resubscribe below builds its requests
                                        // with the new profile type.
                                        panoramaImageGenerator.m_nProfileType = ((PanoramaCamera)camInfo).m_nProfileType;

                                        //Pano Map 설정 후에 박스 연결 설정
                                        if (panoramaImageGenerator.m_lstBoxCamUid.Count > 1)
                                            MediaOpenOrCloseForBoxCamera(camInfo.Uuid, true);

                                        // The map is not touched here, so validity still reflects
                                        // the map already applied.
                                        if (panoramaImageGenerator.m_bIsValid)
                                        {
                                            panoramaImageGenerator.RunOnMediaThread();
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    case REQ_TYPE.ADD_BOX_CAM_TO_A_PANORAMA:
                        // The first data element carries the panorama Uuid and the box cameras to
                        // add; UpdatePanoramaAssignInfo invalidates the current map afterwards.
                        PanoramaAssignInfo panoAssignInfoToAdd = resObj.m_lstData[0] as PanoramaAssignInfo;
                        if (panoAssignInfoToAdd != null)
                        {
                            UpdatePanoramaAssignInfo(panoAssignInfoToAdd, true);
                        }
                        break;

                    case REQ_TYPE.DELETE_BOX_CAM_FROM_A_PANORAMA:
                        // Same as the add case, but the listed box cameras are removed from the
                        // generator.
                        PanoramaAssignInfo panoAssignInfoToDelete = resObj.m_lstData[0] as PanoramaAssignInfo;
                        if (panoAssignInfoToDelete != null)
                        {
                            UpdatePanoramaAssignInfo(panoAssignInfoToDelete, false);
                        }
                        break;

                    case REQ_TYPE.PANORAMA_PANOMAP:
                        //파노라마 지도가 만들어진 후 서버로 보내진 지도 정보를 Response로 받아 파노라마 지도를 새로 설정함
                        PanoramaMapInfo panoramaMapInfoInPanno = resObj.m_lstData[0] as PanoramaMapInfo;
                        // Unlike GET_PANORAMA_MAP_INFO, the new map is applied without closing and
                        // reopening the box camera streams, since the box list is unchanged.
                        if (panoramaMapInfoInPanno != null && m_dicPanoramaImageGenerator.ContainsKey(panoramaMapInfoInPanno.Uuid))
                        {
                            PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[panoramaMapInfoInPanno.Uuid];
                            panoramaImageGenerator.StopOnMediaThread();
                            panoramaImageGenerator.SetPanoramaMapInfo(panoramaMapInfoInPanno);

                            if (panoramaImageGenerator.m_bIsValid)
                            {
                                panoramaImageGenerator.RunOnMediaThread();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Events carry no result code and are handled without the success check that OnResponse
        /// applies.
        /// </summary>
        public void OnEvent(EventObj evtObj)
        {
            switch (evtObj.m_nCommand)
            {
                case EVENT_TYPE.ENT_CHANNEL_UPDATED:
                    //채널 정보가 갱신되었을 경우. 보통 MPZ의 디코딩에 실패하면 이벤트 발생함
                    if (evtObj.m_lstData.Count > 0)
                    {
                        foreach (BaseObj obj in evtObj.m_lstData)
                        {
                            // Handled the same way as the GET_BOXES_INFO response: settings are
                            // copied from the PanoramaCamera while box streams are closed, and the
                            // boxes are resubscribed only when two or more are assigned.
                            Camera camInfo = obj as Camera;
                            if (camInfo != null && ((BaseChannel)camInfo).ChannelSubType == CHANNEL_SUB_TYPE.PANORAMA_CAM)
                            {
                                if (m_dicPanoramaImageGenerator.ContainsKey(camInfo.Uuid))
                                {
                                    PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[camInfo.Uuid];
                                    panoramaImageGenerator.StopOnMediaThread();
                                    //Pano Map 설정 전에 박스 연결 해제
                                    MediaOpenOrCloseForBoxCamera(camInfo.Uuid, false);

                                    //Update된 Pano Cam 설정정보 반영
                                    panoramaImageGenerator.m_nFrameRate = ((PanoramaCamera)camInfo).m_nFrameRate;
                                    panoramaImageGenerator.m_nProfileType = ((PanoramaCamera)camInfo).m_nProfileType;

                                    //Pano Map 설정 후에 박스 연결 설정
                                    if (panoramaImageGenerator.m_lstBoxCamUid.Count > 1)
                                        MediaOpenOrCloseForBoxCamera(camInfo.Uuid, true);

                                    if (panoramaImageGenerator.m_bIsValid)
                                    {
                                        panoramaImageGenerator.RunOnMediaThread();
                                    }
                                }
                            }
                        }
                    }
                    break;
                case EVENT_TYPE.ENT_CHANNEL_REMOVED:
                    //채널이 삭제되었을 경우, 삭제된 채널에 해당하는 카메라가 가상카메라에 속해있는지 파악하여 Assign 정보 갱신해줄 것
                    if (evtObj.m_lstData.Count > 0)
                    {
                        // For each generator, an assign info is built that lists only the removed
                        // cameras that are among its boxes. For example, with boxes A, B and C and
                        // an event removing B and X, the list holds only B and a delete update
                        // runs. Generators with no match are left untouched.
                        foreach(KeyValuePair<Guid, PanoramaImageGenerator> kv in m_dicPanoramaImageGenerator)
                        {
                            if (kv.Value != null)
                            {
                                PanoramaAssignInfo panoramaAssignInfo = new PanoramaAssignInfo();
                                panoramaAssignInfo.Uuid = kv.Value.m_nPanoCamUuid;
                                panoramaAssignInfo.ParentUuid = kv.Value.m_nPanoDeviceUuid;
                                foreach (BaseObj obj in evtObj.m_lstData)
                                {
                                    Camera camInfo = obj as Camera;
                                    if (camInfo != null)
                                    {
                                        // Box cameras are matched on Uuid alone; the parent Uuid
                                        // is copied from the event camera.
                                        if (kv.Value.m_lstBoxCamUid.Exists(bc => bc.m_BoxCamUuid == camInfo.Uuid))
                                        {
                                            PanoramaAssignInfo.PanoramaAssignCamInfo cam = new PanoramaAssignInfo.PanoramaAssignCamInfo();
                                            cam.m_BoxCamUuid = camInfo.Uuid;
                                            cam.m_BoxCamParentUuid = camInfo.ParentUuid;
                                            panoramaAssignInfo.m_lstPanoramaAssignCamInfo.Add(cam);
                                        }
                                    }
                                }
                                if (panoramaAssignInfo.m_lstPanoramaAssignCamInfo.Count > 0)
                                    UpdatePanoramaAssignInfo(panoramaAssignInfo, false);
                            }
                        }
                    }
                    break;
                case EVENT_TYPE.ENT_ADD_BOX_CAM_TO_A_PANORAMA:
                    // Only the first data element is read; a payload that is not a
                    // PanoramaAssignInfo is ignored.
                    PanoramaAssignInfo panoAssignInfoToAdd = evtObj.m_lstData[0] as PanoramaAssignInfo;
                    if (panoAssignInfoToAdd != null)
                    {
                        UpdatePanoramaAssignInfo(panoAssignInfoToAdd, true);
                    }
                    break;

                case EVENT_TYPE.ENT_DELETE_BOX_CAM_FROM_A_PANORAMA:
                    PanoramaAssignInfo panoAssignInfoToDelete = evtObj.m_lstData[0] as PanoramaAssignInfo;
                    if (panoAssignInfoToDelete != null)
                    {
                        UpdatePanoramaAssignInfo(panoAssignInfoToDelete, false);
                    }
                    break;

                case EVENT_TYPE.ENT_PANORAMA_PANOMAP:
                    //파노라마 지도가 만들어진 후 서버로 보내진 지도 정보를 Event Service 로 받아 파노라마 지도를 새로 설정함
                    //즉, 파노라마 지도는 클라이언트에서만 Event를 받아 만드는것이고 서버의 매핑 테이블에는 고치지 않음
                    //server의 event service는 모든 Client에게 메시지를 뿌림
                    PanoramaMapInfo panoramaMapInfoInPanno = evtObj.m_lstData[0] as PanoramaMapInfo;
                    // The map is applied only to a generator open on this client; box streams are
                    // left as they are, as in the matching response case.
                    if (panoramaMapInfoInPanno != null && m_dicPanoramaImageGenerator.ContainsKey(panoramaMapInfoInPanno.Uuid))
                    {
                        PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[panoramaMapInfoInPanno.Uuid];
                        panoramaImageGenerator.StopOnMediaThread();
                        panoramaImageGenerator.SetPanoramaMapInfo(panoramaMapInfoInPanno);

                        if (panoramaImageGenerator.m_bIsValid)
                        {
                            panoramaImageGenerator.RunOnMediaThread();
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// assign 정보를 갱신해준다.
        /// </summary>
        /// <param name="bAdded">true면 add, false면 delete</param>
        private void UpdatePanoramaAssignInfo(PanoramaAssignInfo assignInfo, bool bAdded)
        {
            // Unknown panorama Uuids are ignored. Box streams are closed before the add or delete,
            // using the old box list, so a removed box is still unsubscribed and its recorded
            // media id is dropped; deleting first would leave that stream open. After the change,
            // boxes are resubscribed only when two or more remain.
            if (m_dicPanoramaImageGenerator.ContainsKey(assignInfo.Uuid))
            {
                PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[assignInfo.Uuid];
                panoramaImageGenerator.StopOnMediaThread();

                //Pano Map 설정 전에 박스 연결 해제
                MediaOpenOrCloseForBoxCamera(assignInfo.Uuid, false);

                //Pano Cam 설정정보 반영
                if (bAdded)
                    panoramaImageGenerator.AddPanoramaAssignInfo(assignInfo);
                else
                    panoramaImageGenerator.DeletePanoramaAssignInfo(assignInfo);

                //Pano Map 설정 후에 박스 연결 설정
                if (panoramaImageGenerator.m_lstBoxCamUid.Count > 1)
                    MediaOpenOrCloseForBoxCamera(assignInfo.Uuid, true);

                // The current map no longer matches the box list, so an invalid map with an empty
                // path is applied. The media thread is not restarted here; in the handlers shown,
                // only later map handling that leaves the generator valid restarts it.
                PanoramaMapInfo panoramaMapInfo = new PanoramaMapInfo();
                panoramaMapInfo.Uuid = assignInfo.Uuid;
                panoramaMapInfo.ParentUuid = assignInfo.ParentUuid;
                panoramaMapInfo.m_bIsValid = false;
                panoramaMapInfo.m_strMapFilePath = string.Empty;

                panoramaImageGenerator.SetPanoramaMapInfo(panoramaMapInfo);
            }
        }

        /// <summary>
        /// 파노라마 지도를 만드는 함수
        /// 만든 후에는 다른 Client들에게 전송하고 서버에도 전송
        /// </summary>
        /// <param name="nPanoCamUid"></param>
        public void MakePanoMap(Guid nPanoCamUid)
        {
            // A new thread is started for each call and the method returns at once, so the map
            // result arrives later through the PANORAMA_PANOMAP response or event.
            Thread panoMapThread = new Thread(new ParameterizedThreadStart(DoMakePanoMap));
            panoMapThread.Start(nPanoCamUid);
        }

        /// <summary>
        /// The argument must be a boxed Guid, or the cast throws. With fewer than two boxes the
        /// method returns before stopping anything.
        /// </summary>
        public void DoMakePanoMap(object nPanoCamUuid)
        {
            if (m_dicPanoramaImageGenerator.ContainsKey((Guid)nPanoCamUuid))
            {
                PanoramaImageGenerator panoramaImageGenerator = m_dicPanoramaImageGenerator[(Guid)nPanoCamUuid];
                if (panoramaImageGenerator.m_lstBoxCamUid.Count < 2)
                    return;

                //Pano Image생성 쓰레드 잠시 중단 후
                panoramaImageGenerator.StopOnMediaThread();
                //파노라마 지도를 만듦
                string strFilePath = panoramaImageGenerator.MakePanoMap();
                // When MakePanoMap returns an empty path, nothing is sent to the server and only
                // the restart below runs.
                if (strFilePath != string.Empty)
                {
                    // 서버 및 클라이언트들과 동기를 맞추기 위해 서버로 지도 파일 경로를 보냄
                    PanoramaMapInfo panoramaMapInfo = new PanoramaMapInfo();
                    // The map is sent as valid with its file path; the server's PANORAMA_PANOMAP
                    // answer is applied in OnResponse, and other clients receive it as
                    // ENT_PANORAMA_PANOMAP.
                    panoramaMapInfo.m_bIsValid = true;
                    panoramaMapInfo.Uuid = (Guid)nPanoCamUuid;
                    panoramaMapInfo.ParentUuid = panoramaImageGenerator.m_nPanoDeviceUuid;
                    panoramaMapInfo.m_strMapFilePath = strFilePath;

                    RequestObj reqObj = new RequestObj(REQ_TYPE.PANORAMA_PANOMAP);
                    reqObj.m_lstData.Add(panoramaMapInfo);
                    Request(ref reqObj);
                }

                //Pano Image생성 쓰레드 다시 시작
                if (panoramaImageGenerator.m_bIsValid)
                {
                    // The thread is restarted whether or not a map was sent, based on the
                    // generator's current validity.
                    panoramaImageGenerator.RunOnMediaThread();
                }
            }
        }


        /// <summary>
        /// Screen id of this mediator, given to every generator it creates.
        /// </summary>
        private UInt32 m_nScreenId;
        /// <summary>
        /// All requests to the server go through this delegate, and reqObj is passed by reference.
        /// </summary>
        DeleRequest Request;
        /// <summary>
        /// Generators keyed by panorama camera Uuid. Entries are added in MediaOpen and removed in
        /// MediaClose; every handler reads them.
        /// </summary>
        Dictionary<Guid, PanoramaImageGenerator> m_dicPanoramaImageGenerator;
    }
}
