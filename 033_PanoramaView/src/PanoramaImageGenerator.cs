/*
 * Builds one panoramic video stream from the live video of two or more sources and passes it to a
 * tile callback. OnMedia keeps only the video frames of each incoming MediaObj and queues them in
 * a per-source list, and each source has a Decoder thread that is given that list and a reference
 * to the shared m_dicBuffer. A single composing thread takes the newest frame of every source from
 * m_dicBuffer, rescales the stitching map when a source's frame size changes, and asks the
 * LivePanoramaInstance engine for a stitched image. It then paces that image to m_nFrameRate and
 * delivers it. The lock on m_dicBuffer guards the source list and all per-source dictionaries,
 * every engine call locks m_LivePanoInst, and failures are sent as a MediaObj for the panorama
 * camera that carries only a result code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using LogLib;
using LivePanoramaManaged;



namespace PanoramaView
{
    public class PanoramaImageGenerator : IDisposable
    {
        /// <summary>
        /// Serialises starting and stopping of the composing thread so that two callers cannot both
        /// create or tear down m_OnMediaThread.
        /// </summary>
        private object m_OnMediaThreadLocker = new object();        
        /// <summary>
        /// Guards m_lstDecodingThread and the running flags of the decoders while decoding threads
        /// are started or stopped.
        /// </summary>
        public object m_DecodingThreadLocker = new object();        
        private LivePanoramaManaged.LivePanoramaInstance m_LivePanoInst;
        private CommonLib.IManager.DeleOnMedia OnMediaForTile;
        private bool m_bOnMediaThreadRunning;
        /// <summary>
        /// GetTickCount value taken when the last panorama frame was delivered; the composing loop
        /// measures the frame interval from it.
        /// </summary>
        private uint m_tCurrentRenderTime;
        private Thread m_OnMediaThread;
        /// <summary>
        /// Stays null until RunDecodingThread first runs, and holds one thread per decoder;
        /// ResetBuffer reads its count to decide whether to restart decoding.
        /// </summary>
        private List<Thread> m_lstDecodingThread;
        public Dictionary<Guid, MediaObj> m_dicBuffer; // 디퓨전 박스(고해상도 박스) 에서 들어오는 개별적인 원본 영상 버퍼
        public Guid m_nPanoCamUuid; // 파노라마 조인트 뷰에 대한 카메라 UUID
        public Guid m_nPanoDeviceUuid; // 파노라마 조인트 뷰 전송을 요청한 박스 UUID
        public uint m_nTileId;
        public uint m_nScreenId;
        public uint m_nPanoCamMediaId;
        public CommonLib.PROFILE_TYPE m_nProfileType;
        /// <summary>
        /// Sets the output frame interval and is not assigned in this class; 25 gives 1000 / 25 =
        /// 40 ms between delivered frames.
        /// </summary>
        public uint m_nFrameRate;
        public List<PanoramaAssignInfo.PanoramaAssignCamInfo> m_lstBoxCamUid; // 디퓨전 박스(고해상도 박스) UUID 및 디퓨전 영상 해상도
        public bool m_bIsValid;
        public Dictionary<Guid, uint> m_dicMediaId;
        public Dictionary<Guid, Decoder> m_dicDecoder;
        public Dictionary<Guid, List<MediaObj>> m_dicDecodingBuffer;
        /// <summary>
        /// Last width and height seen for each source; a change triggers a rescale of the stitching
        /// map.
        /// </summary>
        public Dictionary<Guid, LivePanoramaManaged.LivePanoramaInstance.PanoSize> m_dicRecentInputFrameSize;
        public Decoder.DeleGetImageDevideValue GetImageDevideValue;


        /// <summary>
        /// Only builds empty per-source containers; no threads start and no sources exist until an
        /// assignment method runs ResetBuffer.
        /// </summary>
        public PanoramaImageGenerator(CommonLib.IManager.DeleOnMedia deleOnMedia, uint nTileId, uint nScreenId, Guid nPanoCamUuid, Guid nPanoDeviceUuid, CommonLib.PROFILE_TYPE nProfileType,
            Decoder.DeleGetImageDevideValue deleGetImageDevideValue)
        {
            this.OnMediaForTile = deleOnMedia;
            this.m_nTileId = nTileId;
            this.m_nScreenId = nScreenId;
            this.m_nPanoCamUuid = nPanoCamUuid;
            this.m_nPanoDeviceUuid = nPanoDeviceUuid;
            this.m_nProfileType = nProfileType;
            this.m_bOnMediaThreadRunning = false;

            this.GetImageDevideValue = deleGetImageDevideValue;

            m_LivePanoInst = new LivePanoramaInstance();
            this.m_dicBuffer = new Dictionary<Guid, MediaObj>();
            this.m_dicMediaId = new Dictionary<Guid, uint>();
            this.m_dicDecoder = new Dictionary<Guid, Decoder>();
            this.m_lstBoxCamUid = new List<PanoramaAssignInfo.PanoramaAssignCamInfo>();
            this.m_dicDecodingBuffer = new Dictionary<Guid, List<MediaObj>>();
            this.m_dicRecentInputFrameSize = new Dictionary<Guid, LivePanoramaManaged.LivePanoramaInstance.PanoSize>();
        }

        /// <summary>
        /// Replaces the whole source list with the assigned one, and the per-source state is
        /// rebuilt under the m_dicBuffer lock so that OnMedia and the composing loop never see
        /// half-built dictionaries.
        /// </summary>
        public void SetPanoramaAssignInfo(PanoramaAssignInfo assignInfo)
        {
            lock(this.m_dicBuffer)
            {
                this.m_lstBoxCamUid = assignInfo.m_lstPanoramaAssignCamInfo;

                ResetBuffer();
            }
        }

        /// <summary>
        /// Appends sources rather than replacing them; duplicate UUIDs share one dictionary entry
        /// in ResetBuffer but each still counts in m_lstBoxCamUid.Count.
        /// </summary>
        public void AddPanoramaAssignInfo(PanoramaAssignInfo assignInfo)
        {
            lock (this.m_dicBuffer)
            {
                m_lstBoxCamUid.AddRange(assignInfo.m_lstPanoramaAssignCamInfo);

                ResetBuffer();
            }
        }

        /// <summary>
        /// Matches sources only by m_BoxCamUuid, so every entry with that UUID is removed, whatever
        /// its other fields hold.
        /// </summary>
        public void DeletePanoramaAssignInfo(PanoramaAssignInfo assignInfo)
        {
            lock (this.m_dicBuffer)
            {
                foreach (PanoramaAssignInfo.PanoramaAssignCamInfo boxCamUId in assignInfo.m_lstPanoramaAssignCamInfo)
                {
                    m_lstBoxCamUid.RemoveAll(bc => bc.m_BoxCamUuid == boxCamUId.m_BoxCamUuid);
                }

                ResetBuffer();
            }
        }

        /// <summary>
        /// Callers must hold the m_dicBuffer lock. The method stops and disposes all decoders,
        /// empties every per-source dictionary, then recreates one buffer slot, queue, Decoder and
        /// size record for each distinct source UUID.
        /// </summary>
        private void ResetBuffer()
        {
            // Decided before stopping, because StopDecodingThread empties the list and this flag
            // is the only record that decoding should resume.
            bool bWasDecoding = this.m_lstDecodingThread != null && this.m_lstDecodingThread.Count > 0;

            StopDecodingThread();

            foreach (KeyValuePair<Guid, Decoder> pair in this.m_dicDecoder)
            {
                lock (pair.Value)
                {
                    pair.Value.Dispose();
                }
            }

            this.m_dicBuffer.Clear();
            this.m_dicDecodingBuffer.Clear();
            this.m_dicDecoder.Clear();
            this.m_dicRecentInputFrameSize.Clear();

            // 디퓨전 박스(고해상도 박스) UID 리스트의 갯수가 2개 미만이면 버퍼를 추가하지 않음
            
            if(this.m_lstBoxCamUid.Count < 2)
            {
                // With fewer than two sources there is nothing to stitch, so decoding is left
                // stopped even if it was running before.
                this.m_bIsValid = false;
                SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_LESS_THAN_2_BOX);
                return;
            }

            foreach (PanoramaAssignInfo.PanoramaAssignCamInfo boxCamUId in this.m_lstBoxCamUid)
            {
                if (!this.m_dicBuffer.ContainsKey(boxCamUId.m_BoxCamUuid))
                {
                    // Each slot starts as null, meaning no decoded frame yet; the composing loop
                    // reports a missing source while any slot is null.
                    this.m_dicBuffer.Add(boxCamUId.m_BoxCamUuid, null);                    
                }
                else
                {
                    this.m_dicBuffer[boxCamUId.m_BoxCamUuid] = null;
                }

                if (!this.m_dicDecodingBuffer.ContainsKey(boxCamUId.m_BoxCamUuid))
                {
                    this.m_dicDecodingBuffer.Add(boxCamUId.m_BoxCamUuid, new List<MediaObj>());
                }

                if (!this.m_dicDecoder.ContainsKey(boxCamUId.m_BoxCamUuid))
                {
                    this.m_dicDecoder.Add(boxCamUId.m_BoxCamUuid, new Decoder(this));
                }

                if (!this.m_dicRecentInputFrameSize.ContainsKey(boxCamUId.m_BoxCamUuid))
                {
                    this.m_dicRecentInputFrameSize.Add(boxCamUId.m_BoxCamUuid, new LivePanoramaInstance.PanoSize());
                }
            }

            // Threads restart only if they were running on entry, so a reset before the first
            // RunDecodingThread does not start decoding on its own.
            if (bWasDecoding)
            {
                RunDecodingThread();
            }
        }

        /// <summary>
        /// Validity first comes from the map info, and a valid map is then imported with the
        /// current source count, so validity ends true only if the engine returns OK.
        /// </summary>
        public void SetPanoramaMapInfo(PanoramaMapInfo mapInfo)
        {
            this.m_bIsValid = mapInfo.m_bIsValid;

            if (this.m_bIsValid)
            {
                lock (this.m_LivePanoInst)
                {                   
                    this.m_bIsValid = this.m_LivePanoInst.ImportPanoMap(mapInfo.m_strMapFilePath, this.m_lstBoxCamUid.Count) == CommonLib.PANORAMA_RES_CODE.OK ? true : false;                    
                }
            }
            else
            {
                // An invalid map is reported as an import failure when enough sources exist, and
                // otherwise as too few sources.
                if(this.m_lstBoxCamUid.Count >= 2)
                {
                    SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_MAP_IMPORT_FAIL);
                }
                else
                {
                    SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_LESS_THAN_2_BOX);
                }
            }
        }

        /// <summary>
        /// Builds a frameless MediaObj under the panorama camera's UUID and media ID so that the
        /// tile receives only the result code.
        /// </summary>
        private void SendMediaWithErrorMessage(RES_CODE err)
        {
            MediaObj medObj = new MediaObj();

            medObj.m_Uuid = this.m_nPanoCamUuid;
            medObj.m_nMediaID = this.m_nPanoCamMediaId;
            medObj.m_nResCode = err;

            this.OnMediaForTile(medObj);

            LogManager.OutputDebugString(4, this, "[DEBUG] LivePanorama Send Error Message To XScreen: " + err.ToString());
        }

        /// <summary>
        /// Runs on the caller's thread and changes the MediaObj passed in by removing its non-video
        /// frames. The method always returns 0, including when nothing is queued.
        /// </summary>
        public int OnMedia(MediaObj medObj)
        {
            if(medObj.m_lstFrame.Count == 0)
            {
                return 0;
            }

            // Walks backwards so that RemoveAt does not shift frames that have not been checked
            // yet.
            for(var index = medObj.m_lstFrame.Count - 1; index >= 0; index--)
            {
                BaseFrame frame = medObj.m_lstFrame[index];

                if(frame.GetType() != typeof(VideoFrame))
                {
                    medObj.m_lstFrame.RemoveAt(index);
                }
            }

            if(medObj.m_lstFrame.Count == 0)
            {
                return 0;
            }

            List<MediaObj> mediaObjList = null;

            // Only the lookup is locked, because ResetBuffer may be replacing the dictionary
            // contents; media for a UUID that is not assigned gets no list and is dropped.
            lock (this.m_dicBuffer)
            {
                this.m_dicDecodingBuffer.TryGetValue(medObj.m_Uuid, out mediaObjList);
            }

            if (mediaObjList != null)
            {

                // Locks the list itself, the same object that RunDecodingThread hands to that
                // source's Decoder.
                lock (mediaObjList)
                {
                    // I Frame 수신 시 Buffer 청소
                    if (medObj.m_lstFrame.Exists(f => f.GetType() == typeof(VideoFrame) && (f as VideoFrame).m_nFrameType == FRAME_TYPE.IFRAME))
                    {
                        // Queued frames before an I-frame are discarded, so after any key frame
                        // the queue starts at the newest key frame, and decoding resumes from it
                        // instead of from stale deltas.
                        mediaObjList.Clear();
                    }

                    mediaObjList.Add(medObj);
                }
            }

            return 0;
        }

        /// <summary>
        /// Replaces m_lstDecodingThread without stopping threads it already holds, so callers stop
        /// decoding first, as ResetBuffer does.
        /// </summary>
        public void RunDecodingThread()
        {
            lock(this.m_DecodingThreadLocker)
            {
                this.m_lstDecodingThread = new List<Thread>();

                foreach (KeyValuePair<Guid, Decoder> pair in this.m_dicDecoder)
                {
                    // Every decoder gets the same m_dicBuffer reference, and its own source's
                    // queue from m_dicDecodingBuffer, keyed by the same UUID.
                    pair.Value.m_dicBuffer = this.m_dicBuffer;
                    pair.Value.GetImageDevideValue = this.GetImageDevideValue;
                    pair.Value.m_lstMediaObj = this.m_dicDecodingBuffer[pair.Key];
                    pair.Value.m_bDecodingThreadRunning = true;
                    // Packets queued before the thread starts are dropped, so each decoder begins
                    // with media that arrives after the start.
                    pair.Value.m_lstMediaObj.Clear();

                    Thread th = new Thread(pair.Value.DoDecoding);

                    this.m_lstDecodingThread.Add(th);

                    th.Start();
                }
            }
        }

        /// <summary>
        /// Clearing the flags first lets each decoder leave its loop by itself. Each thread then
        /// gets up to 2000 ms before it is aborted, so one stop can block for 2 s per stuck thread.
        /// </summary>
        public void StopDecodingThread()
        {
            lock(this.m_DecodingThreadLocker)
            {
                foreach (KeyValuePair<Guid, Decoder> pair in this.m_dicDecoder)
                {
                    pair.Value.m_bDecodingThreadRunning = false;
                }

                if (this.m_lstDecodingThread != null)
                {
                    for (int i = 0; i < this.m_lstDecodingThread.Count; i++)
                    {
                        if (!this.m_lstDecodingThread[i].Join(2000) && this.m_lstDecodingThread[i].IsAlive)
                        {
                            this.m_lstDecodingThread[i].Abort();
                            this.m_lstDecodingThread[i].Join();
                        }

                        this.m_lstDecodingThread[i] = null;
                    }


                    // The emptied list reads as not decoding for a later ResetBuffer.
                    this.m_lstDecodingThread.Clear();
                }
            }
        }

        /// <summary>
        /// The flag is read before the lock, so a thread is created only when none is marked
        /// running.
        /// </summary>
        public void RunOnMediaThread()
        {
            if (!this.m_bOnMediaThreadRunning)
            {
                lock (this.m_OnMediaThreadLocker)
                {
                    this.m_bOnMediaThreadRunning = true;
                    this.m_OnMediaThread = new Thread(DoOnMediaThread);
                    this.m_OnMediaThread.Start();
                }
            }
        }

        public void StopOnMediaThread()
        {
            if (this.m_bOnMediaThreadRunning)
            {
                lock (this.m_OnMediaThreadLocker)
                {
                    this.m_bOnMediaThreadRunning = false;

                    // The flag is cleared before the join so that the loop's checks can end it;
                    // the thread is aborted only if it is still alive after 2000 ms.
                    if(this.m_OnMediaThread != null && !this.m_OnMediaThread.Join(2000) && this.m_OnMediaThread.IsAlive)
                    {
                        this.m_OnMediaThread.Abort();
                        this.m_OnMediaThread.Join();
                    }

                    // Join 이 Abort 이후에 nullchecker 낄 필요 없음. 그 이전의 잠재적인 에러에 대한 nullchecker 차원
                    if(this.m_OnMediaThread != null)
                    {
                        this.m_OnMediaThread = null;
                    }
                }
            }
        }

        public bool IsOnMediaThreadRunning()
        {
            return this.m_bOnMediaThreadRunning;
        }

        /// <summary>
        /// The engine can only rescale when there is one image for each initial source size;
        /// otherwise the map is left as it is.
        /// </summary>
        private void UpdatePanoramaMap(List<PanoImage> lstSourceImages)
        {
            List<LivePanoramaInstance.PanoSize> lstInitSrcSize = this.m_LivePanoInst.GetInitSrcSize();

            if(lstSourceImages.Count != lstInitSrcSize.Count)
            {
                return;
            }

            // Starts at 1.0, so the map is only scaled down, never enlarged, when sources grow
            // past their initial size.
            double dSrcRatio = 1.0;

            for(int i = 0; i < lstSourceImages.Count; i++)
            {
                double dKeepInitSrdRatioX = (double)lstSourceImages[i].m_nWidth / (double)lstInitSrcSize[i].nWidth;
                double dKeepInitSrdRatioY = (double)lstSourceImages[i].m_nHeight / (double)lstInitSrcSize[i].nHeight;

                // The tighter of the two axes keeps a source within its initial bounds. For
                // example, 960x540 against an initial 1920x1080 gives 0.5, and 1280x720 against
                // 1920x1080 gives about 0.667; the minimum over all sources, 0.5, is used.
                double dKeepInitSrdRatio = dKeepInitSrdRatioX < dKeepInitSrdRatioY ? dKeepInitSrdRatioX : dKeepInitSrdRatioY;

                if(dKeepInitSrdRatio < dSrcRatio)
                {
                    dSrcRatio = dKeepInitSrdRatio;
                }
            }

            lock(this.m_LivePanoInst)
            {
                this.m_LivePanoInst.UpdatePanoMap(dSrcRatio, 1.0);

                LivePanoramaManaged.LivePanoramaInstance.PanoSize panoSize = this.m_LivePanoInst.GetPanoSize();

                // The delegate returns an integer divisor for the new panorama size, and the
                // output is then scaled to its reciprocal, so a divisor of 2 makes the ratio 0.5.
                int nImageDividerValue = this.GetImageDevideValue(panoSize.nWidth, panoSize.nHeight);

                this.m_LivePanoInst.SetPanoRatio(1.0 / nImageDividerValue);
            }
        }

        /// <summary>
        /// Composing loop. Each pass copies the newest frame of each source under the m_dicBuffer
        /// lock, then stitches outside it while holding only the engine lock, so that OnMedia and
        /// the decoders wait as little as possible.
        /// </summary>
        private void DoOnMediaThread()
        {
            try
            {
                this.m_tCurrentRenderTime = Win32API.GetTickCount();

                while (this.m_bOnMediaThreadRunning)
                {
                    List<PanoImage> source = new List<PanoImage>();
                    BaseFrame recentFrame = null;
                    bool bUpdateMap = false;

                    lock (this.m_dicBuffer)
                    {
                        // Checked again after acquiring the lock, because StopOnMediaThread may
                        // have cleared the flag while this thread was waiting.
                        if (!this.m_bOnMediaThreadRunning)
                        {
                            break;
                        }

                        if (this.m_dicBuffer.Count == 0)
                        {
                            continue;
                        }

                        // While any source has no decoded frame yet, the error is sent again on
                        // every pass and nothing is stitched.
                        if(this.m_dicBuffer.Any(p => p.Value == null))
                        {
                            SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_CANT_GET_PANO_SOURCE);
                            continue;
                        }

                        foreach (KeyValuePair<Guid, MediaObj> pair in this.m_dicBuffer)
                        {
                            if (pair.Value == null)
                            {
                                SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_CANT_GET_PANO_SOURCE);
                                continue;
                            }

                            // Only the last frame of each source is used, and it is cast directly
                            // to VideoFrame, relying on buffered objects holding video frames.
                            VideoFrame frame = (VideoFrame)pair.Value.m_lstFrame[pair.Value.m_lstFrame.Count - 1];

                            if(frame.m_btFrame == null)
                            {
                                // A source without pixel bytes stops collection, so source ends up
                                // shorter than the source list and the count check below skips
                                // this pass.
                                break;
                            }


                            if (recentFrame == null)
                            {
                                recentFrame = frame;
                            }
                            else
                            {
                                // Keeps the frame with the latest record time, whose time and
                                // timestamp are stamped on the stitched output.
                                recentFrame = recentFrame.m_tRecTime > frame.m_tRecTime ? recentFrame : frame;
                            }

                            PanoImage panoImage = new PanoImage();

                            panoImage.m_btFrame = frame.m_btFrame;
                            panoImage.m_nBufferSize = panoImage.m_btFrame.Length;
                            panoImage.m_nWidth = frame.m_nWidth;
                            panoImage.m_nHeight = frame.m_nHeight;

                            source.Add(panoImage);

                            // Update Map
                            if (m_dicRecentInputFrameSize.ContainsKey(pair.Key))
                            {
                                if(m_dicRecentInputFrameSize[pair.Key].nWidth != panoImage.m_nWidth ||
                                    m_dicRecentInputFrameSize[pair.Key].nHeight != panoImage.m_nHeight)
                                {
                                    bUpdateMap = true;
                                    // The new size is stored at once, so the rescale below runs
                                    // only on the pass where a size changes.
                                    m_dicRecentInputFrameSize[pair.Key].nWidth = panoImage.m_nWidth;
                                    m_dicRecentInputFrameSize[pair.Key].nHeight = panoImage.m_nHeight;
                                }
                            }
                        }
                    }

                    // Stitching needs a frame from every assigned source; comparing with
                    // m_lstBoxCamUid.Count also skips a pass whenever duplicate UUIDs make the
                    // list longer than the buffer.
                    if (source.Count != 0 && source.Count == this.m_lstBoxCamUid.Count)
                    {
                        if(bUpdateMap)
                        {
                            if(!this.m_bOnMediaThreadRunning)
                            {
                                break;
                            }

                            UpdatePanoramaMap(source);
                        }

                        PanoImage result = new PanoImage();

                        CommonLib.PANORAMA_RES_CODE res = CommonLib.PANORAMA_RES_CODE.ERR_FAIL;

                        lock (this.m_LivePanoInst)
                        {
                            if(!this.m_bOnMediaThreadRunning)
                            {
                                break;
                            }

                            res = this.m_LivePanoInst.GetPanoImage(source, result);
                        }

                        // Any result other than ERR_FAIL counts as usable, so warnings still
                        // produce a frame.
                        if (res != CommonLib.PANORAMA_RES_CODE.ERR_FAIL)
                        {
                            VideoFrame frame = new VideoFrame(MEDIA_TYPE.VIDEO);

                            frame.m_btFrame = result.m_btFrame;
                            frame.m_nFrameRate = (ushort)this.m_nFrameRate;
                            frame.m_nCodecType = CODEC_TYPE.RAONVIDEO;
                            frame.m_nFrameType = FRAME_TYPE.NOT_DEFINED;
                            frame.m_tRecTime = recentFrame == null ? SYSTEM_TIME.Now : recentFrame.m_tRecTime;
                            frame.m_nTimeStamp = recentFrame == null ? 0 : recentFrame.m_nTimeStamp;
                            frame.m_nWidth = (ushort)result.m_nWidth;
                            frame.m_nHeight = (ushort)result.m_nHeight;

                            List<BaseFrame> lstFrame = new List<BaseFrame>();

                            lstFrame.Add(frame);

                            MediaObj newMediaObj = new MediaObj();
                            newMediaObj.m_Uuid = this.m_nPanoCamUuid;
                            newMediaObj.m_nMediaID = this.m_nPanoCamMediaId;
                            newMediaObj.m_lstFrame = lstFrame;

                            if(res == CommonLib.PANORAMA_RES_CODE.WARN_MV_POINT_IS_FURTHER_THAN_THRESHOLD)
                            {
                                // The frame is still delivered, with the warning attached as this
                                // result code for the receiver.
                                newMediaObj.m_nResCode = CommonLib.RES_CODE.ERR_LIVE_PANORAMA_MULTI_VIEW_POINT_IS_FAR_WITH_EACH_OTHER;
                            }

                            uint tCurrentTime = Win32API.GetTickCount();

                            // Busy-waits in 1 ms sleeps until a full frame interval has passed
                            // since the last delivery. The unsigned tick subtraction still gives
                            // the elapsed time when GetTickCount wraps around.
                            while (tCurrentTime - this.m_tCurrentRenderTime < ((double)1000 / (double)this.m_nFrameRate))
                            {
                                Thread.Sleep(1);
                                tCurrentTime = Win32API.GetTickCount();
                            }


                            this.m_tCurrentRenderTime = tCurrentTime;

                            if (!this.m_bOnMediaThreadRunning)
                            {
                                break;
                            }

                            OnMediaForTile(newMediaObj);
                        }
                        else
                        {
                            SendMediaWithErrorMessage(RES_CODE.ERR_LIVE_PANORAMA_CANT_GET_PANO_IMAGE);
                        }
                    }
                }                
            }
            catch (ThreadAbortException)
            {
                LogManager.OutputDebugString(7, this, "[DEBUG] LivePanorama OnMediaThread Aborted");
            }
        }

        /// <summary>
        /// Both thread kinds are stopped before the decoders and the engine are disposed, so no
        /// thread is still using them when they are freed.
        /// </summary>
        public void Dispose()
        {
            lock (this.m_dicBuffer)
            {
                // 리시버보다 데이터 수신 스레드가 먼저 정지해야 함
                StopDecodingThread();
                StopOnMediaThread();

                // 파노라마 서버의 스레드 자원및 메모리를 해제
                foreach (KeyValuePair<Guid, Decoder> pair in this.m_dicDecoder)
                {
                    // Each decoder is locked before disposal, in the same way as ResetBuffer does.
                    lock (pair.Value)
                    {
                        pair.Value.Dispose();
                    }
                }

                lock (this.m_LivePanoInst)
                {
                    m_LivePanoInst.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a stitching map from one current frame per source and writes it under the
        /// database path as LivePanoMap, named after the panorama camera UUID with a .txt
        /// extension. It returns that file path on success, and an empty string if any source lacks
        /// a decoded video frame with pixel bytes or the engine does not return OK.
        /// </summary>
        public string MakePanoMap()
        {
            List<PanoImage> lstSourceImages = new List<PanoImage>();

            lock (this.m_dicBuffer)
            {
                foreach (KeyValuePair<Guid, MediaObj> pair in this.m_dicBuffer)
                {
                    if(pair.Value == null)
                    {
                        return string.Empty;
                    }

                    // Uses an as-cast, unlike the composing loop, so a non-video last frame gives
                    // an empty result instead of an exception.
                    VideoFrame frame = pair.Value.m_lstFrame[pair.Value.m_lstFrame.Count - 1] as VideoFrame;

                    if(frame == null)
                    {
                        return string.Empty;
                    }

                    if(frame.m_btFrame == null)
                    {
                        return string.Empty;
                    }

                    PanoImage image = new PanoImage();

                    image.m_nWidth = frame.m_nWidth;
                    image.m_nHeight = frame.m_nHeight;
                    image.m_btFrame = frame.m_btFrame;

                    image.m_nBufferSize = frame.m_btFrame.Length;

                    lstSourceImages.Add(image);
                }
            }

            // The directory is created on demand, and an existing map file for this camera gets
            // the same path.
            string path = CommonLib.CommUtil.GetDBPath() + @"\LivePanoMap";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            path += @"\" + this.m_nPanoCamUuid.ToString() + ".txt";
            
            CommonLib.PANORAMA_RES_CODE res = CommonLib.PANORAMA_RES_CODE.ERR_FAIL;

            lock(this.m_LivePanoInst)
            {
                res = this.m_LivePanoInst.MakePanoMap(lstSourceImages, this.m_lstBoxCamUid.Count, path);
            }

            LogManager.OutputDebugString(7, this, string.Format("[DEBUG] LivePanorama MakePanoMap Result: {0}", res.ToString()));

            if (res != PANORAMA_RES_CODE.OK)
            {
                return string.Empty;
            }

            return path;
        }
    }
}
