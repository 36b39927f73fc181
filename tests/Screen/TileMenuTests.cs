using System.Windows.Forms;
using CommonLib;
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
