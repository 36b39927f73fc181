/*
 * Tracks open media sessions, keeping them in a list sorted by agent media ID so that
 * GetMediaSession(uint) can binary-search it. AddMediaSession first closes any session already
 * holding the requested media ID. It then builds a new session from the request, copying the time
 * zone from the parent DeviceSession found through DeviceCenter, and re-sorts the list. Closing a
 * session fills a close-media request with a fresh sequence ID from DeviceCenter and then deletes
 * the session; Release and Dispose empty the whole list the same way. Each access to the session
 * list locks on the list object, and lookups called inside a locked section rely on Monitor being
 * reentrant.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Control;
using CommonLib.Channels;

namespace DllDeviceMan
{
    class MediaCenter : IDisposable
    {/***** Public Fields ******/
        #region Public Fields
        public IBaseMan m_IDevMan;
        public DeviceCenter m_DevCenter;
        /// <summary>
        /// Kept sorted ascending by m_nMediaID through MediaSession.CompareTo; the binary search in
        /// GetMediaSession(uint) depends on this order and on media IDs being unique.
        /// </summary>
        public List<MediaSession> m_lstMediaSess;
        public bool m_bInit;
        #endregion

        /***** Constructor *****/
        #region Constructor
        public MediaCenter(IBaseMan ISysMan, DeviceCenter DevCen)
        {
            m_IDevMan = ISysMan;
            m_DevCenter = DevCen;
            m_lstMediaSess = new List<MediaSession>();
        }

        /// <summary>
        /// Release all of resource in this class
        /// </summary>
        private void ReleaseResources()
        {
            Release();
        }
        #endregion

        /***** Exported Object Operation *****/
        #region Exported Object Operation

        // This function Release all of resource in this class
        public void Release()
        {
            // Release only empties the session list; the DeviceCenter and manager references stay
            // set.
            DeleteAllMediaSession();
        }

        /// <summary>
        /// Add a new media session.
        /// </summary>
        /// <param name="MedReq">
        /// Media request
        /// </param>
        /// <returns></returns>
        public MediaSession AddMediaSession(
            MediaReq MedReq)
        {
            MediaSession session = null;
            DeviceSession dSession = null;

            // Initialize Subfield
            session = null;
            dSession = null;

            // Closing an existing session with the same agent media ID first keeps media IDs
            // unique in the list, which the binary search needs.
            session = GetMediaSession(MedReq.m_nAgentMID);
            if (session != null)
                CloseMediaSession(session.m_nMediaID);

            // Get Device Session
            Guid parentUuid = MedReq.ParentUuid;
            // The device session must exist and must hold a VideoWall or DecoderServer unit with a
            // time zone, because the copy below dereferences both results.
            dSession = m_DevCenter.GetDeviceSession(parentUuid);

            // Add an new media session
            Monitor.Enter(m_lstMediaSess);
            // The try/finally releases the lock even if building the session throws.
            try
            {

            session = new MediaSession();

            session.m_nDeviceUID = MedReq.m_nParentUID;
            session.m_nUID = MedReq.m_nUID;
            session.m_nMediaID = MedReq.m_nAgentMID;
            session.m_nVideoUID = MedReq.m_nVideoUID;
            session.m_nStreamType = MedReq.m_nStreamType;
            // The session keeps its own copy of the time zone, so later changes to the device unit
            // do not reach it.
            session.m_TzInfo = dSession.GetTimeZoneInfo().Copy();

            if (MedReq.m_nStreamType == STREAM_TYPE.STREAM_XNS)
            {
                Guid uuid = MedReq.Uuid;
                BaseUnit unit = m_DevCenter.GetUnitWithUID(uuid);
            }

            m_lstMediaSess.Add(session);
            // Sorting after each add keeps the order by media ID; for example, IDs 3 and 9 plus a
            // new 7 become 3, 7, 9.
            m_lstMediaSess.Sort();          // Add media session and arrange by media ID value.
            }
            finally
            {
                Monitor.Exit(m_lstMediaSess);
            }

            return session;
        }

        /// <summary>
        /// Get a media session with VideoID
        /// </summary>
        /// <param name="nVideoUID">
        /// VideoUID
        /// </param>
        /// <param name="nType">
        /// Stream Type
        /// </param>
        /// <returns></returns>
        public MediaSession GetMediaSession(uint nVideoUID, STREAM_TYPE nType)
        {
            MediaSession session = null;

            Monitor.Enter(m_lstMediaSess);
            foreach (MediaSession tempSession in m_lstMediaSess)
            {
                session = tempSession;

                // Linear scan, because the list is ordered by media ID and not by video UID; the
                // first session matching both the video UID and the stream type is returned.
                if (session.m_nVideoUID == nVideoUID && session.m_nStreamType == nType)
                {
                    Monitor.Exit(m_lstMediaSess);
                    return session;
                }
            }

            Monitor.Exit(m_lstMediaSess);
            return null;
        }

        /// <summary>
        /// Get a media session with an Agent's media ID
        /// </summary>
        /// <param name="nMediaID"> An Agent's Media ID </param>
        /// <returns></returns>
        public MediaSession GetMediaSession(uint nMediaID)
        {
            Monitor.Enter(m_lstMediaSess);

            // Half-open range [left, right) over the sorted list; an empty list skips the loop and
            // returns null.
            int left = 0, index = 0;
            int right = m_lstMediaSess.Count;

            while(left != right)
            {
                index = (left + right) / 2;
                // When the range is down to one or two entries, index equals left and both ends
                // are checked directly. For example, with IDs 3, 7, 9 and a search for 5, index 1
                // holds 7 so right becomes 1; then index 0 equals left, neither end holds 5, and
                // the result is null.
                if (left == index)
                {
                    if (m_lstMediaSess[left].m_nMediaID == nMediaID)
                    {
                        Monitor.Exit(m_lstMediaSess);
                        return m_lstMediaSess[left];
                    }
                    else if (m_lstMediaSess[right - 1].m_nMediaID == nMediaID)
                    {
                        Monitor.Exit(m_lstMediaSess);
                        return m_lstMediaSess[right - 1];
                    }
                    else
                    {
                        Monitor.Exit(m_lstMediaSess);
                        return null;
                    }
                }
                else if (m_lstMediaSess[index].m_nMediaID < nMediaID)
                {
                    // left moves to index rather than index + 1, which still narrows the range
                    // because index is strictly above left whenever this branch runs; for example,
                    // searching for 9 in 3, 7, 9 moves left from 0 to 1, then index 2 matches.
                    left = index;
                }
                else if (m_lstMediaSess[index].m_nMediaID > nMediaID)
                {
                    right = index;
                }
                else
                {
                    Monitor.Exit(m_lstMediaSess);
                    return m_lstMediaSess[index];
                }
            }

            Monitor.Exit(m_lstMediaSess);
            return null;
        }

        /// <summary>
        /// Get all media sessions, which have nDeviceUID
        /// </summary>
        /// <param name="nDeviceUID"></param>
        public List<MediaSession> GetMediaSessionWithDeviceUID(uint nDeviceUID)
        {
            MediaSession session;
            List<MediaSession> lstMediaSession = null;

            // Initiallize Field
            session = null;
            // Returns a new list, so the caller can iterate it without holding the lock, though
            // the sessions in it are the shared objects.
            lstMediaSession = new List<MediaSession>();

            Monitor.Enter(m_lstMediaSess);
            foreach (MediaSession tempMediaSession in m_lstMediaSess)
            {
                session = tempMediaSession;

                if (session.m_nDeviceUID == nDeviceUID)
                {
                    lstMediaSession.Add(session);
                }
            }

            Monitor.Exit(m_lstMediaSess);
            return lstMediaSession;
        }

        /// <summary>
        /// Close media session.
        /// </summary>
        /// <param name="nMediaID"> An agent's media ID </param>
        /// <returns>
        /// If There is no media session , It return -1
        /// Otherwise, this function return 0
        /// </returns>
        public int CloseMediaSession(uint nMediaID)
        {
            MediaSession session = null;
            MediaReq MedReq = null;
            RequestObj reqObj = null;

            // Initialize field
            MedReq = null;
            session = null;

            // Returns -1 with no side effects when no session has this media ID.
            session = GetMediaSession(nMediaID);
            if (session == null)
                return -1;

            reqObj = new RequestObj();
            MedReq = new MediaReq();

            MedReq.m_nParentUID = session.m_nDeviceUID;
            MedReq.m_nUID = session.m_nUID;
            MedReq.m_nVideoUID = session.m_nVideoUID;
            MedReq.m_nAgentMID = session.m_nMediaID;
            MedReq.m_nStreamType = session.m_nStreamType;

            reqObj.m_nCommand = REQ_TYPE.REQ_CLOSE_MEDIA;
            // Each close draws the next sequence ID from DeviceCenter.
            reqObj.m_nSeqID = m_DevCenter.GetNextSeqID();
            reqObj.m_lstData.Add(MedReq);

            MedReq.m_nParentUID = session.m_nDeviceUID;
            MedReq.m_nUID = session.m_nUID;
            MedReq.m_nVideoUID = session.m_nVideoUID;
            MedReq.m_nStreamType = session.m_nStreamType;

            // The session is then removed by media ID under the list lock.
            DeleteMediaSession(nMediaID);

            return 0;
        }

        /// <summary>
        /// Delete an media session.
        /// </summary>
        /// <param name="nVideoUID">
        /// VideoUID
        /// </param>
        /// <param name="nType">
        /// Stream type
        /// </param>
        /// <returns>
        /// If There is no media session , It return -1
        /// Otherwise, this function return 0
        /// </returns>
        public int DeleteMediaSession(uint nVideoUID, STREAM_TYPE nType)
        {
            MediaSession session = null;

            // Initialize Field
            session = null;

            // The lock is taken before the lookup, which locks again reentrantly, so finding and
            // removing happen with no other thread changing the list in between.
            Monitor.Enter(m_lstMediaSess);
            session = GetMediaSession(nVideoUID, nType);
            if (session == null)
            {
                Monitor.Exit(m_lstMediaSess);
                return -1;
            }

            // Removing keeps the remaining entries in sorted order, so no re-sort is needed.
            m_lstMediaSess.Remove(session);

            Monitor.Exit(m_lstMediaSess);
            return 0;
        }

        /// <summary>
        /// Removes the session with this agent media ID, found by binary search, and returns -1 if
        /// there is none or 0 otherwise.
        /// </summary>
        public int DeleteMediaSession(uint nMediaID)
        {
            MediaSession session = null;

            // Initialize Field
            session = null;

            Monitor.Enter(m_lstMediaSess);
            session = GetMediaSession(nMediaID);
            if (session == null)
            {
                Monitor.Exit(m_lstMediaSess);
                return -1;
            }

            m_lstMediaSess.Remove(session);

            Monitor.Exit(m_lstMediaSess);
            return 0;
        }

        /// <summary>
        /// Delete all media session.
        /// </summary>
        public void DeleteAllMediaSession()
        {
            MediaReq MedReq = null;
            MediaSession session = null;
            RequestObj reqObj = null;

            //Initialize Field
            MedReq = null;
            session = null;

            // The loop runs at most as many times as there were sessions at the start and always
            // takes the head. The lock is taken per item so other threads can work between
            // removals, and the Count check stops early if they emptied the list.
            for (int i = m_lstMediaSess.Count - 1; i >= 0; --i)
            {
                Monitor.Enter(m_lstMediaSess);

                if (m_lstMediaSess.Count == 0)
                {
                    Monitor.Exit(m_lstMediaSess);
                    break;
                }

                session = m_lstMediaSess[0];
                m_lstMediaSess.RemoveAt(0);

                reqObj = new RequestObj();
                MedReq = new MediaReq();

                reqObj.m_nCommand = REQ_TYPE.REQ_CLOSE_MEDIA;
                // As in CloseMediaSession, each removed session gets its own close-media request
                // with a new sequence ID.
                reqObj.m_nSeqID = m_DevCenter.GetNextSeqID();
                reqObj.m_lstData.Add(MedReq);

                MedReq.m_nParentUID = session.m_nDeviceUID;
                MedReq.m_nUID = session.m_nUID;
                MedReq.m_nVideoUID = session.m_nVideoUID;
                MedReq.m_nAgentMID = session.m_nMediaID;
                MedReq.m_nStreamType = session.m_nStreamType;

                Monitor.Exit(m_lstMediaSess);
            }
            return;
        }
        #endregion

        /***** Interface for IDisposable *****/
        #region Interface for IDisposable ( Using Statement )
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // Disposing empties the session list through ReleaseResources and Release.
            if (disposing)
                this.ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
