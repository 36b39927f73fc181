/*
 * Keeps an ordered list of display tiles (exact-type `Tile` video tiles and `MapTile` map tiles)
 * plus a separate mini-map tile. It gives each tile a screen rectangle from a shared static table
 * of layout slots, drives each tile's rendering and frame statistics, and tracks selection and
 * full-screen state. Video tiles are also spread round-robin over per-thread lists, and background
 * threads walk those lists to decode and render frames. `m_lstTile` is the shared state: many
 * methods lock it, and several copy it to an array so the work runs outside the lock.
 * `SetScreenSize` must be given a non-zero size before `SetLayoutPattern` places anything, and a
 * timed full screen arms a one-shot `Timer` whose callback leaves full screen again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CommonLib;
using XTile;
using DxSound;
using DxLibDirect3D;
using LogLib;
using CommonLib.Channels;
using System.Threading;
using LannoRia;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace XScreenCtrl
{
    /// <summary>
    /// Both the finalizer and `Dispose` end in `DeleteAllTile`, so either path stops the decode
    /// threads, disposes every tile and the mini-map, and releases the timer and the media-control
    /// delegate.
    /// </summary>
    public class TileCenter : IDisposable
    {
        // Full screen
        const int FULLSCREEN_MAXTIME = 30; // Temporal or Event mode full tile max time

        /// <summary>
        /// A point stored as floats, so layout corners can hold fractions of the screen such as
        /// 0.25 instead of pixels.
        /// </summary>
        public struct fPoint
        {
            public float X;
            public float Y;
        }

        /// <summary>
        /// A layout slot as two corners. After `InitLayoutPosition` both corners are fractions in
        /// the range 0..1, and `SetLayoutPattern` multiplies them by the screen width and height.
        /// </summary>
        public struct LayoutCorrdinate
        {
            /// <summary>
            /// A slot whose corners are equal on either axis has no area, and `SetLayoutPattern`
            /// takes such a slot to mean that the pattern has no place for the tile at that
            /// position.
            /// </summary>
            public fPoint TopLeft, BottomRight;

            /// <summary>
            /// Stores raw grid units such as (2, 0, 3, 1). The values only become screen fractions
            /// when `InitLayoutPosition` later divides them by the grid size of the pattern.
            /// </summary>
            public void SetPoisition(float X1, float Y1, float X2, float Y2)
            {
                this.TopLeft.X = X1;
                this.TopLeft.Y = Y1;
                this.BottomRight.X = X2;
                this.BottomRight.Y = Y2;
            }
        }

        // Tile Layout position
        public static LayoutCorrdinate[,] g_LayoutPos;

        //View
        private LAYOUT_PATTERN m_nLayoutPattern = LAYOUT_PATTERN.MAX_NUM;
        /// <summary>
        /// Copied into every video tile on each `Render` pass; nothing else in this class reads it.
        /// </summary>
        public bool m_bMergeEvent;
        /// <summary>
        /// Fixed pixel size for video tiles laid over the map in `TIME_MACHINE` and
        /// `PLAYBACK_CURRENT_TIME` modes. 187 x 110 is one cell of a 4 x 4 grid on a 748 x 440 area
        /// (748 / 4 = 187, 440 / 4 = 110).
        /// </summary>
        private Size m_BaseSizeTileInMap = new Size(187, 110);
        //Control
        private List<BaseTile> m_lstTile = new List<BaseTile>();
        //Parameter
        private XParams m_Params;
        //Application
        private uint m_nFullScreenTick = 0; // Temporal or Event mode full tile timer
        /// <summary>
        /// Stays 0 x 0 until `SetScreenSize` is called. `SetLayoutPattern` returns at once while
        /// either dimension is zero, so no tile is placed before then.
        /// </summary>
        private Size m_ScreenSize = new Size(0, 0);
        /// <summary>
        /// Number of visible video tiles counted by the last normal (not 60 fps) `Render` pass. The
        /// next pass compares it with the full-decoding and deblocking tile limits.
        /// </summary>
        private int m_nVisibleTileCount = 0; // current visible tiles

        // Threads - for decoding video frames.
        private Thread[] m_lstDecThread = new Thread[(DEF_VALUE.MAX_SCREEN_TILE_NUM / DEF_VALUE.MAX_TILE_IN_DEC_THREAD) + 1];
        /// <summary>
        /// One list of video tiles per decode thread, with the same length as `m_lstDecThread`.
        /// Each list is also the lock object shared by its decode thread, `AddTile` and
        /// `DeleteAllTile`.
        /// </summary>
        private List<Tile>[] m_lstDecTile = new List<Tile>[(DEF_VALUE.MAX_SCREEN_TILE_NUM / DEF_VALUE.MAX_TILE_IN_DEC_THREAD) + 1];
        /// <summary>
        /// Loop flag for every decode thread. Clearing it lets the loops finish their current pass
        /// and exit, and it also stops a failed thread from being restarted.
        /// </summary>
        private bool m_bDecodeThread = true;

        // Full Screen Timer
        private Timer m_Timer;

        /// <summary>
        /// When true, a user-clicked full screen closes the open live media of every other located
        /// tile (see `SetFullScreen`).
        /// </summary>
        private bool m_bFullScreenMediaClose = true; //Full Screen When Media Close

        /// <summary>
        /// Kept outside `m_lstTile`, so list-wide loops never reach it.
        /// `SetIV_LinkMap_MoveMapIcon_Status`, `SetMiniMapTileRect` and `DeleteAllTile` handle it
        /// on their own.
        /// </summary>
        private MapTile m_tileMiniMap = null;

        #region TIME
        /// <summary>
        /// Win32 winmm call that sets the minimum system timer resolution in milliseconds.
        /// `Thread_VideoDecode` requests 1 ms so that its `Thread.Sleep(1)` waits about one
        /// millisecond.
        /// </summary>
        [DllImportAttribute("winmm.dll", EntryPoint = "timeBeginPeriod", SetLastError = true)]
        public static extern uint TimeBeginPeriod(uint uMilliseconds);

        /// <summary>
        /// Win32 winmm millisecond counter as a `uint`. `Render` subtracts the ticks as unsigned
        /// values, so a difference stays correct across a counter wrap.
        /// </summary>
        [DllImportAttribute("winmm.dll", EntryPoint = "timeGetTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint timeGetTime();
        #endregion

        // States
        public delegate void DeleTileMediaControl(Tile tile, bool MediaOpen);
        /// <summary>
        /// Owner callback that closes (false) or reopens (true) a tile's media. `SetLayoutPattern`,
        /// `SetFullScreen` and `AutoProfileChange` invoke it directly, so it must be assigned
        /// before they hide or reshow tiles; `Release` sets it back to null.
        /// </summary>
        public DeleTileMediaControl TileMediaControl = null;

        #region Rendering Rate.

        /// <summary>
        /// Start of the current one-second statistics window in `Render`. 0 means no window has
        /// started yet.
        /// </summary>
        public uint m_nRcvFPSLastTick = 0;
        /// <summary>
        /// Static, so every `TileCenter` instance shares the same 300-second window for logging
        /// total received frames and total render calls.
        /// </summary>
        public static uint m_nTotalRcvFPSLastTick = 0;
        /// <summary>
        /// Start of the averaging window in `Render`, which lasts `nBufferingSec` seconds with a
        /// minimum of 3.
        /// </summary>
        public uint m_nAvgRcvFPSLastTick = 0;

        #endregion
        /// <summary>
        /// Recounted by each `SetLayoutPattern` call. `SetFullScreen` compares it with
        /// `nLowProfileTileNum` to decide whether profile switching applies.
        /// </summary>
        private int m_nLocatedTileCount = 0;
        /// <summary>
        /// ID of the tile that was full screen when `SetLayoutPattern` last ran. It is reset to 0
        /// first, so it stays 0 if no tile was full screen.
        /// </summary>
        private uint m_nFullScreenTileID = 0;

        // render count
        public int m_nRenderFPS = 0;


        // Sequence mode.
        public bool m_bSequenceMode = false;
        /// <summary>
        /// Static counter increased atomically once per `Render` call across all instances. It is
        /// logged and reset every 300 seconds.
        /// </summary>
        public static Int64 m_TotalRenderCnt = 0;

        #region Public function. (newly added on 2013-07-31)

        // New Event Mode.
        public bool m_bEventLineBlink = false;
        /// <summary>
        /// Copied into each visible video tile's status during `Render`, then cleared after the
        /// next normal pass, so a change is shown for one pass.
        /// </summary>
        public bool m_bEventColorChanged = false;
        //stream type change to sub profile.
        public bool m_bNowLowProfile = false;

        public bool m_bNeedLowHighProfileChange = false;

        #endregion


        /// <summary>
        /// constructor - set up layout and layout parameter
        /// </summary>
        /// <param name="Params"></param>
        public TileCenter(XParams Params)
        {
            // `InitLayoutPosition` is static and returns early once the table exists, so the slot
            // table is built once and shared by all instances.
            InitLayoutPosition();
            // The same `XParams` object is later handed to every tile by `SetLayoutPattern` and
            // `SetXParams`, and `SetLayoutPattern` writes the screen mode into it.
            m_Params = Params;
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~TileCenter()
        {
            // Runs on the finalizer thread and does the same teardown as `Dispose`.
            if (m_Timer != null)
            {
                m_Timer.Dispose();
            }
            m_Timer = null;

            // `DeleteAllTile` also calls `Release`, which disposes the timer again only if it is
            // still set.
            DeleteAllTile();
        }
        /// <summary>
        /// Dispose implement
        /// </summary>
        public void Dispose()
        {
            try
            {
                // `Dispose` does not suppress finalization, so the finalizer later runs
                // `DeleteAllTile` again on the already emptied lists.
                DeleteAllTile();
            }
            catch (Exception e)
            {
                // Exceptions from teardown are logged at the DEBUG switch and not rethrown, so
                // `Dispose` always returns.
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this,
                           "[EXCEPTION] TileCenter.Dispose : " + e.StackTrace.ToString() + " \nLocate: " + e.StackTrace.ToString());
            }
            
        }
        /// <summary>
        /// Initialize layout positions
        /// </summary>
        private static void InitLayoutPosition()
        {
            // Built only once; later constructions reuse the static table unchanged.
            if (g_LayoutPos != null) return;

            // allows the altenative layout positions
            g_LayoutPos = new LayoutCorrdinate[24, 64];

            // The table has 24 patterns of 64 slots each. Slots that no pattern writes keep
            // all-zero corners, which `SetLayoutPattern` treats as "no place for this tile".
            int nFirstRowCount = 0;
            int nSecondRowCount = 0;

            // Patterns 0–11 are uniform grids: `nFirstRowCount` is the number of columns and
            // `nSecondRowCount` the number of rows.
            for (int j = 0; j <= 11; j++)
            {
                // Column counts for patterns 0..11: 1, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 8.
                nFirstRowCount = (j == 0 ? 1 : j == 1 ? 2 : j == 2 ? 3 : j == 3 ? 3 : j == 4 ? 4 : j == 5 ? 4 : j == 6 ? 5 : j == 7 ? 5 : j == 8 ? 6 : j == 9 ? 6 : j == 10 ? 7 : j == 11 ? 8 : 1);
                // Row counts for patterns 0..11: 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 7, 8. Pattern 2 is
                // 3 x 2 = 6 tiles, pattern 5 is 4 x 4 = 16, and pattern 11 is 8 x 8 = 64, which
                // fills every slot.
                nSecondRowCount = (j == 0 ? 1 : j == 1 ? 2 : j == 2 ? 2 : j == 3 ? 3 : j == 4 ? 3 : j == 5 ? 4 : j == 6 ? 4 : j == 7 ? 5 : j == 8 ? 5 : j == 9 ? 6 : j == 10 ? 7 : j == 11 ? 8 : 1);

                // Slots are filled row by row: the column is i modulo the column count and the row
                // is i divided by the column count.
                for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
                {
                    // Example for pattern 4 (4 columns, 3 rows), slot 5: column 5 % 4 = 1 and row
                    // 5 / 4 = 1, so TopLeft is (0.25, 0.333) and BottomRight is (0.5, 0.667).
                    g_LayoutPos[j, i].TopLeft.X = (float)(i % nFirstRowCount) / (float)(nFirstRowCount);
                    g_LayoutPos[j, i].TopLeft.Y = (float)(i / nFirstRowCount) / (float)(nSecondRowCount);

                    g_LayoutPos[j, i].BottomRight.X = (float)((i % nFirstRowCount) + 1) / (float)(nFirstRowCount);
                    g_LayoutPos[j, i].BottomRight.Y = (float)((i / nFirstRowCount) + 1) / (float)(nSecondRowCount);


                }
            }

            // Patterns 12 and above are irregular. Each one writes its slots in grid units and
            // then divides every slot by the grid size to get screen fractions.
            nFirstRowCount = 3;
            nSecondRowCount = 3;

            // Pattern 12 uses a 3 x 3 grid: slot 0 is a 2 x 2 block at the top left, and slots 1–5
            // are single cells to its right and below it, 6 tiles in all.
            g_LayoutPos[12, 0].SetPoisition(0, 0, 2, 2);
            g_LayoutPos[12, 1].SetPoisition(2, 0, 3, 1);
            g_LayoutPos[12, 2].SetPoisition(2, 1, 3, 2);
            g_LayoutPos[12, 3].SetPoisition(0, 2, 1, 3);
            g_LayoutPos[12, 4].SetPoisition(1, 2, 2, 3);
            g_LayoutPos[12, 5].SetPoisition(2, 2, 3, 3);

            // Divides all 9 cells of the grid, including slots 6–8, which stay zero. Example: slot
            // 1 (2, 0, 3, 1) becomes (0.667, 0, 1, 0.333).
            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[12, i].TopLeft.X = g_LayoutPos[12, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[12, i].TopLeft.Y = g_LayoutPos[12, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[12, i].BottomRight.X = g_LayoutPos[12, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[12, i].BottomRight.Y = g_LayoutPos[12, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 4;
            nSecondRowCount = 4;

            // Pattern 13 uses a 4 x 4 grid: a 3 x 3 main tile plus 7 single cells down the right
            // side and along the bottom, 8 tiles in all.
            g_LayoutPos[13, 0].SetPoisition(0, 0, 3, 3);
            g_LayoutPos[13, 1].SetPoisition(3, 0, 4, 1);
            g_LayoutPos[13, 2].SetPoisition(3, 1, 4, 2);
            g_LayoutPos[13, 3].SetPoisition(3, 2, 4, 3);
            g_LayoutPos[13, 4].SetPoisition(0, 3, 1, 4);
            g_LayoutPos[13, 5].SetPoisition(1, 3, 2, 4);
            g_LayoutPos[13, 6].SetPoisition(2, 3, 3, 4);
            g_LayoutPos[13, 7].SetPoisition(3, 3, 4, 4);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[13, i].TopLeft.X = g_LayoutPos[13, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[13, i].TopLeft.Y = g_LayoutPos[13, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[13, i].BottomRight.X = g_LayoutPos[13, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[13, i].BottomRight.Y = g_LayoutPos[13, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 5;
            nSecondRowCount = 5;

            // Pattern 14 uses a 5 x 5 grid: a 4 x 4 main tile plus 9 single cells on the right and
            // bottom, 10 tiles in all.
            g_LayoutPos[14, 0].SetPoisition(0, 0, 4, 4);
            g_LayoutPos[14, 1].SetPoisition(4, 0, 5, 1);
            g_LayoutPos[14, 2].SetPoisition(4, 1, 5, 2);
            g_LayoutPos[14, 3].SetPoisition(4, 2, 5, 3);
            g_LayoutPos[14, 4].SetPoisition(4, 3, 5, 4);
            g_LayoutPos[14, 5].SetPoisition(0, 4, 1, 5);
            g_LayoutPos[14, 6].SetPoisition(1, 4, 2, 5);
            g_LayoutPos[14, 7].SetPoisition(2, 4, 3, 5);
            g_LayoutPos[14, 8].SetPoisition(3, 4, 4, 5);
            g_LayoutPos[14, 9].SetPoisition(4, 4, 5, 5);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[14, i].TopLeft.X = g_LayoutPos[14, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[14, i].TopLeft.Y = g_LayoutPos[14, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[14, i].BottomRight.X = g_LayoutPos[14, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[14, i].BottomRight.Y = g_LayoutPos[14, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 4;
            nSecondRowCount = 4;

            // Pattern 15 uses a 4 x 4 grid: two 2 x 2 tiles across the top half and eight single
            // cells in the two lower rows, 10 tiles in all.
            g_LayoutPos[15, 0].SetPoisition(0, 0, 2, 2);
            g_LayoutPos[15, 1].SetPoisition(2, 0, 4, 2);

            g_LayoutPos[15, 2].SetPoisition(0, 2, 1, 3);
            g_LayoutPos[15, 3].SetPoisition(1, 2, 2, 3);
            g_LayoutPos[15, 4].SetPoisition(2, 2, 3, 3);
            g_LayoutPos[15, 5].SetPoisition(3, 2, 4, 3);

            g_LayoutPos[15, 6].SetPoisition(0, 3, 1, 4);
            g_LayoutPos[15, 7].SetPoisition(1, 3, 2, 4);
            g_LayoutPos[15, 8].SetPoisition(2, 3, 3, 4);
            g_LayoutPos[15, 9].SetPoisition(3, 3, 4, 4);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[15, i].TopLeft.X = g_LayoutPos[15, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[15, i].TopLeft.Y = g_LayoutPos[15, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[15, i].BottomRight.X = g_LayoutPos[15, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[15, i].BottomRight.Y = g_LayoutPos[15, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 6;
            nSecondRowCount = 6;

            // Pattern 16 uses a 6 x 6 grid: a 5 x 5 main tile plus 11 single cells on the right
            // column and bottom row, 12 tiles in all.
            g_LayoutPos[16, 0].SetPoisition(0, 0, 5, 5);
            g_LayoutPos[16, 1].SetPoisition(5, 0, 6, 1);
            g_LayoutPos[16, 2].SetPoisition(5, 1, 6, 2);
            g_LayoutPos[16, 3].SetPoisition(5, 2, 6, 3);
            g_LayoutPos[16, 4].SetPoisition(5, 3, 6, 4);
            g_LayoutPos[16, 5].SetPoisition(5, 4, 6, 5);
            g_LayoutPos[16, 6].SetPoisition(0, 5, 1, 6);
            g_LayoutPos[16, 7].SetPoisition(1, 5, 2, 6);
            g_LayoutPos[16, 8].SetPoisition(2, 5, 3, 6);
            g_LayoutPos[16, 9].SetPoisition(3, 5, 4, 6);
            g_LayoutPos[16, 10].SetPoisition(4, 5, 5, 6);
            g_LayoutPos[16, 11].SetPoisition(5, 5, 6, 6);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[16, i].TopLeft.X = g_LayoutPos[16, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[16, i].TopLeft.Y = g_LayoutPos[16, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[16, i].BottomRight.X = g_LayoutPos[16, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[16, i].BottomRight.Y = g_LayoutPos[16, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 6;
            nSecondRowCount = 6;

            // Pattern 17 writes exactly the same slots as pattern 16.
            g_LayoutPos[17, 0].SetPoisition(0, 0, 5, 5);
            g_LayoutPos[17, 1].SetPoisition(5, 0, 6, 1);
            g_LayoutPos[17, 2].SetPoisition(5, 1, 6, 2);
            g_LayoutPos[17, 3].SetPoisition(5, 2, 6, 3);
            g_LayoutPos[17, 4].SetPoisition(5, 3, 6, 4);
            g_LayoutPos[17, 5].SetPoisition(5, 4, 6, 5);
            g_LayoutPos[17, 6].SetPoisition(0, 5, 1, 6);
            g_LayoutPos[17, 7].SetPoisition(1, 5, 2, 6);
            g_LayoutPos[17, 8].SetPoisition(2, 5, 3, 6);
            g_LayoutPos[17, 9].SetPoisition(3, 5, 4, 6);
            g_LayoutPos[17, 10].SetPoisition(4, 5, 5, 6);
            g_LayoutPos[17, 11].SetPoisition(5, 5, 6, 6);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[17, i].TopLeft.X = g_LayoutPos[17, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[17, i].TopLeft.Y = g_LayoutPos[17, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[17, i].BottomRight.X = g_LayoutPos[17, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[17, i].BottomRight.Y = g_LayoutPos[17, i].BottomRight.Y / (float)(nSecondRowCount);
            }


            nFirstRowCount = 4;
            nSecondRowCount = 4;

            // Pattern 18 uses a 4 x 4 grid: slot 0 is the central 2 x 2 block and slots 1–12 are
            // the ring of single cells around it, listed row by row, 13 tiles in all.
            g_LayoutPos[18, 0].SetPoisition(1, 1, 3, 3);

            g_LayoutPos[18, 1].SetPoisition(0, 0, 1, 1);
            g_LayoutPos[18, 2].SetPoisition(1, 0, 2, 1);
            g_LayoutPos[18, 3].SetPoisition(2, 0, 3, 1);
            g_LayoutPos[18, 4].SetPoisition(3, 0, 4, 1);
            g_LayoutPos[18, 5].SetPoisition(0, 1, 1, 2);
            g_LayoutPos[18, 6].SetPoisition(3, 1, 4, 2);
            g_LayoutPos[18, 7].SetPoisition(0, 2, 1, 3);
            g_LayoutPos[18, 8].SetPoisition(3, 2, 4, 3);
            g_LayoutPos[18, 9].SetPoisition(0, 3, 1, 4);
            g_LayoutPos[18, 10].SetPoisition(1, 3, 2, 4);
            g_LayoutPos[18, 11].SetPoisition(2, 3, 3, 4);
            g_LayoutPos[18, 12].SetPoisition(3, 3, 4, 4);


            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[18, i].TopLeft.X = g_LayoutPos[18, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[18, i].TopLeft.Y = g_LayoutPos[18, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[18, i].BottomRight.X = g_LayoutPos[18, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[18, i].BottomRight.Y = g_LayoutPos[18, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 5;
            nSecondRowCount = 5;

            // Pattern 19 uses a 5 x 5 grid: a central 3 x 3 block plus a ring of 16 border cells,
            // 17 tiles in all.
            g_LayoutPos[19, 0].SetPoisition(1, 1, 4, 4);

            g_LayoutPos[19, 1].SetPoisition(0, 0, 1, 1);
            g_LayoutPos[19, 2].SetPoisition(1, 0, 2, 1);
            g_LayoutPos[19, 3].SetPoisition(2, 0, 3, 1);
            g_LayoutPos[19, 4].SetPoisition(3, 0, 4, 1);
            g_LayoutPos[19, 5].SetPoisition(4, 0, 5, 1);
            g_LayoutPos[19, 6].SetPoisition(0, 1, 1, 2);
            g_LayoutPos[19, 7].SetPoisition(4, 1, 5, 2);
            g_LayoutPos[19, 8].SetPoisition(0, 2, 1, 3);
            g_LayoutPos[19, 9].SetPoisition(4, 2, 5, 3);
            g_LayoutPos[19, 10].SetPoisition(0, 3, 1, 4);
            g_LayoutPos[19, 11].SetPoisition(4, 3, 5, 4);
            g_LayoutPos[19, 12].SetPoisition(0, 4, 1, 5);
            g_LayoutPos[19, 13].SetPoisition(1, 4, 2, 5);
            g_LayoutPos[19, 14].SetPoisition(2, 4, 3, 5);
            g_LayoutPos[19, 15].SetPoisition(3, 4, 4, 5);
            g_LayoutPos[19, 16].SetPoisition(4, 4, 5, 5);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[19, i].TopLeft.X = g_LayoutPos[19, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[19, i].TopLeft.Y = g_LayoutPos[19, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[19, i].BottomRight.X = g_LayoutPos[19, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[19, i].BottomRight.Y = g_LayoutPos[19, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 6;
            nSecondRowCount = 6;

            // Pattern 20 uses a 6 x 6 grid: a central 4 x 4 block plus a ring of 20 border cells,
            // 21 tiles in all.
            g_LayoutPos[20, 0].SetPoisition(1, 1, 5, 5);

            g_LayoutPos[20, 1].SetPoisition(0, 0, 1, 1);
            g_LayoutPos[20, 2].SetPoisition(1, 0, 2, 1);
            g_LayoutPos[20, 3].SetPoisition(2, 0, 3, 1);
            g_LayoutPos[20, 4].SetPoisition(3, 0, 4, 1);
            g_LayoutPos[20, 5].SetPoisition(4, 0, 5, 1);
            g_LayoutPos[20, 6].SetPoisition(5, 0, 6, 1);
            g_LayoutPos[20, 7].SetPoisition(0, 1, 1, 2);
            g_LayoutPos[20, 8].SetPoisition(5, 1, 6, 2);
            g_LayoutPos[20, 9].SetPoisition(0, 2, 1, 3);
            g_LayoutPos[20, 10].SetPoisition(5, 2, 6, 3);
            g_LayoutPos[20, 11].SetPoisition(0, 3, 1, 4);
            g_LayoutPos[20, 12].SetPoisition(5, 3, 6, 4);
            g_LayoutPos[20, 13].SetPoisition(0, 4, 1, 5);
            g_LayoutPos[20, 14].SetPoisition(5, 4, 6, 5);
            g_LayoutPos[20, 15].SetPoisition(0, 5, 1, 6);
            g_LayoutPos[20, 16].SetPoisition(1, 5, 2, 6);
            g_LayoutPos[20, 17].SetPoisition(2, 5, 3, 6);
            g_LayoutPos[20, 18].SetPoisition(3, 5, 4, 6);
            g_LayoutPos[20, 19].SetPoisition(4, 5, 5, 6);
            g_LayoutPos[20, 20].SetPoisition(5, 5, 6, 6);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[20, i].TopLeft.X = g_LayoutPos[20, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[20, i].TopLeft.Y = g_LayoutPos[20, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[20, i].BottomRight.X = g_LayoutPos[20, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[20, i].BottomRight.Y = g_LayoutPos[20, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 4;
            nSecondRowCount = 4;

            // Pattern 21 uses a 4 x 4 grid: a main tile 3 cells wide and the full height, plus 4
            // single cells stacked in the right column, 5 tiles in all.
            g_LayoutPos[21, 0].SetPoisition(0, 0, 3, 4);
            g_LayoutPos[21, 1].SetPoisition(3, 0, 4, 1);
            g_LayoutPos[21, 2].SetPoisition(3, 1, 4, 2);
            g_LayoutPos[21, 3].SetPoisition(3, 2, 4, 3);
            g_LayoutPos[21, 4].SetPoisition(3, 3, 4, 4);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[21, i].TopLeft.X = g_LayoutPos[21, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[21, i].TopLeft.Y = g_LayoutPos[21, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[21, i].BottomRight.X = g_LayoutPos[21, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[21, i].BottomRight.Y = g_LayoutPos[21, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 5;
            nSecondRowCount = 5;

            // Pattern 22 uses a 5 x 5 grid: a main tile 4 cells wide and the full height, plus 5
            // single cells in the right column, 6 tiles in all.
            g_LayoutPos[22, 0].SetPoisition(0, 0, 4, 5);
            g_LayoutPos[22, 1].SetPoisition(4, 0, 5, 1);
            g_LayoutPos[22, 2].SetPoisition(4, 1, 5, 2);
            g_LayoutPos[22, 3].SetPoisition(4, 2, 5, 3);
            g_LayoutPos[22, 4].SetPoisition(4, 3, 5, 4);
            g_LayoutPos[22, 5].SetPoisition(4, 4, 5, 5);


            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[22, i].TopLeft.X = g_LayoutPos[22, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[22, i].TopLeft.Y = g_LayoutPos[22, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[22, i].BottomRight.X = g_LayoutPos[22, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[22, i].BottomRight.Y = g_LayoutPos[22, i].BottomRight.Y / (float)(nSecondRowCount);
            }

            nFirstRowCount = 6;
            nSecondRowCount = 6;

            // This pattern uses a 6x6 divisor, matching the coordinates, so the tiles cover the
            // whole screen.
            g_LayoutPos[23, 0].SetPoisition(0, 0, 5, 6);
            g_LayoutPos[23, 1].SetPoisition(5, 0, 6, 1);
            g_LayoutPos[23, 2].SetPoisition(5, 1, 6, 2);
            g_LayoutPos[23, 3].SetPoisition(5, 2, 6, 3);
            g_LayoutPos[23, 4].SetPoisition(5, 3, 6, 4);
            g_LayoutPos[23, 5].SetPoisition(5, 4, 6, 5);
            g_LayoutPos[23, 6].SetPoisition(5, 5, 6, 6);

            for (int i = 0; i < (nFirstRowCount * nSecondRowCount); i++)
            {
                g_LayoutPos[23, i].TopLeft.X = g_LayoutPos[23, i].TopLeft.X / (float)(nFirstRowCount);
                g_LayoutPos[23, i].TopLeft.Y = g_LayoutPos[23, i].TopLeft.Y / (float)(nSecondRowCount);

                g_LayoutPos[23, i].BottomRight.X = g_LayoutPos[23, i].BottomRight.X / (float)(nFirstRowCount);
                g_LayoutPos[23, i].BottomRight.Y = g_LayoutPos[23, i].BottomRight.Y / (float)(nSecondRowCount);
            }
        }
        /// <summary>
        /// Starts one `Thread_VideoDecode` thread per slot of `m_lstDecThread`. When `nThreadCount`
        /// is positive and differs from the current length, new arrays are made with empty lists,
        /// which drops any tiles assigned earlier, so call this before `AddTile`. A count of zero
        /// or less keeps the existing arrays.
        /// </summary>
        public void StartVideoDecodingThread(int nThreadCount)
        {
            // A `MAX_TILE_IN_DEC_THREAD` of 0 turns decode threads off; `AddTile` then also skips
            // thread assignment, and tiles are decoded elsewhere.
            if (DEF_VALUE.MAX_TILE_IN_DEC_THREAD == 0)// Don't use the Thread.
                return;

            if (nThreadCount > 0)
            {
                if (m_lstDecThread == null || m_lstDecThread.Length != nThreadCount)
                    m_lstDecThread = new Thread[nThreadCount];

                if (m_lstDecTile == null || m_lstDecTile.Length != nThreadCount)
                    m_lstDecTile = new List<Tile>[nThreadCount];
            }

            // Set before the threads start, otherwise their loops would exit at once after an
            // earlier `StopVideoDecodingThread`.
            m_bDecodeThread = true;

            for (int i = 0; i < m_lstDecThread.Length; i++)
            {
                if (m_lstDecTile[i] == null)
                    m_lstDecTile[i] = new List<Tile>();

                // Each thread gets its index as the start argument, which picks its own list in
                // `m_lstDecTile`. These are foreground threads, so they keep the process alive
                // until they are stopped.
                m_lstDecThread[i] = new Thread(new ParameterizedThreadStart(Thread_VideoDecode));
                m_lstDecThread[i].Start(i);
            }
        }

        /// <summary>
        /// Same setup as `StartVideoDecodingThread`, but the threads run `Thread_SetupVideoDecode`,
        /// which skips tiles in the fake-closed state.
        /// </summary>
        public void StartSetupVideoDecodingThread(int nThreadCount)
        {
            if (DEF_VALUE.MAX_TILE_IN_DEC_THREAD == 0)// Don't use the Thread.
                return;

            if (nThreadCount > 0)
            {
                if (m_lstDecThread == null || m_lstDecThread.Length != nThreadCount)
                    m_lstDecThread = new Thread[nThreadCount];

                if (m_lstDecTile == null || m_lstDecTile.Length != nThreadCount)
                    m_lstDecTile = new List<Tile>[nThreadCount];
            }

            m_bDecodeThread = true;

            for (int i = 0; i < m_lstDecThread.Length; i++)
            {
                if (m_lstDecTile[i] == null)
                    m_lstDecTile[i] = new List<Tile>();

                m_lstDecThread[i] = new Thread(new ParameterizedThreadStart(Thread_SetupVideoDecode));
                m_lstDecThread[i].Start(i);
            }
        }

        /// <summary>
        /// Stops every decode thread. Because the flag is cleared first, a thread that fails while
        /// stopping is not restarted by its own exception handler.
        /// </summary>
        public void StopVideoDecodingThread()
        {
            // exit thread

            m_bDecodeThread = false;

            if (m_lstDecThread != null)
            {
                for (int i = 0; i < m_lstDecThread.Length; i++)
                {
                    if (m_lstDecThread[i] != null)
                    {
                        // `Join(10000)` returns false when a thread is still running after 10
                        // seconds; only then is the thread aborted.
                        if (!m_lstDecThread[i].Join(10000) && m_lstDecThread[i].IsAlive) // waiting thread over 10 sec
                        {
                            // `Abort` raises `ThreadAbortException` inside the loop. The thread's
                            // own handler logs it and does not restart the thread.
                            m_lstDecThread[i].Abort();  // cancel thread.
                            m_lstDecThread[i].Join();   // wait untill thread die.
                        }

                        // Cleared so that a later start creates a fresh `Thread` object for this
                        // slot.
                        m_lstDecThread[i] = null;
                    }
                }
            }
        }


        /// <summary>
        /// Body of each decode thread. About once a millisecond it decodes, then renders, the next
        /// frame of every tile in its own list.
        /// </summary>
        public void Thread_VideoDecode(object data)
        {
            // The start argument is the index of this thread's list in `m_lstDecTile`.
            int nIndex = (int)data;

            TimeBeginPeriod(1); // set Timer Resolution

            try
            {
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[Thread report] TileCenter:Thread_VideoDecode ID : " + AppDomain.GetCurrentThreadId().ToString());

                while (m_bDecodeThread)
                {
                    // Yields between passes; with 1 ms timer resolution this limits the thread to
                    // roughly a thousand passes a second.
                    Thread.Sleep(1);

                    // `AddTile` and `DeleteAllTile` take the same lock, so the list cannot change
                    // during a pass.
                    lock (m_lstDecTile[nIndex])
                    {
                        // All tiles in the list are decoded before any of them is rendered, so
                        // each render step works on a frame decoded in the same pass.
                        foreach (Tile tile in m_lstDecTile[nIndex])
                        {
                            tile.DecodeNextVideoFrame_advRen();
                        }

                        foreach (Tile tile in m_lstDecTile[nIndex])
                        {
                            tile.RenderNextVideoFrame_advRen();
                        }
                    }
                }
            }
            catch (ThreadAbortException e)
            {
                // An aborted thread ends here without being restarted.
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXCEPTION] TileCenter.Thread_VideoDecode : " + e.Message);
            }
            catch (Exception e)
            {
                // Any other exception ends this thread. If decoding is still enabled, a new thread
                // takes over the same slot and list, so one failing frame does not stop the list
                // for good.
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXCEPTION] TileCenter.Thread_VideoDecode(remake) : " + e.Message);

                if (m_bDecodeThread)
                {
                    m_lstDecThread[(int)data] = new Thread(new ParameterizedThreadStart(Thread_VideoDecode));
                    m_lstDecThread[(int)data].Start(data);
                }
            }
        }

        /// <summary>
        /// Same loop as `Thread_VideoDecode` except that it does not call `TimeBeginPeriod` and it
        /// skips tiles whose `m_nFakeCloseState` is `FAKE_CLOSED`.
        /// </summary>
        public void Thread_SetupVideoDecode(object data)
        {
            int nIndex = (int)data;

            try
            {
                while (m_bDecodeThread)
                {
                    Thread.Sleep(1);

                    lock (m_lstDecTile[nIndex])
                    {
                        foreach (Tile tile in m_lstDecTile[nIndex])
                        {
                            // A fake-closed tile stays in the list but is neither decoded nor
                            // rendered until its state changes.
                            if (tile.m_nFakeCloseState != CONDITION.FAKE_CLOSED)
                            {
                                tile.DecodeNextVideoFrame_advRen();
                            }
                        }

                        foreach (Tile tile in m_lstDecTile[nIndex])
                        {
                            if (tile.m_nFakeCloseState != CONDITION.FAKE_CLOSED)
                            {
                                tile.RenderNextVideoFrame_advRen();
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException e)
            {
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXCEPTION] TileCenter.Thread_SetupVideoDecode : " + e.Message);
            }
            catch (Exception e)
            {
                // The restart follows the same rule as in `Thread_VideoDecode`: a new thread is
                // started for this slot only while `m_bDecodeThread` is true.
                LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXCEPTION] TileCenter.Thread_SetupVideoDecode(remake) : " + e.Message);

                if (m_bDecodeThread)
                {
                    m_lstDecThread[(int)data] = new Thread(new ParameterizedThreadStart(Thread_SetupVideoDecode));
                    m_lstDecThread[(int)data].Start(data);
                }
            }
        }

        /// <summary>
        /// Full screen tick check
        /// </summary>
        /// <param name="state"></param>
        private void OnTimer(object state)
        {
            // `SetFullScreen` sets the tick to 0 when a timed full screen is cancelled or left, so
            // a late callback does nothing.
            if (m_nFullScreenTick == 0) return;

            // The timeout acts on whichever tile is selected when it fires, not on a tile
            // remembered at arm time.
            BaseTile tile = GetSelectedTile();

            if (tile != null && tile.bFullScreen)
            {
                // Because the tile is full screen, `!tile.bFullScreen` is false, so this call
                // leaves full screen; that path also resets the tick to 0.
                SetFullScreen(!tile.bFullScreen, tile.nTileID, 0, false);
            }

            LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXCEPTION] TileCenter.OnTimer : " + DateTime.Now);
        }
        /// <summary>
        /// Basic functions
        /// </summary>
        /// <param name="tile"></param>
        public void AddTile(BaseTile tile)
        {
            // The whole insertion runs under the list lock, so the list count used to pick a
            // decode thread cannot change before the tile is appended.
            lock (m_lstTile)
            {
                // The exact-type test sends only plain `Tile` objects to decode threads;
                // subclasses and map tiles are never assigned.
                if (tile.GetType() == typeof(Tile) && DEF_VALUE.MAX_TILE_IN_DEC_THREAD >= 1)
                {
                    // Round-robin by the tile's future list position, counting map tiles too. With
                    // 3 lists, positions 0, 1, 2 and 3 go to lists 0, 1, 2 and 0. If a map tile
                    // holds position 0, the first video tile goes to list 1.
                    int nThreadIndex = m_lstTile.Count % m_lstDecTile.Length;

                    // `DeleteAllTile` sets the lists to null, so a list is created again on first
                    // use.
                    if (m_lstDecTile[nThreadIndex] == null)
                        m_lstDecTile[nThreadIndex] = new List<Tile>();

                    // Locks the chosen list because its decode thread walks the same list under
                    // this lock.
                    lock (m_lstDecTile[nThreadIndex])
                        m_lstDecTile[nThreadIndex].Add((Tile)tile);
                }

                m_lstTile.Add(tile);
            }
        }
        /// <summary>
        /// Add tile Setting
        /// </summary>
        /// <param name="sysInfo"></param>
        public void SetIV_LinkMap_MoveMapIcon_Status(SystemInfo sysInfo)
        {
            // Copies `SystemInfo` display options to tiles: map-link and mini-map settings go to
            // exact `MapTile` objects, and the IV rule flag goes to exact `Tile` objects.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {

                    if (tile.GetType() == typeof(MapTile))
                    {
                        tile.bEventMapLink = sysInfo.m_bEventMapLink;
                        tile.bEventMoveMapIcon = sysInfo.m_bEventMoveMapIcon;
                        ((MapTile)tile).bEnableMiniMapMode = sysInfo.m_bEnableMiniMapMode;

                        ((MapTile)tile).fMiniMapSizeRatio = sysInfo.m_fMiniMapSizeRatio;
                        ((MapTile)tile).nMiniMapPosition = sysInfo.m_nMiniMapPos;
                    }
                    if (tile.GetType() == typeof(Tile))
                    {
                        Tile vTile = (Tile)tile;
                        vTile.bDisplayIvRule = sysInfo.m_bDisplayIVRule;

                    }
                }

                // The mini-map is not in `m_lstTile`, so it gets the same map settings here.
                if (MiniMapTile != null)
                {
                    MiniMapTile.bEventMapLink = sysInfo.m_bEventMapLink;
                    MiniMapTile.bEventMoveMapIcon = sysInfo.m_bEventMoveMapIcon;


                        MiniMapTile.bEnableMiniMapMode = sysInfo.m_bEnableMiniMapMode;
                        MiniMapTile.bEnableMiniMapMode = sysInfo.m_bEnableMiniMapMode;
                        MiniMapTile.fMiniMapSizeRatio = sysInfo.m_fMiniMapSizeRatio;
                        MiniMapTile.nMiniMapPosition = sysInfo.m_nMiniMapPos;
                }
            }
        }

        /// <summary>
        /// Passes all ten event colours to every exact `Tile`; map tiles are skipped.
        /// </summary>
        public void SetTileEventColor(
            Color color_DeviceSensor,
            Color color_CameraMotionDetect,
            Color color_CameraVideoLoss,
            Color color_CameraVideoAnalysis,
            Color color_CameraAudioDetect,
            Color color_External, // external alarm
            Color color_Intrusion,
            Color color_VA_Dwell,
            Color color_VA_Occupy,

            Color color_FogDetect)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile))
                        continue;

                    Tile streamTile = (Tile)tile;

                    streamTile.SetTileEventColor(
            color_DeviceSensor,
            color_CameraMotionDetect,
            color_CameraVideoLoss,
            color_CameraVideoAnalysis,
            color_CameraAudioDetect,
            color_External,
            color_Intrusion,
            color_VA_Dwell,
            color_VA_Occupy,
            color_FogDetect);
                }
            }
        }

        /// <summary>
        /// Turns IV rule display on or off for every exact `Tile`.
        /// </summary>
        public void SetIVEnable(bool bIVEnable)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {

                    if (tile.GetType() == typeof(Tile))
                    {
                        Tile vTile = (Tile)tile;
                        vTile.bDisplayIvRule = bIVEnable;

                    }
                }

            }
        }

        /// <summary>
        /// Linear search by tile ID over all tile types; the first match in list order wins, and
        /// null is returned if none matches.
        /// </summary>
        public BaseTile GetTile(uint nTileID)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.nTileID == nTileID)
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Lookup by list position; a position out of range returns null instead of throwing.
        /// </summary>
        public BaseTile GetTile(int nIndex)
        {
            lock (m_lstTile)
            {
                if (nIndex < 0 || nIndex >= m_lstTile.Count)
                    return null;

                return m_lstTile[nIndex];
            }
        }

        /// <summary>
        /// Treats the argument as a list position. A position past the end returns null, but a
        /// negative value is not checked, so it reaches the list indexer, which throws.
        /// </summary>
        public BaseTile GetTileByTileIndex(int nTileID)
        {
            lock (m_lstTile)
            {
                if (m_lstTile.Count > nTileID && m_lstTile[nTileID] != null)
                {
                    return m_lstTile[nTileID];
                }
            }

            return null;
        }

        /// <summary>
        /// First tile in list order whose status says it is recording, or null.
        /// </summary>
        public BaseTile GetRecordTile()
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.Status.m_bRecord)
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// First exact `Tile` with the microphone or the speaker on, or null.
        /// </summary>
        public BaseTile GetMicSpeakerTile()
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() == typeof(Tile))
                    {
                        if (((Tile)tile).bMic || ((Tile)tile).bSpeaker)
                        {
                            return tile;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the live status object of the first tile showing the camera, not a copy, or
        /// null.
        /// </summary>
        public CommonLib.Control.TileStatus GetTileStatus(Guid CamUID)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.Status.m_CamUuid == CamUID)
                        return tile.Status;
                }
            }

            return null;
        }

        /// <summary>
        /// Only logs and forces a full garbage collection.
        /// </summary>
        public void HoldRenderingOfDecoder()
        {
            LogManager.OutputDebugString(LOG_SWITCH.FUNCTION, this, "[EXECUTE] TileCenter.HoldRenderingOfDecoder");
            GC.Collect();
        }

        /// <summary>
        /// Only logs.
        /// </summary>
        public void ResumeRenderingOfDecoder()
        {
            LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this, "[EXECUTE] TileCenter.ResumeRenderingOfDecoder");
        }
        /// <summary>
        /// Find property tile (or tiles to control property)
        /// </summary>
        /// <returns></returns>
        public List<CommonLib.Control.TileStatus> GetMediaOpenedTilesStatus()
        {
            // Collects the status objects of video tiles with media open that are not hidden. The
            // caller gets a new list that holds the same status objects.
            List<CommonLib.Control.TileStatus> tilestatus = new List<CommonLib.Control.TileStatus>();
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (tile.Status.m_bMediaOpen && !tile.bHide) tilestatus.Add(tile.Status);
                }
            }
            return tilestatus;
        }
        

        /// <summary>
        /// Matches by media ID among tiles with media open, so a closed tile with the same ID is
        /// ignored.
        /// </summary>
        public Tile GetTileWithMediaID(uint nMediaID)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (((Tile)tile).bMediaOpen && ((Tile)tile).nMediaID == nMediaID)
                        return (Tile)tile;
                }
            }

            return null;
        }
        /// <summary>
        /// Find camera opened - filtered with bHide
        /// </summary>
        /// <param name="nCamUID"></param>
        /// <returns></returns>
        public Tile GetTileWithCamUID(Guid nCamUID)
        {
            // Hidden tiles are skipped here; `GetTileWithCamUIDFromAll` is the variant that also
            // finds hidden ones.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (((Tile)tile).bMediaOpen && !tile.bHide && ((Tile)tile).nCamUID == nCamUID)
                        return (Tile)tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Same as `GetTileWithCamUID`, except that hidden tiles with open media also match.
        /// </summary>
        public Tile GetTileWithCamUIDFromAll(Guid nCamUID)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (((Tile)tile).bMediaOpen && ((Tile)tile).nCamUID == nCamUID)
                        return (Tile)tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Restricted to exact `Tile`, so a map tile with the requested ID returns null.
        /// </summary>
        public Tile GetTileWithTileID(uint nTileID)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (tile.nTileID == nTileID)
                        return (Tile)tile;
                }
            }

            return null;
        }
        /// <summary>
        /// Return Tiles Streaming 
        /// </summary>
        /// <returns></returns>
        public List<Tile> GetTileWithMediaOpenStatus()
        {
            // Open video tiles, excluding panorama layout tiles; `Fire_DeviceConnect` uses this
            // set.
            List<Tile> tilestatus = new List<Tile>();
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (((Tile)tile).bMediaOpen && !tile.Status.m_bPanoramaLayoutTile) tilestatus.Add((Tile)tile);
                }
            }
            return tilestatus;
        }
        /// <summary>
        /// find tile with uuid
        /// </summary>
        /// <param name="nDeviceUID"></param>
        /// <returns></returns>
        public List<Tile> GetTileWithDeviceUID(Guid nDeviceUID)
        {
            // Returns every open video tile of the device (one device can feed several tiles); the
            // list is empty if none match.
            List<Tile> tiles = new List<Tile>();
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile)) continue;
                    if (((Tile)tile).bMediaOpen && ((Tile)tile).nDeviceUID == nDeviceUID)
                        tiles.Add((Tile)tile);
                }
            }

            return tiles;
        }

        /// <summary>
        /// Returns the list position of the video tile with this ID, where positions count every
        /// element, map tiles included. With [MapTile, Tile id 7], ID 7 gives 1. A missing ID also
        /// gives 0, which cannot be told apart from position 0.
        /// </summary>
        public uint GetTileIdxWithTileID(uint nTileID)
        {
            uint ret = 0;
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() == typeof(Tile)
                        && ((Tile)tile).nTileID == nTileID)
                    {
                        return ret;
                    }
                    ret++;
                }
            }
            return 0;
        }

        /// <summary>
        /// First full-screen tile in list order, or null.
        /// </summary>
        public BaseTile GetTileFullScreen()
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.bFullScreen) return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first located tile after the given tile in list order. It does not wrap, so
        /// the last tile, or a tile that is not in the list, gives null.
        /// </summary>
        public BaseTile GetNextTile(BaseTile tile)
        {
            bool bOriginFind = false;

            lock (m_lstTile)
            {
                foreach (BaseTile dtile in m_lstTile)
                {
                    if (bOriginFind && dtile.bLocated)
                        return dtile;

                    if (tile.nTileID == dtile.nTileID)
                        bOriginFind = true;
                }
            }

            return null;
        }

        /// <summary>
        /// First exact `MapTile` in the list, or null.
        /// </summary>
        public MapTile GetMapTile()
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() == typeof(MapTile))
                        return (MapTile)tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Delete all tile
        /// </summary>
        public void DeleteAllTile()
        {
            // Threads are stopped first so that no decode loop is still walking a list while it is
            // cleared.
            StopVideoDecodingThread();

            if (m_lstDecTile != null)
            {
                // Holds the array lock and then each list's lock, so `Clear` waits for any pass
                // still running under that list.
                lock (m_lstDecTile)
                {
                    for (int j = 0; j < m_lstDecTile.Length; j++)
                    {
                        if (m_lstDecTile[j] != null)
                        {
                            lock (m_lstDecTile[j])
                            {
                                m_lstDecTile[j].Clear();
                            }
                        }

                        // Lists are left null; `AddTile` and the thread-start methods create them
                        // again on demand.
                        m_lstDecTile[j] = null;
                    }
                }
            }


            lock (m_lstTile)
            {
                for (int i = 0; i < m_lstTile.Count; i++)
                {
                    if (m_lstTile[i] != null)
                    {
                        // Each tile is disposed before the list is cleared, so the tiles' own
                        // resources are freed here and not by the garbage collector.
                        m_lstTile[i].Dispose();
                    }
                }

                m_lstTile.Clear();
            }

            // The mini-map is disposed separately because it is not in `m_lstTile`.
            if (m_tileMiniMap != null)
            {
                lock (m_tileMiniMap)
                {
                    m_tileMiniMap.Dispose();
                }
            }

            // Ends by disposing the timer, clearing the media-control delegate and forcing a
            // garbage collection.
            Release();
        }
        /// <summary>
        /// Restore dx sound
        /// </summary>
        /// <param name="DsDevice"></param>
        public void RestoreDxSound(Device DsDevice)
        {
            // Hands a new DirectSound device to every exact `Tile`, for example after the sound
            // device has been recreated.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() == typeof(Tile))
                        ((Tile)tile).RestoreDxSound(DsDevice);
                }
            }
        }
        /// <summary>
        /// Release tile center resource
        /// </summary>
        public void Release()
        {
            // Disposing the timer here means a pending full-screen timeout can no longer fire.
            if (m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
            // After this, code paths that hide or reopen tiles need `TileMediaControl` to be
            // assigned again before they run.
            if (TileMediaControl != null)
                TileMediaControl = null;

            GC.Collect();
        }
        /// <summary>
        /// Set screen size
        /// </summary>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        public void SetScreenSize(int nWidth, int nHeight)
        {
            // Only stores the size; tiles keep their old rectangles until `SetLayoutPattern` runs
            // again.
            if (m_ScreenSize.Width == nWidth && m_ScreenSize.Height == nHeight)
                return;

            m_ScreenSize.Width = nWidth;
            m_ScreenSize.Height = nHeight;
        }
        /// <summary>
        /// Change layout
        /// </summary>
        /// <param name="nScreenMode"></param>
        /// <param name="nPattern"></param>
        public void SetLayoutPattern(SCREEN_MODE nScreenMode, LAYOUT_PATTERN nPattern)
        {
            // No layout is done until a non-zero screen size is known, because every rectangle is
            // a fraction of it.
            if (m_ScreenSize.Width == 0 || m_ScreenSize.Height == 0)
                return;

            // Both values are rebuilt by the loop below, so they describe only the new layout.
            m_nFullScreenTileID = 0;
            m_nLocatedTileCount = 0;
            m_nLayoutPattern = nPattern;
            // Written into the shared `XParams` object, which the loop below then hands to every
            // tile.
            m_Params.nScreenMode = nScreenMode;

            BaseTile[] tiles = null;

            lock (m_lstTile)
            {
                // move event tile to index 0.
                if (nScreenMode != SCREEN_MODE.NONE)
                {
                    // When the mode is not `NONE`, the first map tile is moved: to the front in
                    // `EVENT_BASIC`, `TIME_MACHINE` and `PLAYBACK_CURRENT_TIME` modes, and to the
                    // end otherwise. The `break` right after the move stops the `foreach` before
                    // it touches the changed list, which would otherwise throw
                    // `InvalidOperationException`.
                    foreach (BaseTile tile in m_lstTile)
                    {
                        if (tile.GetType() != typeof(MapTile))
                            continue;

                        m_lstTile.Remove(tile);

                        // `m_Params.nScreenMode` already equals `nScreenMode` at this point,
                        // because it was assigned just above.
                        if (nScreenMode == SCREEN_MODE.EVENT_BASIC || nScreenMode == SCREEN_MODE.TIME_MACHINE ||
                            m_Params.nScreenMode == SCREEN_MODE.PLAYBACK_CURRENT_TIME)
                        {
                            m_lstTile.Insert(0, tile);
                            break;
                        }
                        else
                        {
                            m_lstTile.Add(tile);
                            break;
                        }
                    }
                }

                // The loop below, including the `TileMediaControl` callbacks, runs on this
                // snapshot outside the list lock.
                tiles = new BaseTile[m_lstTile.Count];
                m_lstTile.CopyTo(tiles); // copy instance to ...
            }

            Size sizeScreen = new Size(m_ScreenSize.Width, m_ScreenSize.Height);

            // A tile's snapshot position selects its slot, so list order decides where each tile
            // appears.
            for (int nTile = 0; nTile < tiles.Length; nTile++)
            {
                BaseTile tile = tiles[nTile];
                tile.SetXParams(m_Params);

                // Map modes: the map fills the screen and video tiles are small fixed-size boxes
                // laid over it.
                if (nScreenMode == SCREEN_MODE.TIME_MACHINE || m_Params.nScreenMode == SCREEN_MODE.PLAYBACK_CURRENT_TIME)
                {
                    if (tile.GetType() == typeof(MapTile))
                    {
                        tile.bVisible = true;
                        tile.bLocated = true;
                        tile.bFullScreen = false;

                        // Slot 0 of pattern 0 is (0, 0)–(1, 1), so the map tile covers the whole
                        // screen.
                        int nX = (int)(g_LayoutPos[0, 0].TopLeft.X * m_ScreenSize.Width);
                        int nY = (int)(g_LayoutPos[0, 0].TopLeft.Y * m_ScreenSize.Height);
                        int nX2 = (int)(g_LayoutPos[0, 0].BottomRight.X * m_ScreenSize.Width);
                        int nY2 = (int)(g_LayoutPos[0, 0].BottomRight.Y * m_ScreenSize.Height);

                        Rectangle rect = new Rectangle(nX, nY, nX2 - nX, nY2 - nY);
                        tile.SetTileRect(rect, sizeScreen);
                    }
                    else if (tile.GetType() == typeof(Tile))
                    {
                        // In map modes a video tile is shown only when its media is open, and only
                        // shown tiles count as located.
                        tile.bVisible = tile.Status.m_bMediaOpen ? true : false;
                        tile.bLocated = tile.bVisible;
                        tile.bFullScreen = false;

                        if (tile.bLocated) m_nLocatedTileCount++;

                        // Uses the 4 x 4 grid of pattern 5, shifted by one, which assumes the map
                        // tile sits at position 0. Position 2 uses slot 1, whose TopLeft (0.25, 0)
                        // becomes (187, 0) on the 748 x 440 area. Only slots 0–15 are set, so any
                        // later position lands at (0, 0).
                        int nX = (int)(g_LayoutPos[5, nTile - 1].TopLeft.X * 748);
                        int nY = (int)(g_LayoutPos[5, nTile - 1].TopLeft.Y * 440);
                        int nX2 = (int)(g_LayoutPos[5, nTile - 1].BottomRight.X * 748);
                        int nY2 = (int)(g_LayoutPos[5, nTile - 1].BottomRight.Y * 440);

                        // The width and height come from `m_BaseSizeTileInMap`; only the top-left
                        // corner comes from the slot.
                        Rectangle rect = new Rectangle(nX, nY, m_BaseSizeTileInMap.Width, m_BaseSizeTileInMap.Height);
                        tile.SetTileRect(rect, sizeScreen);
                    }
                }
                else
                {
                    // Only the first tile past the screen limit is hidden here. The loop then
                    // stops, so any tiles after it keep their earlier flags.
                    if (nTile >= DEF_VALUE.MAX_SCREEN_TILE_NUM)
                    {
                        tile.bLocated = false;
                        tile.bVisible = false;
                        break;
                    }

                    // Remembered before the flags below reset `bFullScreen`, so
                    // `nFullScreenTileID` reports which tile was full screen.
                    if (tile.bFullScreen)
                        m_nFullScreenTileID = tile.nTileID;

                    // A zero-area slot means the pattern has no place for this position. For
                    // example, pattern 12 has 6 tiles, so positions 6–63 read all-zero slots.
                    if ((g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.X == g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.X) ||
                        (g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.Y == g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.Y)
                        )
                    {
                        // assign Not visible

                        tile.bLocated = false;
                        tile.bVisible = false;
                        tile.bFullScreen = false;

                        // Non-map tiles are treated as `Tile`. An open tile that loses its place
                        // is marked hidden and its media is closed through the owner callback.
                        if (tile.GetType() != typeof(MapTile))
                        {
                            if (((Tile)tile).bMediaOpen && !tile.bHide)
                            {
                                tile.bHide = true; // hide Tile
                                TileMediaControl((Tile)tile, false);
                            }
                        }
                    }
                    else
                    {
                        // The tile has a slot: it becomes located and visible, and any earlier
                        // full-screen state is cleared.
                        tile.bLocated = true;
                        tile.bVisible = true;
                        tile.bFullScreen = false;

                        if (tile.GetType() != typeof(MapTile))
                        {
                            // A hidden tile that gets a slot again is reopened. For a synchronised
                            // playback sub stream, it first copies the recording time, speed and
                            // control state from a visible tile of the same device (the last match
                            // in the loop wins), so it rejoins in step.
                            if (tile.bHide)
                            {
                                if ((tile.Status.m_nStreamType == STREAM_TYPE.PLAYBACK_SUB) && (tile.Status.m_nPlayCapV2 & CommonLib.Channels.Entities.PLAYBACK_CAP.SYNC_PLAY) == CommonLib.Channels.Entities.PLAYBACK_CAP.SYNC_PLAY)
                                {
                                    foreach (BaseTile dtile in tiles)
                                    {
                                        if (dtile.GetType() == typeof(MapTile)) continue;

                                        if (dtile.Status.m_DeviceUuid == tile.Status.m_DeviceUuid && !dtile.bHide)
                                        {
                                            ((Tile)tile).tRecTime = ((Tile)dtile).tRecTime;
                                            tile.Status.m_nPbSpeed = dtile.Status.m_nPbSpeed;
                                            tile.Status.m_nPbCtrl = dtile.Status.m_nPbCtrl;
                                        }
                                    }
                                }
                                // The media is reopened before `bHide` is cleared, so the tile is
                                // shown only after the reopen has been requested.
                                TileMediaControl((Tile)tile, true);
                                tile.bHide = false; // show tile
                            }
                        }

                        if (tile.GetType() == typeof(MapTile))
                        {
                            // Map tile corners are taken one pixel in. With pattern 1 (2 x 2) at
                            // position 0 on a 1920 x 1080 screen this gives (0, 0) to (959, 539).
                            // Its screen size argument is its own rectangle size, not the screen
                            // size.
                            int nX = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.X * sizeScreen.Width);
                            int nY = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.Y * sizeScreen.Height);
                            int nX2 = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.X * sizeScreen.Width - 1);
                            int nY2 = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.Y * sizeScreen.Height - 1);

                            Rectangle rect = new Rectangle(nX, nY, nX2 - nX, nY2 - nY);
                            tile.SetTileRect(rect, new Size(rect.Width, rect.Height));
                        }
                        else
                        {
                            // Video tile corners are not taken in, so neighbouring tiles share
                            // edges. Pattern 1, position 0 on 1920 x 1080 gives a 960 x 540
                            // rectangle.
                            int nX = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.X * sizeScreen.Width);
                            int nY = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].TopLeft.Y * sizeScreen.Height);
                            int nX2 = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.X * sizeScreen.Width);
                            int nY2 = (int)(g_LayoutPos[(int)m_nLayoutPattern, nTile].BottomRight.Y * sizeScreen.Height);

                            Rectangle rect = new Rectangle(nX, nY, nX2 - nX, nY2 - nY);
                            tile.SetTileRect(rect, sizeScreen);

                            // Counts only video tiles placed through this branch; map tiles are
                            // not counted.
                            m_nLocatedTileCount++;
                        }


                    }
                }
            } // end of for do of each tiles

            // The mini-map follows the map tile's new rectangle, so it must be placed after the
            // loop.
            SetMiniMapTileRect();

        }

        /// <summary>
        /// Places the mini-map inside the map tile. `m_tileMiniMap` must be set whenever a map tile
        /// exists, because it is read without a null check.
        /// </summary>
        public void SetMiniMapTileRect()
        {
            MapTile maptile = GetMapTile();

            if (maptile != null)
            {
                Size screenSize = new Size(m_ScreenSize.Width, m_ScreenSize.Height);

                Rectangle rect = new Rectangle(0, 0, 0, 0);
                // The size is the map size minus a 120-pixel margin, times the ratio. A 1000 x 600
                // map with ratio 0.3 gives (880 × 0.3) x (480 × 0.3) = 264 x 144.
                rect.Width = (int)((maptile.TileRect.Width - 120) * m_tileMiniMap.fMiniMapSizeRatio);
                rect.Height = (int)((maptile.TileRect.Height - 120) * m_tileMiniMap.fMiniMapSizeRatio);

                // Keeps a 60-pixel gap from the chosen corner. With the 264 x 144 example on a
                // 1000-wide map, `RIGHT_TOP` sets X to mapX + 1000 − 264 − 60 = mapX + 676 and Y
                // to mapY + 60.
                switch (m_tileMiniMap.nMiniMapPosition)
                {
                    case MINIMAP_POSITION.RIGHT_TOP:
                        rect.X = maptile.TileRect.X + maptile.TileRect.Width - rect.Width - 60;
                        rect.Y = maptile.TileRect.Y + 60;
                        break;
                    case MINIMAP_POSITION.RIGHT_BOTTOM:
                        rect.X = maptile.TileRect.X + maptile.TileRect.Width - rect.Width - 60;
                        rect.Y = maptile.TileRect.Y + maptile.TileRect.Height - rect.Height - 60;
                        break;
                    case MINIMAP_POSITION.LEFT_TOP:
                        rect.X = maptile.TileRect.X + 60;
                        rect.Y = maptile.TileRect.Y + 60;
                        break;
                    case MINIMAP_POSITION.LEFT_BOTTOM:
                        rect.X = maptile.TileRect.X + 60;
                        rect.Y = maptile.TileRect.Y + maptile.TileRect.Height - rect.Height - 60;
                        break;
                    // Any other position value leaves the rectangle at (0, 0) on the screen, not
                    // relative to the map.
                    default:
                        break;
                }

                m_tileMiniMap.SetTileRect(rect, screenSize);
            }
        }
        /// <summary>
        /// Hands the Direct3D objects to every exact `Tile`. The texture arrays are passed by
        /// `ref`, so if a tile replaces an array, later tiles and the caller see the new array.
        /// </summary>
        public void SetDirect3DOfTiles(DxDevice DxDevice,
            DxSprite DxSprite,
            DxLine DxLine,
            DxFont DxFont,
            DxTexture[] lstTexture,
            ref DxTexture[] lstVideoTexture,
            ref DxTexture[] lstIVTexture,
            ref DxTexture[] lstMetaTexture,
            ref DxTexture[] lstFigureTexture,
            ref DxTexture[] lstIVIDTexture)
        {
            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...


            foreach (BaseTile tile in tiles)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                ((Tile)tile).InitDirect3D(DxDevice, DxSprite, DxLine, DxFont, lstTexture,
                    ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture,
                    ref lstIVIDTexture
                    );
            }
        }

        /// <summary>
        /// Sets the restore flag on every video tile, working on a snapshot outside the lock.
        /// </summary>
        public void SetRestoreStatus(bool bRestore)
        {
            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...


            foreach (BaseTile tile in tiles)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                ((Tile)tile).bRestore = bRestore;
            }
        }
        /// <summary>
        /// Passes the on-screen-display font and icon sizes to every video tile.
        /// </summary>
        public void SetOSD_Size(int FontSize, int IconSize)
        {
            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...


            foreach (BaseTile tile in tiles)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                ((Tile)tile).SetOSD_Size(FontSize, IconSize);
            }
        }
        /// <summary>
        /// Set Xparams
        /// </summary>
        /// <param name="Params"></param>
        public void SetXParams(XParams Params)
        {
            // Stores the new parameters and pushes them to every tile, map tiles included.
            m_Params = Params;

            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                    tile.SetXParams(Params);
            }
        }
        /// <summary>
        /// Set figure mode
        /// </summary>
        /// <param name="nFigureMode"></param>
        /// <param name="nFigureScreenMode"></param>
        public void SetFigureMode(FIGURE_MODE nFigureMode, FIGURE_SCREEN_TYPE nFigureScreenMode)
        {
            // Translates this namespace's figure modes into `XTile` values for every video tile. A
            // drawing mode also turns off flip, real size, keep-aspect-ratio and deinterlacing;
            // `NONE` sets only the mode and does not turn those options back on. Values not listed
            // in the switch leave a tile's mode unchanged.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.GetType() != typeof(Tile))
                        continue;

                    switch (nFigureMode)
                    {
                        case FIGURE_MODE.NONE:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.NONE;
                            break;

                        case FIGURE_MODE.SET_RECT:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_RECT;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;

                        case FIGURE_MODE.SET_POLY:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_POLY;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;

                        case FIGURE_MODE.SET_LINE:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_LINE;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;

                        case FIGURE_MODE.SET_POLY_EX:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_POLY_EX;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;

                        case FIGURE_MODE.SET_MASK_RECT:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_MASK_RECT;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;

                        case FIGURE_MODE.SET_BACKUP_MASK_RECT:
                            ((Tile)tile).nFigureMode = XTile.FIGURE_MODE.SET_BACKUP_MASK_RECT;
                            ((Tile)tile).bFlip = false;
                            ((Tile)tile).bRealSize = false;
                            ((Tile)tile).bKeepAspectRatio = false;
                            ((Tile)tile).bDeinterlacing = false;
                            break;
                    }

                    // Maps the figure screen type in the same way; values not listed leave the
                    // tile's current type as it is.
                    switch (nFigureScreenMode)
                    {
                        case FIGURE_SCREEN_TYPE.NONE:
                            ((Tile)tile).nFigureScreenType = XTile.FIGURE_SCREEN_TYPE.NONE;
                            break;
                        case FIGURE_SCREEN_TYPE.SMART_SEARCH:
                            ((Tile)tile).nFigureScreenType = XTile.FIGURE_SCREEN_TYPE.SMART_SEARCH;
                            break;
                        case FIGURE_SCREEN_TYPE.VIDEO_SUMMURY:
                            ((Tile)tile).nFigureScreenType = XTile.FIGURE_SCREEN_TYPE.VIDEO_SUMMURY;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Check & update texture
        /// </summary>
        public void CheckTexture()
        {
            // Has each video tile check and update its textures, working on a snapshot outside the
            // lock.
            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...


            foreach (BaseTile tile in tiles)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                ((Tile)tile).CheckTexture();
            }
        }
        /// <summary>
        /// 맵타일을 Render한다.
        /// </summary>
        /// <param name="bSelected"></param>
        public void RenderMapTile(bool bSelected)
        {
            // Requires a map tile in the list, since the result of `GetMapTile` is used without a
            // null check.
            MapTile maptile = GetMapTile();
            maptile.Render(bSelected);
        }
        public void RenderMiniMapTile(bool bSelected)
        {
            // Requires `MiniMapTile` to be set.
            m_tileMiniMap.Render(bSelected);
        }
        /// <summary>
        /// True as soon as one video tile averages more than 35 received frames per second: 30 fps
        /// gives false and 60 fps gives true. The 60 fps pass of `Render` draws only tiles above
        /// 45, so a tile at 40 turns this mode on but is not drawn by that pass.
        /// </summary>
        public bool IsNeed60fpsRender()
        {
            bool bNeedRendering = false;

            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...

            foreach (BaseTile tile in tiles)
            {
                if (tile.GetType() != typeof(Tile) || (tile.m_nAvgReceivedFPS <= 35))
                    continue;

                bNeedRendering = true;
                break;
            }

            return bNeedRendering;
        }
        /// <summary>
        /// 비디오를 Render한다.
        /// </summary>
        /// <param name="bSelected"></param>
        public void Render(DxDevice dxDevice, bool bSelected, uint nCpuUsage, bool b60fRenderMode, Rectangle fullRect, Rectangle dispRect)
        {
            // Works on a snapshot so that tiles can be rendered without holding the list lock.
            BaseTile[] tiles = null;

            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...

            // FPS audit.
            bool bReal1secPast = false;
            bool bReal1MinPast = false;
            // Length in seconds of the averaging window: `nBufferingSec`, but at least 3. A
            // setting of 2 gives 3 and a setting of 5 gives 5.
            int m_nMiliSecInTile = m_Params.nBufferingSec < 3 ? 3 : m_Params.nBufferingSec;
            uint nCurTick = timeGetTime();

            // The statistics windows advance only on normal passes; the extra 60 fps passes never
            // roll them over.
            if (!b60fRenderMode)
            {
                // The first call only records the start tick, so the first statistics window
                // starts from it.
                if (m_nRcvFPSLastTick == 0)
                {
                    m_nRcvFPSLastTick = nCurTick;
                }
                else
                {
                    // Frames drawn every 16 ms roll over on the 62nd pass (992 ms) rather than the
                    // 63rd (1008 ms).
                    if (nCurTick - m_nRcvFPSLastTick > 984) // An important value. - 자리비움을 반영하려면 1초로 하면 안 된다. 
                    {
                        m_nRcvFPSLastTick = nCurTick;
                        bReal1secPast = true;
                    }
                }

                // The total window is static, so with several instances the first one to reach 300
                // seconds logs and resets it.
                if (m_nTotalRcvFPSLastTick == 0)
                {
                    m_nTotalRcvFPSLastTick = nCurTick;
                }
                else
                {
                    // Every 300 s the totals are logged and reset. tiles[0] holds the
                    // total-received counter, so the window waits until the list is not empty.
                    if (tiles.Length > 0 && nCurTick - m_nTotalRcvFPSLastTick > 300000)
                    {
                        LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this,
                            "[Performance] XTile.OnMedia() Total Receive FPS of 300sec:" + tiles[0].nTotalRcvFPS);

                        LogManager.OutputDebugString(LOG_SWITCH.DEBUG, this,
                            "[Performance] Total Render Count of 300sec:" + m_TotalRenderCnt);

                        tiles[0].nTotalRcvFPS = 0;
                        m_TotalRenderCnt = 0;

                        // reset.
                        m_nTotalRcvFPSLastTick = nCurTick;
                    }
                }

                // With a window of 5 seconds, the average rolls over on the first pass more than
                // 5000 ms after the last rollover and sets `bReal1MinPast`.
                if (m_nAvgRcvFPSLastTick == 0)
                {
                    m_nAvgRcvFPSLastTick = nCurTick;
                }
                else
                {
                    if (nCurTick - m_nAvgRcvFPSLastTick > 1000 * m_nMiliSecInTile)
                    {
                        m_nAvgRcvFPSLastTick = nCurTick;
                        bReal1MinPast = true;
                    }
                }
            }

            int nVisibleTileCount = 0;
            // Increased atomically because the counter is static and shared across instances.
            System.Threading.Interlocked.Increment(ref m_TotalRenderCnt);
            foreach (BaseTile tile in tiles)
            {
                // Only video tiles bound to the device being rendered are drawn by this call.
                if (tile.GetType() != typeof(Tile) || tile.dxDevice != dxDevice)
                    continue;

                // The 60 fps pass draws only tiles averaging more than 45 received frames per
                // second.
                if (b60fRenderMode && tile.m_nAvgReceivedFPS <= 45)
                    continue;

                if (tile.GetType() == typeof(Tile))
                {
                    if (tile.bVisible)
                    {

                        // For `New_ManClient` viewers with a display rectangle, the tile rectangle
                        // is scaled into full-area coordinates with integer division. 3840 / 1920
                        // gives a factor of 2, but 2560 / 1920 gives 1. Tiles outside the display
                        // rectangle are skipped unless they are full screen.
                        if (dispRect.Width != 0 && dispRect.Height != 0
                        && ((Tile)tile).GetParams().nViewerType == MAN_TYPE.New_ManClient)
                        {
                            Rectangle realRect = new Rectangle();
                            realRect.X = fullRect.Width / dispRect.Width * tile.TileRect.X;
                            realRect.Y = fullRect.Height / dispRect.Height * tile.TileRect.Y;
                            realRect.Width = fullRect.Width / dispRect.Width * tile.TileRect.Width;
                            realRect.Height = fullRect.Height / dispRect.Height * tile.TileRect.Height;

                            bool bInside = true;

                            // Two rectangles miss each other when they are separated on either
                            // axis; rectangles that only touch at an edge count as outside.
                            if ((realRect.Left >= dispRect.Right) || (dispRect.Left >= realRect.Right))
                                bInside = false;

                            if ((realRect.Top >= dispRect.Bottom) || (dispRect.Top >= realRect.Bottom))
                                bInside = false;

                            if (bInside == false && tile.bFullScreen == false)
                            {
                                continue;
                            }
                        }

                        // full decoding
                        if (m_Params.nFullDecTileNum > 0)
                            ((Tile)tile).bFullDecoding = m_nVisibleTileCount > m_Params.nFullDecTileNum ? false : true;
                        else
                            ((Tile)tile).bFullDecoding = true;
                        // deblocking
                        if (m_Params.nDeblockingTileNum > 0)
                            ((Tile)tile).bDeblocking = m_nVisibleTileCount > m_Params.nDeblockingTileNum ? false : true;
                        else
                            ((Tile)tile).bDeblocking = true;

                        ((Tile)tile).bSequenceMode = m_bSequenceMode;
                        ((Tile)tile).Status.m_bEventLineBlink = m_bEventLineBlink;
                        (((Tile)tile).Status).m_bEventColorChanged = m_bEventColorChanged;
                        // Counts this pass's visible tiles. The full-decoding and deblocking
                        // choices above use the count from the previous normal pass: with
                        // `nFullDecTileNum` 4 and 9 visible tiles last pass, no tile decodes
                        // fully, and a limit of 0 or less means always full.
                        nVisibleTileCount++;
                    }
                    else if (b60fRenderMode)
                    {
                        // In the 60 fps pass a hidden tile is skipped; in a normal pass it is
                        // still rendered and its statistics still roll over.
                        continue;
                    }
                }

                // Hands the tile its render context for this pass: CPU usage, the full and display
                // rectangles, the layout pattern and the merge-event flag.
                tile.nCpuUsage = nCpuUsage;
                ((Tile)tile).m_XScreenFullRect = fullRect;
                ((Tile)tile).m_XScreenDispRect = dispRect;

                ((Tile)tile).m_nLayoutPattern = m_nLayoutPattern;
                ((Tile)tile).m_bMergeEvent = m_bMergeEvent;

                // Every frame drawn counts toward the render rate shown after the next one-second
                // rollover.
                tile.Render(bSelected);

                // set render fps.
                tile.m_nRenderFPS_calc++;

                // Once a second the running `_calc` counters are copied into the displayed values
                // and reset. Loss and deleted counts keep the previous value when this second's
                // count is 0.
                if (bReal1secPast)
                {
                    tile.m_nDecFPS = tile.m_nDecFPS_calc;

                    tile.m_nReceivedFPS = tile.m_nReceivedFPS_calc;
                    tile.m_nLossFPS = tile.m_nLossFPS_calc == 0 ? tile.m_nLossFPS : tile.m_nLossFPS_calc;
                    // Bytes per second become kilobits per second: 262144 bytes gives 256 × 8 =
                    // 2048.
                    tile.m_nBandwidth = tile.m_nBandwidth_calc / 1024 * 8; // 8KB/s x 8 = 64 kbps

                    tile.m_nDeletedFPS = tile.m_nDeletedFPS_calc == 0 ? tile.m_nDeletedFPS : tile.m_nDeletedFPS_calc;

                    tile.nRenderIPS = tile.m_nRenderFPS_calc;

                    tile.m_nDecFPS_calc = 0;

                    tile.m_nReceivedFPS_calc = 0;
                    tile.m_nLossFPS_calc = 0;
                    tile.m_nBandwidth_calc = 0;

                    tile.m_nDeletedFPS_calc = 0;

                    tile.m_nRenderFPS_calc = 0;
                }

                // At the end of each averaging window the received-frame average is recomputed
                // from the frames counted during the window.
                if (bReal1MinPast)
                { // start lagency for loop.

                    // Until a tile has decoded at least 6 first frames its average is reported as
                    // 0.
                    if (((Tile)tile).m_nFirstFrameDecoded < 6)
                    {
                        tile.m_nAvgReceivedFPS = 0;
                    }
                    else
                    {
                        if (tile.m_nAvgReceivedFPS == 0)
                        {
                            // The first real average is kept only if it reaches 15 fps. 90 frames
                            // in 3 seconds gives 30, which is kept; 30 frames gives 10, which
                            // becomes 0.
                            tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile >= 15 ? tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile : 0;
                        }
                        else if (tile.m_nAvgReceivedFPS != tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile)
                        {
                            // Playback streams take the new average directly, snapping 59 and 61
                            // to 60.
                            if (tile.Status.m_nStreamType == STREAM_TYPE.PLAYBACK_SUB
                                || tile.Status.m_nStreamType == STREAM_TYPE.PLAYBACK_MAIN
                                || tile.Status.m_nStreamType == STREAM_TYPE.RTSP_PLAYBACK_MP4)
                            {
                                tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile;
                                tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS == 59 ? 60 : tile.m_nAvgReceivedFPS;
                                tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS == 61 ? 60 : tile.m_nAvgReceivedFPS;
                            }
                            else
                            {
                                // A live stream measured above 59 fps is reported as 60.
                                if (tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile > 59)//60fps
                                {
                                    tile.m_nAvgReceivedFPS = 60;
                                }
                                else if (tile.m_nAvgReceivedFPS > 59 && tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile < 35)
                                {
                                    // A live stream that was at 60 or more and now measures under
                                    // 35 is set to 30, the value of `FULLSCREEN_MAXTIME`.
                                    tile.m_nAvgReceivedFPS = FULLSCREEN_MAXTIME;
                                }
                                else
                                {
                                    // Otherwise the average moves halfway toward the new value
                                    // using integer division, and snaps to it when 1 or less away.
                                    // From 20 toward 30 it goes 25, 27, 28, 29, and then snaps to
                                    // 30.
                                    int nDiff = (tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile) - tile.m_nAvgReceivedFPS;
                                    if (Math.Abs(nDiff) <= 1)
                                    {
                                        tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS_calc / m_nMiliSecInTile;
                                    }
                                    else
                                    {
                                        tile.m_nAvgReceivedFPS += (nDiff / 2);
                                    }
                                }

                                // Live averages are capped at 60.
                                tile.m_nAvgReceivedFPS = tile.m_nAvgReceivedFPS > 60 ? 60 : tile.m_nAvgReceivedFPS;
                            }

                            // Mean gap between received frames is the summed gap divided by the
                            // frame count, and 0 when no frames arrived.
                            tile.m_nAvgRcvGap = tile.m_nAvgReceivedFPS_calc == 0 ? 0 : (tile.m_nAvgRecievedFrameTimeGap_calc / tile.m_nAvgReceivedFPS_calc);
                        }
                        else
                        {
                            tile.m_nAvgRcvGap = tile.m_nAvgReceivedFPS_calc == 0 ? 0 : (tile.m_nAvgRecievedFrameTimeGap_calc / tile.m_nAvgReceivedFPS_calc);

                        }
                    }

                    // The maximum gap and the shortage are published and their counters reset. The
                    // displayed deleted and loss counts are also cleared at each window.
                    tile.m_nMaxRcvGap = tile.m_nMaxRcvGap_calc;

                    tile.m_nShortage = tile.m_nShortage_calc;

                    tile.m_nAvgReceivedFPS_calc = 0;
                    tile.m_nDeletedFPS = 0;
                    tile.m_nLossFPS = 0;
                    tile.m_nAvgRecievedFrameTimeGap_calc = 0;

                    tile.m_nMaxRcvGap_calc = 0;
                    tile.m_nShortage_calc = 0;

                } // end lagacy for loop.
            }

            // Only a normal pass publishes the visible count and clears the colour-changed flag,
            // so 60 fps passes leave both alone.
            if (!b60fRenderMode)
            {
                m_nVisibleTileCount = nVisibleTileCount;

                m_bEventColorChanged = false;
            }
        }
        /// <summary>
        /// processing user events
        /// </summary>
        /// <param name="nX"></param>
        /// <param name="nY"></param>
        /// <returns></returns>
        public BaseTile GetTileByMousePoint(int nX, int nY)
        {
            // The first tile in list order that reports any region other than `NONE` or `MAP_TILE`
            // wins, so on overlap the earlier tile is returned.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.FindRegion(nX, nY) != REGION_TYPE.NONE && tile.FindRegion(nX, nY) != REGION_TYPE.MAP_TILE)
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first tile that reports a hit in its map region.
        /// </summary>
        public BaseTile GetMapTileByMousePoint(int nX, int nY)
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.FindRegion(nX, nY) == REGION_TYPE.MAP_TILE)
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Tests only the mini-map, which is not in the list; the list lock is taken anyway.
        /// </summary>
        public bool GetMiniMapTileByMousePoint(int nX, int nY)
        {
            lock (m_lstTile)
            {
                if (MiniMapTile != null && MiniMapTile.FindRegion(nX, nY) == REGION_TYPE.MAP_TILE)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// First selected tile in list order. Other `Select*` methods call it while already holding
        /// the lock, which works because `lock` is re-entrant.
        /// </summary>
        public BaseTile GetSelectedTile()
        {
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.bSelected)
                        return tile;
                }
            }

            return null;
        }

        /// <summary>
        /// Only exact `Tile` objects can be selected. Every other tile, including map tiles, is
        /// deselected.
        /// </summary>
        public bool SelectTile(BaseTile tile)
        {
            if (tile.GetType() != typeof(Tile))
                return false;

            lock (m_lstTile)
            {
                foreach (BaseTile _tile in m_lstTile)
                {
                    if (tile.nTileID == _tile.nTileID)
                        _tile.bSelected = true;
                    else
                        _tile.bSelected = false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same test as `GetTileByMousePoint` but without taking the list lock, returning only
        /// whether a tile was hit.
        /// </summary>
        public bool IsMousePointOnCameraTile(int nX, int nY)
        {
            foreach (BaseTile tile in m_lstTile)
            {
                if (tile.FindRegion(nX, nY) != REGION_TYPE.NONE && tile.FindRegion(nX, nY) != REGION_TYPE.MAP_TILE)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// While any tile is full screen, the click point is ignored and selection moves to the
        /// last full-screen tile in list order.
        /// </summary>
        public BaseTile SelectTileByMousePoint(int nX, int nY)
        {
            BaseTile fullTile = null;

            lock (m_lstTile)
            {
                bool bFull = false;

                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.bFullScreen)
                    {
                        bFull = true;
                        fullTile = tile;
                    }
                }

                if (bFull)
                {
                    foreach (BaseTile tile in m_lstTile)
                    {
                        if (fullTile == tile)
                            tile.bSelected = true;
                        else
                            tile.bSelected = false;
                    }

                    return fullTile;
                }

                BaseTile selectedTile = null;
                // The hit video tile gets display level 1; every other video tile gets 2, 3, … in
                // list order.
                int nDispIdx = 2;

                bFull = false;
                foreach (BaseTile tile in m_lstTile)
                {
                    // Only the first hit is selected; later tiles under the same point are
                    // deselected.
                    if (!bFull && tile.FindRegion(nX, nY) != REGION_TYPE.NONE && tile.FindRegion(nX, nY) != REGION_TYPE.MAP_TILE)
                    {
                        tile.bSelected = true;
                        fullTile = tile;

                        bFull = true;

                        if (tile.GetType() == typeof(Tile))
                        {
                            ((Tile)tile).nDispLevel = 1;
                            selectedTile = tile;
                        }
                    }
                    else
                    {
                        tile.bSelected = false;

                        if (tile.GetType() == typeof(Tile))
                            ((Tile)tile).nDispLevel = nDispIdx++;
                    }
                }

                // In map modes the selected video tile moves to position 1, right after the map at
                // 0. This changes the order used by later hit tests, rendering and the next
                // `SetLayoutPattern`.
                if (selectedTile != null && (m_Params.nScreenMode == SCREEN_MODE.TIME_MACHINE || m_Params.nScreenMode == SCREEN_MODE.PLAYBACK_CURRENT_TIME))
                {
                    m_lstTile.Remove(selectedTile);
                    m_lstTile.Insert(1, selectedTile);
                }
            }

            return fullTile;
        }

        /// <summary>
        /// With a single tile it is returned without any change to selection. With no selection it
        /// returns null, and a full-screen selection is kept.
        /// </summary>
        public BaseTile SelectNextTile()
        {
            lock (m_lstTile)
            {
                if (m_lstTile.Count == 1)
                {
                    return m_lstTile[0];
                }

                BaseTile currentTile = GetSelectedTile();

                if (currentTile == null)
                    return null;

                if (currentTile.bFullScreen)
                    return currentTile;

                BaseTile tile = null;

                for (int i = 0; i < m_lstTile.Count; i++)
                {
                    tile = m_lstTile[i];

                    if (tile.GetType() != typeof(Tile))
                        continue;

                    if (currentTile.nTileID == tile.nTileID)
                    {
                        tile.bSelected = false;

                        // Searches forward with wrap-around. With 5 tiles and the current one at
                        // position 3, positions 4, 0, 1 and 2 are checked, and the first located,
                        // visible video tile is taken.
                        for (int j = 1; j < m_lstTile.Count; j++)
                        {
                            tile = m_lstTile[(i + j) % m_lstTile.Count];

                            if (tile.GetType() != typeof(Tile))
                                continue;

                            if (tile.bLocated && tile.bVisible)
                            {
                                tile.bSelected = true;
                                return tile;
                            }
                        }

                        break;
                    }
                }

                // Reached when no other tile qualifies, or the current tile is not an exact `Tile`
                // in the list; the current tile stays selected.
                currentTile.bSelected = true;

                return currentTile;
            }
        }

        /// <summary>
        /// Picks a neighbouring located, visible video tile for a controller direction, keeping the
        /// candidate closest on both axes. Single-tile, no-selection and full-screen cases return
        /// as in `SelectNextTile`.
        /// </summary>
        public BaseTile SelectTileByJoystic(CONTROLLER_SUBCOMMAND nAction)
        {
            lock (m_lstTile)
            {
                if (m_lstTile.Count == 1)
                {
                    return m_lstTile[0];
                }

                BaseTile currentTile = GetSelectedTile();

                if (currentTile == null)
                    return null;

                if (currentTile.bFullScreen)
                    return currentTile;

                BaseTile tile = null;
                BaseTile retTile = null;

                // -1 means no candidate has been found yet, so the distance checks are skipped for
                // the first one.
                int nMinHDiv = -1;
                int nMinVDiv = -1;

                for (int i = 0; i < m_lstTile.Count; i++)
                {
                    tile = m_lstTile[i];

                    if (tile.GetType() != typeof(Tile))
                        continue;

                    if (currentTile.nTileID == tile.nTileID)
                        continue;

                    switch (nAction)
                    {
                        // `LEFT` keeps tiles whose bottom edge is at or above the current top edge
                        // and whose left edge is not to the right of the current one.
                        case CONTROLLER_SUBCOMMAND.LEFT:
                            if (currentTile.TileRect.Y < tile.TileRect.Y + tile.TileRect.Height)
                                continue;

                            if (currentTile.TileRect.X < tile.TileRect.X)
                                continue;

                            // A candidate farther than the best so far on either axis is skipped.
                            // The best is updated in list order, so ties and trade-offs depend on
                            // list order.
                            if (nMinVDiv >= 0 && nMinVDiv < Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (nMinHDiv >= 0 && nMinHDiv < Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (!tile.bLocated || !tile.bVisible)
                                continue;

                            nMinHDiv = Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X));
                            nMinVDiv = Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y));

                            retTile = tile;
                            break;
                        case CONTROLLER_SUBCOMMAND.UP:
                            // `UP` keeps tiles whose top edge is at or below the current bottom
                            // edge and whose left edge is not to the right of the current one.
                            if (currentTile.TileRect.Y + currentTile.TileRect.Height > tile.TileRect.Y)
                                continue;

                            if (currentTile.TileRect.X < tile.TileRect.X)
                                continue;

                            if (nMinVDiv >= 0 && nMinVDiv < Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (nMinHDiv >= 0 && nMinHDiv < Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (!tile.bLocated || !tile.bVisible)
                                continue;

                            nMinHDiv = Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X));
                            nMinVDiv = Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y));

                            retTile = tile;

                            break;
                        case CONTROLLER_SUBCOMMAND.RIGHT:
                            // `RIGHT` keeps tiles whose right edge is at or left of the current
                            // left edge and whose top edge is not below the current one.
                            if (currentTile.TileRect.X < tile.TileRect.X + tile.TileRect.Width)
                                continue;

                            if (currentTile.TileRect.Y < tile.TileRect.Y)
                                continue;

                            if (nMinHDiv >= 0 && nMinHDiv < Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (nMinVDiv >= 0 && nMinVDiv < Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (!tile.bLocated || !tile.bVisible)
                                continue;

                            nMinHDiv = Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X));
                            nMinVDiv = Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y));

                            retTile = tile;

                            break;
                        case CONTROLLER_SUBCOMMAND.DOWN:
                            // `DOWN` keeps tiles whose left edge is at or right of the current
                            // right edge and whose top edge is not below the current one.
                            if (currentTile.TileRect.X + currentTile.TileRect.Width > tile.TileRect.X)
                                continue;

                            if (currentTile.TileRect.Y < tile.TileRect.Y)
                                continue;

                            if (nMinVDiv >= 0 && nMinVDiv < Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (nMinHDiv >= 0 && nMinHDiv < Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X))) // 직각거리 계산해서 최단거리선정.
                                continue;

                            if (!tile.bLocated || !tile.bVisible)
                                continue;

                            nMinHDiv = Math.Abs(Math.Abs(currentTile.TileRect.X) - Math.Abs(tile.TileRect.X));
                            nMinVDiv = Math.Abs(Math.Abs(currentTile.TileRect.Y) - Math.Abs(tile.TileRect.Y));

                            retTile = tile;

                            break;
                    }
                }

                // Selection moves only when a candidate was found; otherwise the current tile is
                // returned unchanged.
                if (retTile != null)
                {
                    currentTile.bSelected = false;

                    retTile.bSelected = true;
                    return retTile;
                }
                else
                {
                    return currentTile;
                }
            }
        }

        /// <summary>
        /// Same checks as `SelectNextTile`, but the search runs backward with wrap-around.
        /// </summary>
        public BaseTile SelectPreviousTile()
        {
            lock (m_lstTile)
            {
                if (m_lstTile.Count == 1)
                {
                    return m_lstTile[0];
                }

                BaseTile currentTile = GetSelectedTile();

                if (currentTile == null)
                    return null;

                if (currentTile.bFullScreen)
                    return currentTile;

                BaseTile tile = null;

                for (int i = 0; i < m_lstTile.Count; i++)
                {
                    tile = m_lstTile[i];

                    if (tile.GetType() != typeof(Tile))
                        continue;

                    if (currentTile.nTileID == tile.nTileID)
                    {
                        tile.bSelected = false;

                        // j from Count − 1 down to 1 gives i − 1, i − 2, and so on, modulo Count.
                        // With 5 tiles and the current one at 1, positions 0, 4, 3 and 2 are
                        // checked.
                        for (int j = m_lstTile.Count - 1; j >= 1; j--)
                        {
                            tile = m_lstTile[(i + j) % m_lstTile.Count];

                            if (tile.GetType() != typeof(Tile))
                                continue;

                            if (tile.bLocated && tile.bVisible)
                            {
                                tile.bSelected = true;
                                return tile;
                            }
                        }

                        break;
                    }
                }

                currentTile.bSelected = true;

                return currentTile;
            }
        }

        /// <summary>
        /// `nTimeOut` chooses the branch: 1–30 arms a timed full screen, above 30 cancels any
        /// timer, and 0 (or leaving full screen) just clears the tick.
        /// </summary>
        public void SetFullScreen(bool bFullScreen, uint nTileID, int nTimeOut = 0, bool bUserClick = false)
        {
            // Event or Temporal
            // set time over callback.
            if (bFullScreen && nTimeOut > 0 && nTimeOut <= FULLSCREEN_MAXTIME)
            {
                // `GetTickCount` is in milliseconds; the unsigned subtraction below stays correct
                // across a wrap.
                uint nCurTick = Win32API.GetTickCount();

                // Within the timeout of the previous timed full screen, a request is ignored while
                // the selected tile is still full screen. With a timeout of 10 and a previous
                // request 4000 ms ago, 4000 < 10000 applies.
                if (m_nFullScreenTick != 0 && (nCurTick - m_nFullScreenTick) < (nTimeOut * 1000))
                {
                    // Can't redo event full tile, only first.
                    BaseTile selectedTile = GetSelectedTile();

                    if (selectedTile != null && selectedTile.bFullScreen)
                        return;
                }

                // The timer is created once and reused; `Change` below sets the one-shot delay.
                if (m_Timer == null)
                    m_Timer = new Timer(new TimerCallback(OnTimer), this, 0, 0);

                // Period 0 makes the callback fire once. The delay comes from `nEventSingleMode`
                // seconds, not from `nTimeOut`.
                m_Timer.Change(m_Params.nEventSingleMode * 1000, 0);    // set time to return tile page
                // A non-zero tick is what lets `OnTimer` act when it fires.
                m_nFullScreenTick = nCurTick;
            }
            else if (bFullScreen && nTimeOut > FULLSCREEN_MAXTIME)
            {
                // `Dispose` with a wait handle signals once any running callback has finished, so
                // after the wait `OnTimer` cannot fire for this timer.
                if (m_Timer != null)
                {
                    System.Threading.AutoResetEvent waitHandle = new System.Threading.AutoResetEvent(false);
                    m_Timer.Dispose(waitHandle);
                    waitHandle.WaitOne();
                    waitHandle.Close();
                    m_Timer = null;
                }
                // Cleared so that `OnTimer` ignores any callback that was already queued.
                m_nFullScreenTick = 0;

                // Can't redo event full tile, only first.
                BaseTile selectedTile = GetSelectedTile();

                if (selectedTile != null && selectedTile.bFullScreen)
                    return;
            }
            else
            {
                // Leaving full screen, or a request without a timeout, cancels the pending timeout
                // logically by zeroing the tick.
                m_nFullScreenTick = 0;
            }

            BaseTile[] tiles = null;
            lock (m_lstTile)
                tiles = m_lstTile.ToArray(); // copy instance to ...

            // set status - visible, full
            if (bFullScreen)
            {
                // With more located tiles than `nLowProfileTileNum`, entering full screen clears
                // the low-profile flag and leaving sets it. With 9 located tiles and a limit of 4,
                // both apply; with 3 located tiles neither does.
                if (LocatedTileCount > m_Params.nLowProfileTileNum)
                    m_bNowLowProfile = false;
            }
            else if (LocatedTileCount > m_Params.nLowProfileTileNum)
            {
                m_bNowLowProfile = true;
            }

            foreach (BaseTile tile in tiles)
            {
                // Tiles without a slot in the current layout are left untouched.
                if (tile.bLocated)
                {
                    if (bFullScreen)
                    {
                        // The target tile becomes visible, selected and full screen.
                        if (tile.nTileID == nTileID)// Select tile
                        {
                            tile.bVisible = true;
                            tile.bSelected = true;
                            tile.bFullScreen = true;

                            // A live tile with two different non-zero profiles (their product is
                            // non-zero only when both are) is closed and reopened so it can switch
                            // stream profile. Record, speaker and mic states are flagged to
                            // survive the reopen; only `bKeepRecord` is cleared afterwards.
                            if (((Tile)tile).Status.m_nStreamType == STREAM_TYPE.LIVE &&
                                      (LocatedTileCount > m_Params.nLowProfileTileNum) &&
                                      tile.GetType() == typeof(Tile) && ((Tile)tile).Status.m_nProfileHigh != ((Tile)tile).Status.m_nProfileLow &&
                                      ((Tile)tile).Status.m_nProfileHigh * ((Tile)tile).Status.m_nProfileLow != 0)
                            {
                                // clear
                                if (((Tile)tile).bRecord)
                                    ((Tile)tile).bKeepRecord = true;
                                if (((Tile)tile).bSpeaker)
                                    ((Tile)tile).bKeepSpeaker = true;
                                if (((Tile)tile).bMic)
                                    ((Tile)tile).bKeepMic = true;

                                tile.bHide = true;
                                TileMediaControl((Tile)tile, false);
                                TileMediaControl((Tile)tile, true);
                                tile.bHide = false; // show tile

                                ((Tile)tile).bKeepRecord = false;
                            }
                        }
                        else
                        {
                            // Every other located tile is hidden from view and deselected.
                            tile.bVisible = false;
                            tile.bSelected = false;
                            tile.bFullScreen = false;

                            if (tile.GetType() == typeof(Tile) && m_bFullScreenMediaClose)
                            {
                                // On a user click, with `bFullScreenMediaClose` on, the other open
                                // live tiles that are not already hidden have their media closed.
                                if (bUserClick && ((Tile)tile).Status.m_nStreamType == STREAM_TYPE.LIVE && ((Tile)tile).bMediaOpen && !tile.bHide)
                                {
                                    tile.bHide = true; // hide Tile
                                    TileMediaControl((Tile)tile, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Leaving full screen makes every located tile visible again.
                        tile.bVisible = true;
                        tile.bFullScreen = false;

                        // The tile leaving full screen gets the same close-and-reopen profile
                        // switch as on entry.
                        if (tile.nTileID == nTileID)
                        {
                            // back to this tile. - chk lagecy Profile
                            // reconnect - prolie change
                            if (((Tile)tile).Status.m_nStreamType == STREAM_TYPE.LIVE &&
                                      (LocatedTileCount > m_Params.nLowProfileTileNum) &&
                                      tile.GetType() == typeof(Tile) && ((Tile)tile).Status.m_nProfileHigh != ((Tile)tile).Status.m_nProfileLow &&
                                      ((Tile)tile).Status.m_nProfileHigh * ((Tile)tile).Status.m_nProfileLow != 0)
                            {
                                // clear
                                if (((Tile)tile).bRecord)
                                    ((Tile)tile).bKeepRecord = true;
                                if (((Tile)tile).bSpeaker)
                                    ((Tile)tile).bKeepSpeaker = true;
                                if (((Tile)tile).bMic)
                                    ((Tile)tile).bKeepMic = true;

                                tile.bHide = true;
                                TileMediaControl((Tile)tile, false);
                                TileMediaControl((Tile)tile, true);
                                tile.bHide = false; // show tile

                                ((Tile)tile).bKeepRecord = false;
                            }
                        }

                        // Tiles hidden on entry are revived. For a synchronised playback sub
                        // stream, every tile of the same device, hidden or not, first takes the
                        // recording time, speed and control state of the tile that was full
                        // screen.
                        if (tile.GetType() == typeof(Tile) && tile.bHide)
                        {
                            if ((tile.Status.m_nStreamType == STREAM_TYPE.PLAYBACK_SUB) && (tile.Status.m_nPlayCapV2 & CommonLib.Channels.Entities.PLAYBACK_CAP.SYNC_PLAY) == CommonLib.Channels.Entities.PLAYBACK_CAP.SYNC_PLAY)
                            {
                                Tile tloc = GetTileWithTileID(nTileID);

                                if (tloc != null)
                                {
                                    foreach (BaseTile dtile in tiles)
                                    {
                                        if (dtile.GetType() == typeof(MapTile)) continue;

                                        if (dtile.Status.m_DeviceUuid == tloc.Status.m_DeviceUuid)
                                        {
                                            ((Tile)dtile).tRecTime = tloc.tRecTime;
                                            dtile.Status.m_nPbSpeed = tloc.Status.m_nPbSpeed;
                                            dtile.Status.m_nPbCtrl = tloc.Status.m_nPbCtrl;
                                        }
                                    }
                                }
                            }

                            // Only live tiles are reopened through the callback; other hidden
                            // tiles are just shown again.
                            if (tile.Status.m_nStreamType == STREAM_TYPE.LIVE)
                                TileMediaControl((Tile)tile, true);

                            tile.bHide = false; // show tile
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Swaps two tiles' rectangles, located and visible flags, and list positions. An unknown
        /// ID or the same ID twice leaves everything unchanged.
        /// </summary>
        public void SwitchTilePosition(uint nTileID1, uint nTileID2)
        {
            lock (m_lstTile)
            {
                BaseTile tile1 = null;
                BaseTile tile2 = null;

                int nTileIdx1 = 0;
                int nTileIdx2 = 0;

                for (int i = 0; i < m_lstTile.Count; i++)
                {
                    BaseTile tile = m_lstTile[i];

                    if (tile.nTileID == nTileID1)
                    {
                        tile1 = tile;
                        nTileIdx1 = i;
                    }
                    else if (tile.nTileID == nTileID2)
                    {
                        tile2 = tile;
                        nTileIdx2 = i;
                    }
                }

                if (tile1 == null || tile2 == null) return;

                Rectangle rect1 = tile1.TileRect;
                Rectangle rect2 = tile2.TileRect;

                // `Size.Empty` is passed as the screen size, unlike `SetLayoutPattern`, which
                // passes the real screen size.
                tile1.SetTileRect(rect2, Size.Empty);
                tile2.SetTileRect(rect1, Size.Empty);

                bool bContainer = false;
                bContainer = tile2.bLocated;
                tile2.bLocated = tile1.bLocated;
                tile1.bLocated = bContainer;

                bContainer = tile2.bVisible;
                tile2.bVisible = tile1.bVisible;
                tile1.bVisible = bContainer;

                // The higher index is removed first so the lower index stays valid. With positions
                // 1 and 4, position 4 is removed, then 1, then `tile2` is inserted at 1 and
                // `tile1` at 4.
                if (nTileIdx1 < nTileIdx2)
                {
                    m_lstTile.RemoveAt(nTileIdx2);
                    m_lstTile.RemoveAt(nTileIdx1);
                    m_lstTile.Insert(nTileIdx1, tile2);
                    m_lstTile.Insert(nTileIdx2, tile1);
                }
                else if (nTileIdx1 > nTileIdx2)
                {
                    m_lstTile.RemoveAt(nTileIdx1);
                    m_lstTile.RemoveAt(nTileIdx2);
                    m_lstTile.Insert(nTileIdx2, tile1);
                    m_lstTile.Insert(nTileIdx1, tile2);
                }
            }
        }



        /// <summary>
        /// Returns the new flip state. It also returns false when the ID is unknown or the tile is
        /// not an exact `Tile`, so false alone does not mean the flip was applied.
        /// </summary>
        public bool ToggleFlipTile(uint nTileID)
        {
            BaseTile tile = GetTile(nTileID);

            if (tile == null)
                return false;

            if (tile.GetType() != typeof(Tile))
                return false;

            return ((Tile)tile).bFlip = !((Tile)tile).bFlip;
        }

        /// <summary>
        /// Same toggle for the selected tile, with the same meaning of false.
        /// </summary>
        public bool ToggleFlipSelectedTile()
        {
            BaseTile tile = GetSelectedTile();

            if (tile == null || tile.GetType() != typeof(Tile))
                return false;

            return ((Tile)tile).bFlip = !((Tile)tile).bFlip;
        }
        /// <summary>
        /// connect or disconnect
        /// </summary>
        /// <param name="EvtObj"></param>
        public void Fire_DeviceConnect(EventObj EvtObj)
        {
            // Each open, non-panorama video tile is matched against the event data by the device
            // UUID of a `Recorder` entry.
            List<Tile> tilestatus = GetTileWithMediaOpenStatus();

            foreach (Tile tile in tilestatus)
            {
                // Video Server
                Recorder recorder = (Recorder)EvtObj.m_lstData.Find(obj => { return obj.GetType() == typeof(Recorder) ? ((Recorder)obj).Uuid == tile.nDeviceUID : false; });

                // Tiles whose device has no `Recorder` entry in the event are left unchanged.
                if (recorder != null)
                {
                    // On `CONNECTED` the tile is marked connected and enabled, and its camera data
                    // is refreshed from the matching `Camera` entry, if there is one.
                    if (EvtObj.m_nCommand == EVENT_TYPE.CONNECTED)
                    {
                        tile.bConnect = true;
                        tile.bDisable = false;

                        Camera cam = (Camera)EvtObj.m_lstData.Find(obj => { return (obj is Camera) ? ((Camera)obj).Uuid == tile.nCamUID : false; });

                        if (cam != null)
                        {
                            ENTITY_STATUS status = cam.Status;
                            // Capability flags are adjusted before use: a covert camera adds
                            // `COVERT_CAMERA` unless the user holds the watermark-unmarking
                            // capability, video off adds `NOVIDEO`, and audio off removes `AUDIO`.
                            ENTITY_CAPABILITY capability = cam.Capability;

                            // update capability for covert camera.
                            if (cam.m_bCovert && (((int)tile.nUserCap & (int)USER_CAP_V3.WATERMARK_UNMARKING_CAMERA) != (int)USER_CAP_V3.WATERMARK_UNMARKING_CAMERA))
                                capability |= ENTITY_CAPABILITY.COVERT_CAMERA;

                            // update capability for video power.
                            if (!cam.m_bVideoOn)
                                capability |= ENTITY_CAPABILITY.NOVIDEO;

                            // update capability for audio power.
                            if (!cam.m_bAudioOn)
                                capability &= ~ENTITY_CAPABILITY.AUDIO;

                            // update.
                            tile.SetCameraInfo((uint)cam.GetVideoProfile(PROFILE_TYPE.High), (uint)cam.GetVideoProfile(PROFILE_TYPE.Low),
                                cam.Name, cam.Name2,
                                cam.PeerAddress,
                                cam.Uuid,
                                cam.ParentUuid,
                                status, capability,

                                cam.ChannelSubType,

                                cam.m_nInstType,
                                cam.m_nLensType,
                                cam.Disable);

                            // The adjusted capability is applied a second time together with the
                            // PTZ capability.
                            tile.SetCameraCapability(capability, cam.m_nPtzCap);
                        }

                    }
                    else if (EvtObj.m_nCommand == EVENT_TYPE.DISCONNECTED)
                    {
                        // On `DISCONNECTED` only the connection flag changes; the media stays
                        // open.
                        tile.bConnect = false;
                    }
                }
            }
        }
        /// <summary>
        /// Without taking the list lock, closes and reopens every open live tile that has two
        /// different non-zero profiles, so each can pick its stream profile again.
        /// </summary>
        public void AutoProfileChange()
        {
            foreach (BaseTile tile in m_lstTile)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                if (((Tile)tile).bMediaOpen && ((Tile)tile).Status.m_nStreamType == STREAM_TYPE.LIVE &&
                     ((Tile)tile).Status.m_nProfileHigh != ((Tile)tile).Status.m_nProfileLow &&
                     ((Tile)tile).Status.m_nProfileHigh * ((Tile)tile).Status.m_nProfileLow != 0)
                {
                    ((Tile)tile).bHide = true; // hide Tile
                    TileMediaControl((Tile)tile, false);
                    TileMediaControl((Tile)tile, true);
                    ((Tile)tile).bHide = false; // show tile
                }
            }
        }

        /// <summary>
        /// find located tile num
        /// </summary>
        /// <returns></returns>
        public int GetLocatedTileNum()
        {
            // Counts located video tiles now, which can differ from `LocatedTileCount`, the value
            // saved by the last `SetLayoutPattern`.
            int nCnt = 0;
            foreach (BaseTile tile in m_lstTile)
            {
                if (tile.GetType() != typeof(Tile))
                    continue;

                if (((Tile)tile).bLocated)
                    nCnt++;
            }

            return nCnt;
        }

        public List<BaseTile> GetTileList()
        {
            // Returns the internal list itself, not a copy, so callers that iterate it should lock
            // it as this class does.
            return m_lstTile;
        }

        public void BufferFlush(Guid CamUID, bool bKeepNoBuffering)
        {
            // Flushes the buffer of every tile showing the camera, not only the first.
            lock (m_lstTile)
            {
                foreach (BaseTile tile in m_lstTile)
                {
                    if (tile.Status.m_CamUuid == CamUID)
                        tile.BufferFlush(bKeepNoBuffering);
                }
            }
        }
        /// <summary>
        /// number of tiles
        /// </summary>
        public int Count
        {
            // Read without the list lock.
            get { return m_lstTile.Count; }
        }

        /// <summary>
        /// Layout pattern
        /// </summary>
        public LAYOUT_PATTERN nLayoutPattern
        {
            get { return m_nLayoutPattern; }
        }

        public List<BaseTile> TileList
        {
            // Same internal list as `GetTileList`.
            get { return m_lstTile; }
        }

        public Size ScreenSize
        {
            // `Size` is a struct, so callers receive a copy and cannot change the stored size
            // through it.
            get { return m_ScreenSize; }
        }

        public bool bFullScreenMediaClose
        {
            get { return m_bFullScreenMediaClose; }
            set { m_bFullScreenMediaClose = value; }
        }

        public int LocatedTileCount
        {
            // The value counted by the last `SetLayoutPattern`; later changes are not reflected
            // until it runs again.
            get { return m_nLocatedTileCount; }
        }

        public uint nFullScreenTileID
        {
            // 0 when no tile was full screen at the last layout.
            get { return m_nFullScreenTileID; }
        }

        public Size BaseSizeTileInMap
        {
            get { return m_BaseSizeTileInMap; }
        }

        public MapTile MiniMapTile
        {
            // Must be set before `SetLayoutPattern` whenever a map tile exists, because
            // `SetMiniMapTileRect` reads it without a null check.
            get { return m_tileMiniMap; }
            set { m_tileMiniMap = value; }
        }
    }
}
