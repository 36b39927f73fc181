using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace CommonLib
{


    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MEDIAGATEWAYLIST
    {

        private System.Collections.Generic.IList<MEDIAGATEWAY> mEDIAGATEWAYField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MEDIAGATEWAY")]
        public System.Collections.Generic.IList<MEDIAGATEWAY> MEDIAGATEWAY
        {
            get
            {
                return this.mEDIAGATEWAYField;
            }
            set
            {
                this.mEDIAGATEWAYField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MQ_Event
    {

        private string idField;

        private long typeField;

        private long subTypeField;

        private string sourceIDField;

        private string sourcePIDField;

        private long occurrenceTimeField;

        private long detectionTimeField;

        private long statusField;

        private System.Collections.Generic.Dictionary<string, string> parameterField = new Dictionary<string, string>();

        private string systemUuidField;

        private long sourceTypeField;

        /// <remarks/>
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public long type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        public long subType
        {
            get
            {
                return this.subTypeField;
            }
            set
            {
                this.subTypeField = value;
            }
        }

        /// <remarks/>
        public string sourceID
        {
            get
            {
                return this.sourceIDField;
            }
            set
            {
                this.sourceIDField = value;
            }
        }

        /// <remarks/>
        public string sourcePID
        {
            get
            {
                return this.sourcePIDField;
            }
            set
            {
                this.sourcePIDField = value;
            }
        }

        /// <remarks/>
        public long occurrenceTime
        {
            get
            {
                return this.occurrenceTimeField;
            }
            set
            {
                this.occurrenceTimeField = value;
            }
        }

        /// <remarks/>
        public long detectionTime
        {
            get
            {
                return this.detectionTimeField;
            }
            set
            {
                this.detectionTimeField = value;
            }
        }

        /// <remarks/>
        public long status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Parameter")]
        public System.Collections.Generic.Dictionary<string, string> Parameter
        {
            get
            {
                return this.parameterField;
            }
            set
            {
                this.parameterField = value;
            }
        }

        /// <remarks/>
        public string systemUuid
        {
            get
            {
                return this.systemUuidField;
            }
            set
            {
                this.systemUuidField = value;
            }
        }

        /// <remarks/>
        public long sourceType
        {
            get
            {
                return this.sourceTypeField;
            }
            set
            {
                this.sourceTypeField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EventParameter
    {

        private string keyField;

        private string valueField;

        /// <remarks/>
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EXTENTION
    {

        private string videoOnField;

        private string audioOnField;

        private string convertOnField;

        /// <remarks/>
        public string VideoOn
        {
            get
            {
                return this.videoOnField;
            }
            set
            {
                this.videoOnField = value;
            }
        }

        /// <remarks/>
        public string AudioOn
        {
            get
            {
                return this.audioOnField;
            }
            set
            {
                this.audioOnField = value;
            }
        }

        /// <remarks/>
        public string ConvertOn
        {
            get
            {
                return this.convertOnField;
            }
            set
            {
                this.convertOnField = value;
            }
        }
    }
}
