/*
 * Serializable parameter set of a camera UID, a start and end time and an overlap track ID;
 * Dispose only calls an empty virtual hook and suppresses finalization.
 */
#region

using System;

#endregion

namespace CommonLib.Units
{
    [Serializable]
    public class BookmarkQuery : BaseObj, IDisposable
    {
        public uint m_nCameraUID;
        public uint m_nStartTime;
        public uint m_nEndTime;

        public int m_nOverlapTrackID;

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
