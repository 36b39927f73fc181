/*
 * Describes a Unit element whose InitElements fills fixed defaults: empty GUIDs for its own and
 * parent identifiers, type 4096, a fixed name, status 0, and a blank NameExt and Description.
 */
using System;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    public class XMLUnit : BaseXMLElement
    {
        /// <summary>
        /// Only the title is set here. The entry list stays empty until a caller runs InitElements,
        /// unlike XMLSystem and XMLVersion, which fill theirs on construction.
        /// </summary>
        public XMLUnit()
        {
            SetElementTitle("Unit");
        }

        public override void InitElements()
        {
            m_listXMLElement.Add(Field.UID, Guid.Empty.ToString());
            m_listXMLElement.Add(Field.TYPE, "4096");
            m_listXMLElement.Add(Field.PARENTUID, Guid.Empty.ToString());
            m_listXMLElement.Add(Field.NAME, "dalbeRex ConsoleStudio");
            m_listXMLElement.Add(Field.NAMEEXT, "");
            m_listXMLElement.Add(Field.STATUS, "0");
            m_listXMLElement.Add(Field.DESCRIPTION, "");
        }

        #region Field
        public struct Field
        {
            public const string UID         = "UID";
            public const string TYPE        = "Type";
            public const string PARENTUID   = "ParentUID";
            public const string NAME        = "Name";
            public const string NAMEEXT     = "NameExt";
            public const string STATUS      = "Status";
            public const string DESCRIPTION = "Description";
        }
        #endregion
    }
}
