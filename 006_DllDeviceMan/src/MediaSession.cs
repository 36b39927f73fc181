/*
 * Holds the state of one media stream: the IDs linking it to its device, unit, video and agent
 * media ID, the stream type, sequence and timestamp counters, and a copy of the device time zone.
 * Sessions order by media ID so MediaCenter can keep them sorted. IsValidFrameSequence checks that
 * video frames arrive without gaps and updates the last seen sequence as it accepts them.
 */
using System;
using CommonLib;
using System.Runtime.InteropServices;
using CommonLib.IManager;
using CommonLib.Control;
using CommonLib.Channels;

namespace DllDeviceMan
{
    class MediaSession : IComparable<MediaSession>, IDisposable
    {
        /***** Constructor & Destructor ******/
        #region Constructor & Destructor
        public MediaSession()
        {
            // Ten-byte OID buffer, the same size DeviceSession uses for OIDs.
            m_aOID = new byte[10];
        }

        /// <summary>
        /// Release all of resource for MediaSession class
        /// </summary>
        private void Release()
        {

        }
        #endregion

        /***** Public Field *****/
        #region Media Sesssion Public Field
        public uint m_nMediaID = 0;
        public uint m_nDeviceUID = 0;
        public uint m_nUID = 0;
        public uint m_nVideoUID = 0;
        public STREAM_TYPE m_nStreamType = 0;
        public byte[] m_aOID;

        public uint m_nStatus = 0;
        public ushort m_nVideoSequence = 0;
        public ushort m_nAudioSequence = 0;
        public uint m_nStartRecTime = 0;
        public uint m_nStartTimeStamp = 0;
        public uint m_nLastTimeStamp = 0;
        /// <summary>
        /// Last accepted video sequence; IsValidFrameSequence compares each P frame against it.
        /// </summary>
        public uint m_nLastXnsVideoSequence = 0;
        public ushort m_nFrameCount = 0;

        public TimeZoneInfo2 m_TzInfo = null;
        #endregion

        /***** Object Operation *****/
        #region Object Operation
        public virtual int CompareTo(
            MediaSession session)
        {
            // Orders ascending by m_nMediaID, returning 1, -1 or 0; List.Sort in MediaCenter
            // relies on this.
            if (session.m_nMediaID < m_nMediaID)
                return 1;
            else if (session.m_nMediaID > m_nMediaID)
                return -1;

            return 0;
        }

        /// <summary>
        /// Check video frame sequence
        /// </summary>
        /// <param name="nFrameType">Frame Type</param>
        /// <param name="nGOPSize">GOP size</param>
        /// <param name="nPGroupCount">P group count</param>
        /// <param name="nSequence">Current Sequence</param>
        /// <returns>
        /// If frame is continuously received, This Function return true.
        /// Otherwise This function return false
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValidFrameSequence(ushort nFrameType, ushort nGOPSize,
            ushort nPGroupCount, uint nSequence)
        {
            bool bRet = true;

            switch (nFrameType)
            {
                case (ushort)FRAME_TYPE.NIP_FRAME:
                    // An NIP frame resets the frame count to 1 and is accepted whatever its
                    // sequence.
                    m_nFrameCount = 1;
                    break;
                case (ushort)FRAME_TYPE.PIP_FIRST_FRAME:
                case (ushort)FRAME_TYPE.PIP_FRAME:
                    // P frames must follow the last accepted sequence by exactly one. The
                    // subtraction is unsigned, so 0 after 4294967295 is accepted. A last value of
                    // 41 and a current value of 44 fail and leave the stored sequence unchanged.
                    if (nSequence - m_nLastXnsVideoSequence != 1)
                        return false;
                    break;
                default:
                    // Any other frame type is rejected without updating the sequence.
                    return false;
            }


            // Update Last sequence.
            if (bRet)
                m_nLastXnsVideoSequence = nSequence;

            return bRet;
        }
        #endregion

        /***** Interface for IDisposable *****/
        #region Interface for IDisposable ( Using Statement )
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
                this.Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
