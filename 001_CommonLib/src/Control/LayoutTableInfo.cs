/*
 * Command payload that assigns or deletes layout nodes. Each LayoutAssignInfo pairs a node GUID
 * with its parent's GUID, and Operation applies to the whole list. The constructor creates an
 * empty list, so callers can append at once.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [System.Serializable]
    public class LayoutTableInfo : BaseCommand
    {
        public enum OPERATION
        {
            ADD = 0,
            REMOVE,
            // members SystemMan (012) names
            Assign = ADD,
            Delete = REMOVE,
        }

        public class LayoutAssignInfo
        {
            public Guid NodeGuid { get; set; }
            public Guid ParentNodeGuid { get; set; }
        }

        public LayoutTableInfo()
        {
            LayoutAssignList = new List<LayoutAssignInfo>();
        }
        

        public List<LayoutAssignInfo> LayoutAssignList { get; set; }
        
        public OPERATION Operation { get; set; }
    }
}
