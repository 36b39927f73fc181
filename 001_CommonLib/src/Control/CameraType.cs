/*
 * A serializable command holding a list of camera type entries, each a name paired with an
 * unsigned number, with no logic.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable()]
    public class CameraType : BaseCommand
    {
        [Serializable()]
        public class CameraTypeItem
        {
            public string m_strName;
            public UInt32 m_nValue;
        }

        public List<CameraTypeItem> m_ltCameraTypeItem = new List<CameraTypeItem>();
    }
}
