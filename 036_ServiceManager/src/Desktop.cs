using System;
using System.Runtime.InteropServices;

namespace ServiceManager
{
    /// <summary>
    /// Lets the calling thread show windows on the user's input desktop, which a program started
    /// from a service does not get by itself.
    /// </summary>
    class Desktop
    {
        private const uint MAXIMUM_ALLOWED = 0x02000000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr OpenInputDesktop(uint dwFlags, bool fInherit, uint dwDesiredAccess);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetThreadDesktop(IntPtr hDesktop);

        /// <summary>
        /// Attaches the calling thread to the input desktop; false when there is none to attach to.
        /// Outside Windows the thread can interact when an X display is set.
        /// </summary>
        public bool BeginInteraction()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));
            }

            IntPtr hDesktop = OpenInputDesktop(0, false, MAXIMUM_ALLOWED);
            if (hDesktop == IntPtr.Zero)
            {
                return false;
            }
            return SetThreadDesktop(hDesktop);
        }
    }
}
