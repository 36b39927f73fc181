using System;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using XScreenCtrl;
using XTile;
using Xunit;

namespace Tests.ScreenCtrl
{
    // The tile's context menu (XScreen.ShowTileMenu): which choices it offers depends on the
    // state of the tile under the pointer and on the screen's type.
    [Collection("XTileScreen")]
    public class TileMenuTests
    {
        private static ToolStripMenuItem Item(XScreen screen, string name) { return ScreenRunner.Field<ToolStripMenuItem>(screen, name); }

        /// <summary>Lays out 2x2, gives tile 1 the state, opens the menu over it.</summary>
        private static void ShowMenuOnFirstTile(XScreen screen, bool bOpen, bool bCovert)
        {
            screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
            TileStatus status = ScreenRunner.Tiles(screen).GetTile(1u).Status;
            status.m_bMediaOpen = bOpen;
            status.m_bConnect = bOpen;
            status.m_bCovert = bCovert;
            screen.ShowTileMenu(10, 10);
            ScreenRunner.Field<ContextMenuStrip>(screen, "m_TileMenu").Close();
        }

        /// <summary>Gives tile 1 the camera and answers its live open as the media manager does.</summary>
        private static int AnswerOpen(XScreen screen, Guid camera)
        {
            ScreenRunner.Tiles(screen).GetTile(1u).Status.m_CamUuid = camera;
            MediaReq req = new MediaReq { Uuid = camera, m_nTileID = 1, m_nStreamType = STREAM_TYPE.LIVE };
            RequestObj res = new RequestObj(REQ_TYPE.MEDIA_OPEN);
            res.m_lstData.Add(req);
            return screen.OnResponse(res);
        }

        [Fact]
        public void AnOpenConnectedTile_OffersClosingAndTheOsd_ACovertOneNoOsd()
        {
            ScreenRunner.Run(4, screen =>
            {
                ShowMenuOnFirstTile(screen, true, false);
                Assert.True(Item(screen, "m_Menu_MediaClose").Enabled);
                Assert.True(Item(screen, "m_Menu_OSD").Enabled);

                ShowMenuOnFirstTile(screen, true, true);
                Assert.True(Item(screen, "m_Menu_MediaClose").Enabled);
                Assert.False(Item(screen, "m_Menu_OSD").Enabled);
            });
        }

        [Fact]
        public void AnEmptyTile_OffersNeitherClosingNorTheOsd()
        {
            ScreenRunner.Run(4, screen =>
            {
                ShowMenuOnFirstTile(screen, false, false);
                Assert.False(Item(screen, "m_Menu_MediaClose").Enabled);
                Assert.False(Item(screen, "m_Menu_OSD").Enabled);
                Assert.False(Item(screen, "m_Menu_Record").Enabled);
            });
        }

        [Fact]
        public void ATileOpenedOnACameraWithItsVideoOff_OffersNoOsd()
        {
            Guid id = Guid.NewGuid();
            BaseUnit camera = new Camera(id, Guid.NewGuid()) { m_bVideoOn = false };
            DataCenter.GetInstance().AddChannel(ref camera);
            try
            {
                ScreenRunner.Run(4, screen =>
                {
                    screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
                    ScreenRunner.Tiles(screen).GetTile(1u).Status.m_bConnect = true;
                    AnswerOpen(screen, id);
                    screen.ShowTileMenu(10, 10);
                    ScreenRunner.Field<ContextMenuStrip>(screen, "m_TileMenu").Close();
                    Assert.True(Item(screen, "m_Menu_MediaClose").Enabled);
                    Assert.False(Item(screen, "m_Menu_OSD").Enabled);
                });
            }
            finally
            {
                DataCenter.GetInstance().DeleteChannel(id);
            }
        }

        [Fact]
        public void ARecordingTile_IsNoLongerConnectedOnceItsRecorderIsOffline()
        {
            Guid recId = Guid.NewGuid();
            BaseUnit recorder = new Recorder(recId, Guid.Empty, RECORDER_TYPE.NONE);
            DataCenter.GetInstance().AddChannel(ref recorder);
            try
            {
                ScreenRunner.Run(4, screen =>
                {
                    screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
                    Camera camera = new Camera(Guid.NewGuid(), recId) { Capability = ENTITY_CAPABILITY.RECORDING_SEARCH };
                    TileStatus status = ScreenRunner.Tiles(screen).GetTile(1u).Status;
                    status.m_CamUuid = camera.Uuid;
                    status.m_nStreamType = STREAM_TYPE.RECORDING;
                    status.m_bMediaOpen = true;
                    status.m_bConnect = true;
                    EventObj update = new EventObj(EVENT_TYPE.EVENT_UPDATE_OBJECT);
                    update.m_lstData.Add(camera);
                    screen.OnEvent(update);
                    Assert.False(status.m_bConnect);
                });
            }
            finally
            {
                DataCenter.GetInstance().DeleteChannel(recId);
            }
        }

        [Fact]
        public void AnOpenAnswerForACameraNoLongerInTheDataCenter_IsDropped()
        {
            ScreenRunner.Run(4, screen =>
            {
                screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
                Assert.Equal((int)RES_CODE.OK, AnswerOpen(screen, Guid.NewGuid()));
            });
        }

        [Fact]
        public void AnEventAnswerOnAScreenWithoutAMap_IsTaken()
        {
            ScreenRunner.Run(4, screen =>
            {
                screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
                Assert.Equal(0, screen.OnResponse(new RequestObj(REQ_TYPE.EVENT)));
            });
        }

        [Fact]
        public void TheBellScreen_OffersOnlyClosingForAnOpenTile()
        {
            ScreenRunner.Run(4, screen =>
            {
                ShowMenuOnFirstTile(screen, true, false);
                Assert.True(Item(screen, "m_Menu_MediaClose").Enabled);
                Assert.False(Item(screen, "m_Menu_OSD").Enabled);
                Assert.False(Item(screen, "m_Menu_Capture").Enabled);
            }, SCREEN_TYPE.USE_MEDIA_CLOSE_SCREEN);
        }
    }
}
