using System;
using System.Xml.Serialization;
using System.IO;

namespace HAUtility.WebServiceClient
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.50330.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategory("code")]
    public class LOGINRESULT
    {

        private long uIDField;

        private long userGroupUIDField;

        private static System.Xml.Serialization.XmlSerializer serializer;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public long UID
        {
            get
            {
                return this.uIDField;
            }
            set
            {
                this.uIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public long UserGroupUID
        {
            get
            {
                return this.userGroupUIDField;
            }
            set
            {
                this.userGroupUIDField = value;
            }
        }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(LOGINRESULT));
                }
                return serializer;
            }
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                LOGINRESULT.Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                var xmlString = streamReader.ReadToEnd();
                return xmlString;
            }
            finally
            {
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        public static bool Deserialize(string xml, out LOGINRESULT obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LOGINRESULT.Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out LOGINRESULT obj)
        {
            System.Exception exception = null;
            return LOGINRESULT.Deserialize(xml, out obj, out exception);
        }

        public static LOGINRESULT Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((LOGINRESULT)(LOGINRESULT.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        public virtual bool SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {
                var xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
                streamWriter = null;
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Dispose();
                    streamWriter = null;
                }
            }
        }

        public static bool LoadFromFile(string fileName, out LOGINRESULT obj, out System.Exception exception)
        {
            exception = null;
            obj = default(LOGINRESULT);
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out LOGINRESULT obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static LOGINRESULT LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                var xmlString = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                sr = null;
                file.Close();
                file.Dispose();
                file = null;
                return LOGINRESULT.Deserialize(xmlString);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Dispose();
                    sr = null;
                }
                if (file != null)
                {
                    file.Dispose();
                    file = null;
                }
            }
        }
    }
}
