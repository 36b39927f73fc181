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
    public class MsTimeZoneInfo
    {

        private int biasField;

        private string standardNameField;

        private MsStandardDate msStandardDateField;

        private int standardBiasField;

        private string daylightNameField;

        private MsDayLightDate msDayLightDateField;

        private int daylightBiasField;

        public int Bias
        {
            get
            {
                return this.biasField;
            }
            set
            {
                this.biasField = value;
            }
        }

        public string StandardName
        {
            get
            {
                return this.standardNameField;
            }
            set
            {
                this.standardNameField = value;
            }
        }

        public MsStandardDate MsStandardDate
        {
            get
            {
                return this.msStandardDateField;
            }
            set
            {
                this.msStandardDateField = value;
            }
        }

        public int StandardBias
        {
            get
            {
                return this.standardBiasField;
            }
            set
            {
                this.standardBiasField = value;
            }
        }

        public string DaylightName
        {
            get
            {
                return this.daylightNameField;
            }
            set
            {
                this.daylightNameField = value;
            }
        }

        public MsDayLightDate MsDayLightDate
        {
            get
            {
                return this.msDayLightDateField;
            }
            set
            {
                this.msDayLightDateField = value;
            }
        }

        public int DaylightBias
        {
            get
            {
                return this.daylightBiasField;
            }
            set
            {
                this.daylightBiasField = value;
            }
        }
    }
}
