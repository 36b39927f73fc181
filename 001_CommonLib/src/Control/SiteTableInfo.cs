/*
 * Command payload that adds, removes or updates channel assignments under a parent node.
 * ParentNodeGuid names the parent, ChannelNodeList gives each channel's GUID and type, and
 * Operation picks the action. Several enum names are aliases that share one value.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [System.Serializable]
    public class SiteTableInfo : BaseCommand
    {
        public enum OPERATION
        {
            ADD = 0,
            REMOVE,
            UPDATE_ASSIGN,
            UPDATE = UPDATE_ASSIGN,
            // members the data managers (014, 018) name
            OPERATION_ADD = ADD,
            OPERATION_DEL = REMOVE,
            // members SystemMan (012) names
            Assign = ADD,
            Delete = REMOVE,
            /// <summary>
            /// Pinned to 3, one past UPDATE_ASSIGN's 2; the aliases above add no new numbers, so 3
            /// is the next distinct value.
            /// </summary>
            AddSiteAndAssignChannel = 3,
        }

        public class ChannelAssignInfo
        {
            public Guid  ChannelNodeGuid { get; set; }
            public CHANNEL_TYPE ChannelType { get; set; }
        }

        public SiteTableInfo()
        {
            ChannelNodeList = new List<ChannelAssignInfo>();
        }

        public Guid ParentNodeGuid { get; set; }

        public List<ChannelAssignInfo> ChannelNodeList { get; set; }
        
        public OPERATION Operation { get; set; }
    }
}
