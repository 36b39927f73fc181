using System.Windows.Forms;
using System.ComponentModel;
using System.Net.NetworkInformation;
using LicenseManager.ZenleNor.Utility;
using System.Xml.Serialization;

namespace LicenseManager
{
    /// <summary>
    /// Plain holder for one key's details. Every value is kept as the string it was given, with no
    /// parsing or validation, so a production date stays in whatever text form the caller supplied.
    /// </summary>
    public class KeyInfo
    {
        private string _keyID;
        private string _keyType;
        private string _productionDate;
        private string _featureID;
        private string _productName;

        public string KeyID
        {
            get { return _keyID; }
            set { _keyID = value; }
        }
        public string KeyType
        {
            get { return _keyType; }
            set { _keyType = value; }
        }
        public string ProductionDate
        {
            get { return _productionDate; }
            set { _productionDate = value; }
        }
        public string FeatureID
        {
            get { return _featureID; }
            set { _featureID = value; }
        }
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }
    }
}
