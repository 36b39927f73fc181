/*
 * Models user-group mapping changes as a list of entries. Each entry has an operation code, a user
 * group UID and a list of SiteUserGroupMappingStubModel items.
 */
using System.Collections.Generic;

namespace WebServiceStubDll
{
    public class UserGroupMappingListStubModel
    {
        private List<UserGroupMappingStubModel> usergroupmapping;

        public List<UserGroupMappingStubModel> UserGroupMapping { get => usergroupmapping; set => usergroupmapping = value; }
    }

    public class UserGroupMappingStubModel
    {
        private long operation;
        private string usergroupuid;
        private List<SiteUserGroupMappingStubModel> siteusergroupmapping;

        /// <summary>
        /// Stored as a long; no set of allowed codes is defined here, so any value passes through.
        /// </summary>
        public long Operation { get => operation; set => operation = value; }
        public string UserGroupUID { get => usergroupuid; set => usergroupuid = value; }
        public List<SiteUserGroupMappingStubModel> SiteUserGroupMapping { get => siteusergroupmapping; set => siteusergroupmapping = value; }
    }
}
