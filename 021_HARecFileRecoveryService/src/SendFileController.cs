/*
 * Reads one file in socket-buffer-sized chunks for transfer. Open attaches a shared reader, each
 * Read copies the next chunk into a RecFileTranslationData and adds its size to a running length,
 * and Init closes the reader so that the next file can be opened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using log4net;

using System.Net.Sockets;
using System.IO;

using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    public class SendFileController 
    {
        ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These fields are static, so every instance, not only Inst, shares the one open file;
        /// call Init before Open to release the previous file.
        /// </summary>
        static FileStream fileStream = null;
        static BinaryReader binaryReader = null;

        public static readonly SendFileController Inst = new SendFileController();

        public SendFileController() { }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Init()
        {
            if(fileStream != null)
            {
                fileStream.Flush();
                fileStream.Close();
                fileStream = null;
            }

            if(binaryReader != null)
            {
                binaryReader.Close();
                binaryReader = null;
            }
        }

        /// <summary>
        /// Send File Open
        /// </summary>
        public bool Open(string file)
        {
           
            try
            {
                fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read); 
                binaryReader = new BinaryReader(fileStream);


            }
            catch(Exception ex)
            {
                LOG.Debug("[OpenFileHandler] ERROR - FileStream Create Fail : " + ex.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Read File
        /// </summary>
        public string Read(RecFileTranslationData dest, ref int nRead)
        {
            string result = "";
      
            try
            {
                byte[] readBuffer = new byte[SocketDef.SOCKETBUFFER_SIZE];
                // A read returns fewer bytes near the end and 0 at end of file: with a 4096-byte
                // buffer, a 10000-byte file gives 4096, 4096, 1808, then 0, leaving
                // translationLength at 10000.
                nRead = binaryReader.Read(readBuffer, 0, readBuffer.Length);
                dest.buff = new byte[nRead];

                Buffer.BlockCopy(readBuffer, 0, dest.buff, 0, nRead);

                dest.buffSize = nRead;
                dest.translationLength += nRead;
            }
            catch(System.Exception e)
            {
                // Any failure, including no file being open, is returned as the exception message;
                // an empty string means success.
                LOG.Debug ( string.Format("[SendFileController.Read] ERROR!! Standby[{0}] Active[{1}] Err[{2}] Exception[{3}] Stack[{4}]", dest.standbyName, dest.activeName, dest.err, e.Message, e.StackTrace));
                result = e.Message;
                return result;
            }

            return result;
        }
    }

}
