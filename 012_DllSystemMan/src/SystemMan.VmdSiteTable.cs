using System;

using CommonLib;
using CommonLib.Channels;

namespace DllSystemMan
{
    public partial class SystemMan
    {
        /// <summary>
        /// The VMD's login answer carries the site table of the user group the VMD serves (018
        /// WebServiceImplementation.SelectVmdAssignment): it is kept as that group's table and the
        /// group is the data center's, as an operator's login sets them.
        /// </summary>
        private void AddVmdSiteTable(RequestObj ResObj)
        {
            SiteTable siteTable = ResObj.m_lstData.Find(obj => obj is SiteTable) as SiteTable;
            if (siteTable == null)
                return;
            m_DataCenter.UserGroupUuid = siteTable.Uuid;
            m_DataCenter.AddSiteTable(siteTable.Uuid, siteTable);
        }
    }
}
