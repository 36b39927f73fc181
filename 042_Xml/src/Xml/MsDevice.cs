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
    public class MsDevice
    {

        private MsUnit msUnitField;

        private MsTimeZoneInfo msTimeZoneInfoField;

        private string oIDField;

        private uint dBUidField;

        private uint dBParentUidField;

        private uint unitCapField;

        private uint unitCap2Field;

        private string vendorNameField;

        private string modelNameField;

        private string versionField;

        private uint addressTypeField;

        private string mACAddressField;

        private string addressField;

        private uint devicePortField;

        private uint hTTPPortField;

        private string userIDField;

        private string passwordField;

        private string ddnsIDField;

        private uint encField;

        private uint priorityField;

        private string displayNameField;

        private uint protocolTypeField;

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

        public MsTimeZoneInfo MsTimeZoneInfo
        {
            get
            {
                return this.msTimeZoneInfoField;
            }
            set
            {
                this.msTimeZoneInfoField = value;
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

        public uint UnitCap2
        {
            get
            {
                return this.unitCap2Field;
            }
            set
            {
                this.unitCap2Field = value;
            }
        }

        public string VendorName
        {
            get
            {
                return this.vendorNameField;
            }
            set
            {
                this.vendorNameField = value;
            }
        }

        public string ModelName
        {
            get
            {
                return this.modelNameField;
            }
            set
            {
                this.modelNameField = value;
            }
        }

        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public uint AddressType
        {
            get
            {
                return this.addressTypeField;
            }
            set
            {
                this.addressTypeField = value;
            }
        }

        public string MACAddress
        {
            get
            {
                return this.mACAddressField;
            }
            set
            {
                this.mACAddressField = value;
            }
        }

        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        public uint DevicePort
        {
            get
            {
                return this.devicePortField;
            }
            set
            {
                this.devicePortField = value;
            }
        }

        public uint HTTPPort
        {
            get
            {
                return this.hTTPPortField;
            }
            set
            {
                this.hTTPPortField = value;
            }
        }

        public string UserID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }

        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        public string DdnsID
        {
            get
            {
                return this.ddnsIDField;
            }
            set
            {
                this.ddnsIDField = value;
            }
        }

        public uint Enc
        {
            get
            {
                return this.encField;
            }
            set
            {
                this.encField = value;
            }
        }

        public uint Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        public uint ProtocolType
        {
            get
            {
                return this.protocolTypeField;
            }
            set
            {
                this.protocolTypeField = value;
            }
        }
    }
}
