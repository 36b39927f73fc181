/*
 * Reads and writes a configuration object of any type as a text file in ServiceStack's
 * TypeSerializer format.
 */
using System.IO;
using ServiceStack.Text;

namespace HAUtility.Util
{
    public sealed class FileConfigurator
    {
        /// <summary>
        /// T needs a parameterless constructor so the deserializer can create the instance.
        /// </summary>
        public static T LoadConfiguration<T>(string filePath)
            where T : new()
        {
            return TypeSerializer.DeserializeFromString<T>(File.ReadAllText(filePath));
        }

        public static void SaveConfiguration<T>(T configuration, string filePath)
        {
            File.WriteAllText(filePath, TypeSerializer.SerializeToString<T>(configuration));
        }
    }
}
