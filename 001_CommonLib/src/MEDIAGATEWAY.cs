using System;
using System.ComponentModel;

namespace CommonLib
{
    /// <summary>
    /// One MEDIAGATEWAY element of a MEDIAGATEWAYLIST document.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MEDIAGATEWAY
    {
    }
}
