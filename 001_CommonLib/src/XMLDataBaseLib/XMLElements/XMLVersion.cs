/*
 * Builds a Version element that, once constructed, holds a single Version entry with the fixed
 * value 1.0002.
 */
using System;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    public class XMLVersion : BaseXMLElement
    {
        public XMLVersion()
        {
            SetElementTitle("Version");

            InitElements();
        }

        public override void InitElements()
        {
            m_listXMLElement.Add("Version", "1.0002");
        }
    }
}
