using System.Drawing;
using CommonLib;
using XScreenCtrl;
using XTile;
using Xunit;

namespace Tests.ScreenCtrl
{
    // The screen's layout job: SetLayoutPattern first fits the asked pattern to the screen's
    // tile count, then TileCenter places each tile in its cell of the pattern (and hides tiles
    // the pattern has no cell for).
    [Collection("XTileScreen")]
    public class LayoutPatternTests
    {
        private static Rectangle Rect(TileCenter tc, uint id) { return tc.GetTile(id).TileRect; }

        [Fact]
        public void TwoByTwo_PlacesFourTilesInTheQuartersOfTheScreen()
        {
            ScreenRunner.Run(4, screen =>
            {
                screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_2_2);
                TileCenter tc = ScreenRunner.Tiles(screen);
                Size s = screen.ClientSize;
                Assert.Equal(LAYOUT_PATTERN.TILE_2_2, tc.nLayoutPattern);
                Assert.Equal(new Rectangle(0, 0, s.Width / 2, s.Height / 2), Rect(tc, 1));
                Assert.Equal(new Rectangle(s.Width / 2, 0, s.Width - s.Width / 2, s.Height / 2), Rect(tc, 2));
                Assert.Equal(new Rectangle(0, s.Height / 2, s.Width / 2, s.Height - s.Height / 2), Rect(tc, 3));
                Assert.Equal(new Rectangle(s.Width / 2, s.Height / 2, s.Width - s.Width / 2, s.Height - s.Height / 2), Rect(tc, 4));
                for (uint id = 1; id <= 4; id++)
                    Assert.True(tc.GetTile(id).bVisible);
            });
        }

        [Fact]
        public void TheSevenTilePattern_CoversTheWholeScreen()
        {
            ScreenRunner.Run(9, screen =>
            {
                screen.SetLayoutPattern(LAYOUT_PATTERN.CUSTOM_T7_M);
                TileCenter tc = ScreenRunner.Tiles(screen);
                Size s = screen.ClientSize;
                Assert.Equal(LAYOUT_PATTERN.CUSTOM_T7_M, tc.nLayoutPattern);
                Assert.Equal(0, Rect(tc, 1).Left);
                Assert.Equal(s.Height, Rect(tc, 1).Bottom);
                for (uint id = 2; id <= 7; id++)
                {
                    Assert.Equal(Rect(tc, 1).Right, Rect(tc, id).Left);
                    Assert.Equal(s.Width, Rect(tc, id).Right);
                }
                Assert.Equal(s.Height, Rect(tc, 7).Bottom);
            });
        }

        [Fact]
        public void APatternLargerThanTheTileCount_IsReducedToTheLargestThatFits()
        {
            ScreenRunner.Run(4, screen =>
            {
                screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_3_3);
                Assert.Equal(LAYOUT_PATTERN.TILE_2_2, ScreenRunner.Tiles(screen).nLayoutPattern);
            });
        }

        [Fact]
        public void SingleTilePattern_FillsTheScreenWithTheFirstTileAndHidesTheOthers()
        {
            ScreenRunner.Run(4, screen =>
            {
                screen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_1_1);
                TileCenter tc = ScreenRunner.Tiles(screen);
                Assert.Equal(new Rectangle(Point.Empty, screen.ClientSize), Rect(tc, 1));
                Assert.True(tc.GetTile(1u).bVisible);
                for (uint id = 2; id <= 4; id++)
                {
                    Assert.False(tc.GetTile(id).bVisible);
                    Assert.False(tc.GetTile(id).bLocated);
                }
            });
        }
    }
}
