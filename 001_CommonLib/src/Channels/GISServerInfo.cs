/*
 * Configuration record for a GIS server: address, port, credentials, licence string and which GIS
 * type it is.
 */
using System;

namespace CommonLib.Channels
{
    public class GISServerInfo : BaseConfig
    {
        public enum GIS_TYPE : uint
        {
            /// <summary>
            /// EGIS and GOOGLE take the next values, 1 and 2.
            /// </summary>
            NONE = 0,
            EGIS,
            GOOGLE,
        }

        public string m_strServerIP = "127.0.0.1";
        public UInt32 m_nPortNum;
        public GIS_TYPE m_nGISType;

        public string m_strID = "";
        public string m_strPassword = "";

        public string m_strLicense = "";

        public GISServerInfo()
        {
            // Sets the config type through the ConfigType property, and m_nGISType stays NONE.
            ConfigType = CONFIGURATION_TYPE.GIS_SERVER;
        }

        public GISServerInfo(Guid uuid, Guid parent_uuid, GIS_TYPE nType)
            : base(uuid, parent_uuid, CONFIGURATION_TYPE.GIS_SERVER)
        {
            m_nGISType = nType;
        }
    }
}
