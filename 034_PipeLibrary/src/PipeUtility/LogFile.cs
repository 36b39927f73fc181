/*
 * Writes a byte array or a string to a file, creating the file or overwriting any existing one at
 * that path. The string overload goes through File.CreateText, which writes UTF-8.
 */
using System.IO;

namespace PipeLibrary.PipeUtility
{
    public class LogFile
    {
        /// <summary>
        ///  파일을 생성하여 데이터를 기록한다.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="buf"></param>
        public static void WriteLogFile(string path, byte[] buf)
        {
            FileStream fS = File.Create(path);

            fS.Write(buf, 0, buf.Length);
            fS.Flush();
            fS.Close();
        }

        public static void WriteLogFile(string path, string data)
        {
            StreamWriter sW = File.CreateText(path);
            sW.Write(data);
            sW.Flush();
            sW.Close();
        }


    }
}
