/*
 * A serializable command holding a list of confirm type entries, each a name paired with an
 * unsigned number, with no logic.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable()]
    public class ConfirmType : BaseCommand
    {
        [Serializable()]
        public class ConfirmTypeItem
        {
            public string m_strName;
            public UInt32 m_nValue;
        }

        public List<ConfirmTypeItem> m_ltConfirmTypeItem = new List<ConfirmTypeItem>();
    }
}
