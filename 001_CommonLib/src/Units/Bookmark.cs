/*
 * Serializable bookmark data tied to a camera UID and a time value, with a shallow Copy and an
 * empty disposal hook.
 */
#region

using System;

#endregion

namespace CommonLib.Units
{
    [Serializable]
    public class Bookmark : BaseObj, IDisposable
    {
        public uint m_nUID;
        public uint m_nCameraUID;
        public uint m_nTime;
        public string m_strDescription;
        public uint m_nCreatedDate;

        public int m_nOverlapTrackID;

        public Bookmark Copy()
        {
            // MemberwiseClone copies the fields shallowly; the description string is shared, but
            // strings are immutable.
            return (Bookmark) MemberwiseClone();
        }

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
