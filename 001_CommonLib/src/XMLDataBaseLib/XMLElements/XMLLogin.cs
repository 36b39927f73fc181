/*
 * Default field set for a Login element: the ID and password stored as encrypted Base64 text, a
 * local address and port, and "0"/"1" flags written in the same form that Utill.ConvString
 * produces.
 */
using System;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    // Login Obj
    public class XMLLogin : BaseXMLElement
    {
        public struct Field
        {
            public const String ID = "ID";
            public const String PASSWORD = "Password";
            public const String ADDRESS = "Address";
            public const String PORT = "Port";
            public const String ISLOCALACCESS = "IsLocalAccess";
            public const String ISSAVEID = "IsSaveID";
            public const String ISAUTOLOGIN = "IsAutoLogin";
            public const String ISMULTICAST = "IsMulticast";
            public const String SMSELECTEDTYPE = "SMSelectedType";
        }

        public XMLLogin() : base()
        {
            this.SetElementTitle("Login");
            this.InitElements();
        }

        public override void InitElements()
        {
            // Each value is encrypted by StrongPW.EncryptPW and then Base64-encoded, because the
            // list holds strings and the encrypted result is a byte array. To read a value back as
            // bytes, call Convert.FromBase64String first.
            StrongPW strongPW = new StrongPW();
            byte[] encrpyID = strongPW.EncryptPW("admin");
            byte[] encryptPW = strongPW.EncryptPW("4321");

            this.m_listXMLElement.Add(Field.ID, Convert.ToBase64String(encrpyID));
            this.m_listXMLElement.Add(Field.PASSWORD, Convert.ToBase64String(encryptPW));
            this.m_listXMLElement.Add(Field.ADDRESS, "127.0.0.1");
            this.m_listXMLElement.Add(Field.PORT, 8000.ToString());
            this.m_listXMLElement.Add(Field.ISLOCALACCESS, 0.ToString());
            this.m_listXMLElement.Add(Field.ISSAVEID, 1.ToString());
            this.m_listXMLElement.Add(Field.ISAUTOLOGIN, 0.ToString());
            this.m_listXMLElement.Add(Field.ISMULTICAST, 0.ToString());
            this.m_listXMLElement.Add(Field.SMSELECTEDTYPE, 0.ToString());
        }
    }
}
