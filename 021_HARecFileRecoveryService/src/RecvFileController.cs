/*
 * Writes received file data to disk through one FileStream and BinaryWriter held in static fields,
 * so every instance, Inst included, shares the same open file. Callers close any previous file
 * with Init, create the target with Open, then call Write once per received chunk.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    public class RecvFileController
    {
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static readonly RecvFileController Inst = new RecvFileController();

        private static FileStream fileStream = null;
        private static BinaryWriter binaryWriter = null;

        public RecvFileController()
        {

        }

        public void Init()
        {
            if (fileStream != null)
            {
                fileStream.Flush();
                fileStream.Close();

                fileStream = null;
            }

            if (binaryWriter != null)
            {
                binaryWriter.Close();
                binaryWriter = null;
            }
        }

        public bool Open(String file)
        {
            try
            {
                // FileMode.Create truncates any existing file of the same name. Any failure, such
                // as a missing directory, is swallowed and reported only as false.
                fileStream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.Write);
                binaryWriter = new BinaryWriter(fileStream);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string on success and the exception message otherwise. Only the first
        /// buffSize bytes of buff are written, so a chunk with buffSize 0 writes nothing. If no
        /// file is open, the message of the null writer's exception is returned.
        /// </summary>
        public String Write(RecFileTranslationData buff)
        {
            String errorMsg = "";

            try
            {
                binaryWriter.Write(buff.buff, 0, buff.buffSize);
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return errorMsg;
            }

            return errorMsg;
        }


    }
}
