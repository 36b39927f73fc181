/*
 * Takes a snapshot of at most four entries from Screen.AllScreens at construction, then answers
 * lookups against it: GetMonitorIndex maps a point to a stored screen's index, and GetResolution
 * gives that screen's pixel size.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Runtime;

namespace DllVmdViewMan
{
    class MonitorCalculator
    {
        private Screen[] screens;
        readonly int MaximumMonitorCount = 4;

        public MonitorCalculator()
        {
            screens = new Screen[MaximumMonitorCount];
            CheckMonitors();
        }

        /// <summary>
        /// Bounds are half-open, so a screen at X=1920 with Width=1920 contains x=3839 but not
        /// x=3840, and a shared edge matches one screen. Returns -1 when no screen matches.
        /// </summary>
        public int GetMonitorIndex(int currX, int currY)
        {
            for (int i = 0; i < Screen.AllScreens.Length && i < MaximumMonitorCount; i++)
            {
                if (currX < screens[i].Bounds.Width + screens[i].Bounds.X)
                    if (currX >= screens[i].Bounds.X)
                        if (currY < screens[i].Bounds.Height + screens[i].Bounds.Y)
                            if (currY >= screens[i].Bounds.Y)
                            {
                                return i;
                            }
            }

            return -1;
        }

        /// <summary>
        /// monitorIndex must be 0 to 3; passing -1 throws IndexOutOfRangeException.
        /// </summary>
        public Size GetResolution(int monitorIndex)
        {
            Rectangle resolution = new Rectangle();

            resolution = screens[monitorIndex].Bounds;

            return new Size(resolution.Width, screens[monitorIndex].Bounds.Height);
        }

        private void CheckMonitors()
        {
            screens.Initialize();

            // Screens past the fourth are ignored, and unused slots stay null.
            for (int i = 0; i < Screen.AllScreens.Length && i < MaximumMonitorCount; i++)
                screens[i] = Screen.AllScreens[i];
        }
    }
}
