/*
 * Asks for a snapshot saved to filePath, taken from a stream profile that defaults to HIGH.
 */
using System;

namespace CommonLib.Control
{
    [System.Serializable]
    public class SnapshotRequest : BaseObj
    {
        public string filePath;
        public PROFILE_TYPE profileType = PROFILE_TYPE.HIGH; 

        public SnapshotRequest Copy()
        {
            return (SnapshotRequest)MemberwiseClone();
        }
    }
}
