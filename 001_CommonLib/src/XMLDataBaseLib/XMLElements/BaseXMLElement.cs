/*
 * Base for XML element records. Each keeps its fields as name-to-string pairs, along with an
 * element name and a derived sub-element name. A derived constructor first sets the title and then
 * fills in default values through InitElements.
 */
using System;
using System.Xml.Serialization;

using System.Collections;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    public abstract class BaseXMLElement : IDisposable
    {
        /// <summary>
        /// SortedList keeps its keys in sorted order, not insertion order, and Add throws if a key
        /// is already present.
        /// </summary>
        public SortedList m_listXMLElement = null;
        public String ElementName;
        public String SubElementName;

        public BaseXMLElement()
        {
            m_listXMLElement = new SortedList();
        }

        ~BaseXMLElement()
        {
            m_listXMLElement.Clear();
        }

        public virtual void Dispose()
        {
            m_listXMLElement.Clear();
        }

        protected virtual void SetElementTitle(String ElementName)
        {
            this.ElementName = ElementName;
            // For example, the title "Layout" gives SubElementName "SubLayout".
            this.SubElementName = "Sub" + this.ElementName;
        }

        public abstract void InitElements();
    }

    public class Utill
    {
        public static string ConvString(bool value)
        {
            return value == false ? "0" : "1";
        }
    }
}
