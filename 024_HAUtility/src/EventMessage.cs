using System;
using System.Xml.Serialization;
using System.IO;

namespace HAUtility
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1009")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategory("code")]
    public class EventMessage
    {

        private long operationField;

        private string idField;

        private long typeField;

        private long subTypeField;

        private string classificationField;

        private long statusField;

        private long sourceTypeField;

        private string userIDField;

        private string sessionIDField;

        private long groupIDField;

        private long sourceIDField;

        private long sourceParentIDField;

        private string resultKeywordField;

        private string resultDescriptionField;

        private long occurrenceTimeField;

        private long detectionTimeField;

        private long confirmTimeField;

        private MetaInfo metaInfoField;

        private static System.Xml.Serialization.XmlSerializer serializer;

        public EventMessage()
        {
            this.metaInfoField = new MetaInfo();
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public long Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string ID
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public long Type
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public long SubType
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string Classification
        {
            get
            {
                return this.classificationField;
            }
            set
            {
                this.classificationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public long Status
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public long SourceType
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string SessionID
        {
            get
            {
                return this.sessionIDField;
            }
            set
            {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public long GroupID
        {
            get
            {
                return this.groupIDField;
            }
            set
            {
                this.groupIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public long SourceID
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public long SourceParentID
        {
            get
            {
                return this.sourceParentIDField;
            }
            set
            {
                this.sourceParentIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public string ResultKeyword
        {
            get
            {
                return this.resultKeywordField;
            }
            set
            {
                this.resultKeywordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public string ResultDescription
        {
            get
            {
                return this.resultDescriptionField;
            }
            set
            {
                this.resultDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public long OccurrenceTime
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public long DetectionTime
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

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public long ConfirmTime
        {
            get
            {
                return this.confirmTimeField;
            }
            set
            {
                this.confirmTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public MetaInfo MetaInfo
        {
            get
            {
                return this.metaInfoField;
            }
            set
            {
                this.metaInfoField = value;
            }
        }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(EventMessage));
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
                EventMessage.Serializer.Serialize(memoryStream, this);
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

        public static bool Deserialize(string xml, out EventMessage obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = EventMessage.Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out EventMessage obj)
        {
            System.Exception exception = null;
            return EventMessage.Deserialize(xml, out obj, out exception);
        }

        public static EventMessage Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((EventMessage)(EventMessage.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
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

        public static bool LoadFromFile(string fileName, out EventMessage obj, out System.Exception exception)
        {
            exception = null;
            obj = default(EventMessage);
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

        public static bool LoadFromFile(string fileName, out EventMessage obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static EventMessage LoadFromFile(string fileName)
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
                return EventMessage.Deserialize(xmlString);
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
