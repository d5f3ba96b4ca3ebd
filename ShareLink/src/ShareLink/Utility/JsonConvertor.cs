using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace ShareLink.Utility
{
    /// <summary>
    /// JSON for the [DataContract] types sent on the wire. Reading does not run the types'
    /// constructors.
    /// </summary>
    public static class JsonConvertor
    {
        /// <returns>A stream at position 0</returns>
        public static Stream Serialize(object obj)
        {
            MemoryStream stream = new MemoryStream();
            new DataContractJsonSerializer(obj.GetType()).WriteObject(stream, obj);
            stream.Position = 0;
            return stream;
        }

        public static string SerializeToString<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T Deserialize<T>(string json)
        {
            return Deserialize<T>(new MemoryStream(Encoding.UTF8.GetBytes(json)));
        }

        /// <summary>
        /// Reads the whole stream from its start, wherever its position was left.
        /// </summary>
        public static T Deserialize<T>(Stream stream)
        {
            stream.Position = 0;
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }
    }
}
