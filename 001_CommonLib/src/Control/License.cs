/*
 * A serializable command carrying a list of license key records, each naming a server, product and
 * license id, with an activation flag that defaults to false.
 */
using System;
using System.Collections.Generic;


namespace CommonLib.Control
{
    [Serializable()]
    public class License : BaseCommand
    {
        public List<KeyInfo> lstKeyInfo = new List<KeyInfo>();

        public class KeyInfo
        {
            public string strSeverName;
            public string strProductName;
            public string strLicenseID;
            public bool bActivation = false;
        }
    }
}
