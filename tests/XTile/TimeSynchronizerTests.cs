using System;
using System.Collections.Generic;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using TimeSynchronize;
using Xunit;

namespace Tests.XTile
{
    // Synchronised playback of several tiles: TimeSynchronizer asks every camera to play from one
    // time, buffers what comes back and hands frames on so that no tile runs ahead of another.
    public class TimeSynchronizerTests
    {
        private static readonly SYSTEM_TIME T0 = new SYSTEM_TIME(2026, 3, 1, 10, 0, 0, 0);

        private static SearchTime Timeline(Guid cam)
        {
            SearchTime timeline = new SearchTime();
            timeline.m_lstCamUuid.Add(cam);
            timeline.m_nTrackID = 0;
            timeline.m_lstRecData.Add(new SearchTime.Record { m_CamUuid = cam, m_tStart = T0, m_tEnd = T0.AddSeconds(600) });
            return timeline;
        }

        private static MediaObj Frame(Guid cam, int nSecond, uint nMediaControlID)
        {
            VideoFrame frame = new VideoFrame();
            frame.m_tRecTime = T0.AddSeconds(nSecond);
            MediaObj media = new MediaObj();
            media.m_Uuid = cam;
            media.m_nMediaControlID = (uint)nMediaControlID;
            media.m_lstFrame.Add(frame);
            return media;
        }

        [Fact]
        public void TwoTilesPlayingInSync_GetEachSecondTogether()
        {
            Guid camA = Guid.NewGuid(), camB = Guid.NewGuid();
            List<Tuple<Guid, MEDIA_CONTROL, uint>> requests = new List<Tuple<Guid, MEDIA_CONTROL, uint>>();
            List<Tuple<Guid, long>> shown = new List<Tuple<Guid, long>>();
            TimeSynchronizer sync = null;
            sync = new TimeSynchronizer(
                (cam, control, speed, start, track, req, bForSync, bUpdate) => { lock (requests) requests.Add(Tuple.Create(cam, control, req == null ? 0u : req.m_nSeqID)); },
                cam => null,
                media => { lock (shown) shown.Add(Tuple.Create(media.m_Uuid, media.m_lstFrame[0].m_tRecTime.Ticks - T0.Ticks)); return 0; });
            sync.SetTimeline(new List<SearchTime> { Timeline(camA), Timeline(camB) });

            // Both cameras are asked to play from T0.
            sync.BeginTimeSyncMode(MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, T0, 4, false);
            Assert.Equal(2, requests.Count);
            Assert.All(requests, r => Assert.Equal(MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, r.Item2));

            // Each camera answers its request; frames carry the media control ID of the answer.
            foreach (var r in requests)
            {
                RequestObj res = new RequestObj(REQ_TYPE.EN_REQ_VW_MED_CTRL_MSG);
                res.m_nSeqID = r.Item3;
                res.m_nResCode = RES_CODE.RES_SUCCESS;
                MediaCtrl ctrl = new MediaCtrl();
                ctrl.Uuid = r.Item1;
                ctrl.m_nControl = MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY;
                ctrl.m_nMediaControlID = 5;
                res.m_lstData.Add(ctrl);
                sync.OnResponse(res);
            }

            // Camera A runs ahead of B: its frames arrive first, and one of an older request is stale.
            sync.OnMedia(Frame(camA, 0, 5));
            sync.OnMedia(Frame(camA, 1, 5));
            sync.OnMedia(Frame(camA, 2, 5));
            sync.OnMedia(Frame(camA, 1, 4));
            sync.OnMedia(Frame(camB, 1, 5));
            sync.OnMedia(Frame(camB, 2, 5));

            DateTime until = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < until)
            {
                lock (shown) if (shown.Count >= 5) break;
                Thread.Sleep(20);
            }
            sync.EndTimeSyncMode();

            lock (shown)
            {
                Assert.Equal(5, shown.Count);
                // Never does one tile get a second before the other has had the seconds before it.
                for (int i = 1; i < shown.Count; i++)
                    Assert.True(shown[i - 1].Item2 <= shown[i].Item2, "out of step at " + i);
                Assert.Equal(Tuple.Create(camA, 0L), shown[0]);
                Assert.Contains(Tuple.Create(camB, 1L), shown.GetRange(1, 2));
                Assert.Contains(Tuple.Create(camA, 1L), shown.GetRange(1, 2));
            }
        }

        [Fact]
        public void TimelineWithoutRecords_PlaysFromTheSyncTime()
        {
            // A camera whose search found no record yet has an empty record list.
            Guid cam = Guid.NewGuid();
            SearchTime timeline = new SearchTime();
            timeline.m_lstCamUuid.Add(cam);
            List<SYSTEM_TIME> playFrom = new List<SYSTEM_TIME>();
            TimeSynchronizer sync = new TimeSynchronizer(
                (c, control, speed, start, track, req, bForSync, bUpdate) => { lock (playFrom) playFrom.Add(start); },
                c => null,
                media => 0);
            sync.SetTimeline(new List<SearchTime> { timeline });

            sync.BeginTimeSyncMode(MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, T0, 1, false);
            sync.EndTimeSyncMode();

            Assert.Equal(new List<SYSTEM_TIME> { T0, T0 }, playFrom);
        }

        [Fact]
        public void ReversePlayAtSpeedOne_ShowsOneSecondPerSecond()
        {
            Guid cam = Guid.NewGuid();
            List<uint> requests = new List<uint>();
            List<long> shown = new List<long>();
            TimeSynchronizer sync = new TimeSynchronizer(
                (c, control, speed, start, track, req, bForSync, bUpdate) => { lock (requests) requests.Add(req == null ? 0u : req.m_nSeqID); },
                c => null,
                media => { lock (shown) shown.Add(media.m_lstFrame[0].m_tRecTime.Ticks - T0.Ticks); return 0; });
            sync.SetTimeline(new List<SearchTime> { Timeline(cam) });

            // Backward from second 10 at speed -1; the camera sends seconds 10, 9 and 8.
            sync.BeginTimeSyncMode(MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, T0.AddSeconds(10), -1, false);
            RequestObj res = new RequestObj(REQ_TYPE.EN_REQ_VW_MED_CTRL_MSG);
            res.m_nSeqID = requests[0];
            res.m_nResCode = RES_CODE.RES_SUCCESS;
            MediaCtrl ctrl = new MediaCtrl();
            ctrl.Uuid = cam;
            ctrl.m_nControl = MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY;
            ctrl.m_nMediaControlID = 5;
            res.m_lstData.Add(ctrl);
            sync.OnResponse(res);
            try
            {
                sync.OnMedia(Frame(cam, 10, 5));
                sync.OnMedia(Frame(cam, 9, 5));
                sync.OnMedia(Frame(cam, 8, 5));

                Tests.Vmd.VmdRun.Until(() => { lock (shown) return shown.Count >= 2; }, 5000);
                // Second 8 is due one second after second 9, not at once.
                Thread.Sleep(500);
                lock (shown) Assert.Equal(new List<long> { 10, 9 }, shown);

                Tests.Vmd.VmdRun.Until(() => { lock (shown) return shown.Count >= 3; }, 5000);
                lock (shown) Assert.Equal(new List<long> { 10, 9, 8 }, shown);
            }
            finally
            {
                sync.EndTimeSyncMode();
            }
        }
    }
}
