/*
 * Models a role, created as a ROLE data object, with a name, user and channel permission values,
 * and a set of channel guids. The name and both permissions are tagged as configuration. The
 * channel set is a HashSet, so adding a guid twice keeps one copy.
 */
using System;
using System.Collections.Generic;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class Role : BaseObj
    {
        [MessageDistributor(MessageType.Configuration)]
        public override string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public HashSet<Guid> m_lstChannelGuid = new HashSet<Guid>();

        [MessageDistributor(MessageType.Configuration)]
        public USER_PERMISSION UserPermission
        {
            get { return m_nUserPermission; }
            set { m_nUserPermission = value; }
        }

        [MessageDistributor(MessageType.Configuration)]
        public CHANNEL_PERMISSION ChannelPermission
        {
            get { return m_nChannelPermission; }
            set { m_nChannelPermission = value; }
        }

        protected string m_strName;
        private USER_PERMISSION m_nUserPermission;
        private CHANNEL_PERMISSION m_nChannelPermission;

        public Role(Guid uuid) : base(DATA_TYPE.ROLE)
        {
            Uuid = uuid;
        }
    }
}
