using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using HAUtility.DataDefinition;
using HAUtility.HAFileInterface.FileMessage;
using log4net;

namespace HAUtility.HAFileInterface
{
    /// <summary>
    /// Request/response through files in HAEnvironment.FILE_INTERFACE_FOLDER_PATH, for the tools
    /// that drive a service without its UI. A request is an XML RequestToServer (server) or
    /// RequestToClient (client service) in "HAServer_&lt;name&gt;.req" / "HAClient_&lt;name&gt;.req";
    /// it is handed to the OnFileMessage callback with its file name, removed, and answered by
    /// Response with an XML ResponseFromServer / ResponseFromClient in "&lt;same name&gt;.res",
    /// Result holding the ERROR_CODE name.
    /// </summary>
    public class FileInterface : IDisposable
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string REQUEST_EXTENSION = ".req";
        private const string RESPONSE_EXTENSION = ".res";

        private readonly HA_SERVICE_TYPE serviceType;
        private readonly OnFileMessage onFileMessage;
        private readonly string folderPath;
        private FileSystemWatcher watcher;
        private readonly object lockObj = new object();

        public FileInterface(HA_SERVICE_TYPE serviceType, OnFileMessage onFileMessage)
            : this(serviceType, onFileMessage, HAEnvironment.FILE_INTERFACE_FOLDER_PATH)
        {
        }

        public FileInterface(HA_SERVICE_TYPE serviceType, OnFileMessage onFileMessage, string folderPath)
        {
            this.serviceType = serviceType;
            this.onFileMessage = onFileMessage;
            this.folderPath = folderPath;
        }

        private string Prefix
        {
            get { return serviceType == HA_SERVICE_TYPE.SERVER ? "HAServer_" : "HAClient_"; }
        }

        private Type RequestType
        {
            get { return serviceType == HA_SERVICE_TYPE.SERVER ? typeof(RequestToServer) : typeof(RequestToClient); }
        }

        /// <summary>Watches the folder and takes the requests already in it.</summary>
        public void Start()
        {
            lock (lockObj)
            {
                if (watcher != null)
                    return;
                Directory.CreateDirectory(folderPath);
                watcher = new FileSystemWatcher(folderPath, Prefix + "*" + REQUEST_EXTENSION);
                watcher.Created += (sender, e) => Take(e.FullPath);
                watcher.Renamed += (sender, e) => Take(e.FullPath);
                watcher.EnableRaisingEvents = true;
            }
            foreach (string path in Directory.GetFiles(folderPath, Prefix + "*" + REQUEST_EXTENSION))
                Take(path);
        }

        private void Take(string path)
        {
            object request = null;
            lock (lockObj)
            {
                if (!File.Exists(path))
                    return;
                try
                {
                    string text = ReadWhenWritten(path);
                    File.Delete(path);
                    using (StringReader reader = new StringReader(text))
                    {
                        request = new XmlSerializer(RequestType).Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("[FileInterface] Take : {0} - {1}", path, ex.Message));
                    return;
                }
            }
            onFileMessage(new RequestFileInfo(Path.GetFileNameWithoutExtension(path), request));
        }

        private static string ReadWhenWritten(string path)
        {
            // The writer may still hold the file when the watcher fires.
            for (int i = 0; ; i++)
            {
                try
                {
                    return File.ReadAllText(path);
                }
                catch (IOException)
                {
                    if (i >= 20) throw;
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>Answers the request named fileName with the given result.</summary>
        public void Response(string fileName, ERROR_CODE result)
        {
            object response;
            if (serviceType == HA_SERVICE_TYPE.SERVER)
                response = new ResponseFromServer { Result = result.ToString() };
            else
                response = new ResponseFromClient { Result = result.ToString() };

            string path = Path.Combine(folderPath, fileName + RESPONSE_EXTENSION);
            try
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    new XmlSerializer(response.GetType()).Serialize(writer, response);
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[FileInterface] Response : {0} - {1}", path, ex.Message));
            }
        }

        public void Dispose()
        {
            lock (lockObj)
            {
                if (watcher != null)
                {
                    watcher.EnableRaisingEvents = false;
                    watcher.Dispose();
                    watcher = null;
                }
            }
        }
    }
}
