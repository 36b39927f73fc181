using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;

namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        /// <summary>
        /// What a VMD's media manager checks its gateways against after the device login
        /// (MediaMan.IsAssignedMediaGateway, ApplyMediaGatewayAssignment), read as an operator's
        /// login reads its own: the federation sites (GET /v2/federation/sites; a gateway logs in
        /// under its site's management id) and the site table of the user group the device serves,
        /// holding the cameras the SM answered to the device's session (lstUnit).
        /// </summary>
        public List<BaseObj> SelectVmdAssignment(Guid nUserGroupUID, List<BaseObj> lstUnit)
        {
            List<BaseObj> lstReturn = new List<BaseObj>();
            List<BaseObj> lstSite = GetFederationSiteList();
            if (lstSite != null)
                lstReturn.AddRange(lstSite);

            SiteTable siteTable = new SiteTable(nUserGroupUID, Guid.Empty);
            foreach (BaseObj obj in lstUnit)
            {
                if (obj is Camera)
                    siteTable.AddNode((BaseUnit)obj);
            }
            lstReturn.Add(siteTable);
            return lstReturn;
        }
    }
}
