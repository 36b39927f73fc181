using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Xml
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsAlarmOut
    {

        private MsUnit msUnitField;

        private string oIDField;

        private uint dBUidField;

        private uint dBParentUidField;

        private uint unitCapField;

        private int eventStatusField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public string OID
        {
            get
            {
                return this.oIDField;
            }
            set
            {
                this.oIDField = value;
            }
        }

        public uint DBUid
        {
            get
            {
                return this.dBUidField;
            }
            set
            {
                this.dBUidField = value;
            }
        }

        public uint DBParentUid
        {
            get
            {
                return this.dBParentUidField;
            }
            set
            {
                this.dBParentUidField = value;
            }
        }

        public uint UnitCap
        {
            get
            {
                return this.unitCapField;
            }
            set
            {
                this.unitCapField = value;
            }
        }

        public int EventStatus
        {
            get
            {
                return this.eventStatusField;
            }
            set
            {
                this.eventStatusField = value;
            }
        }
    }
}
