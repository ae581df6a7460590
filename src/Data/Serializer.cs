/*
 * Converts objects to and from XML strings through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace PriroRel.Data
{
    static class Serializer
    {
        #region Deserialization

        /// <summary>
        /// Any failure, such as a null string, malformed XML or a different root element, is caught
        /// and gives default(T). For class types that is null, so callers cannot tell a failure
        /// from an empty result.
        /// </summary>
        internal static T DeserializeFromXml<T>(string xml)
        {
            T result;
            try
            {
                var ser = new XmlSerializer(typeof (T));
                using (TextReader tr = new StringReader(xml))
                {
                    result = (T) ser.Deserialize(tr);
                }
            }
            catch
            {
                result = default(T);
            }

            return result;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Exceptions are not caught here. The stream is rewound before reading, and StreamReader
        /// picks the encoding from the bytes the serializer wrote.
        /// </summary>
        public static String SerializeToXml<T>(T obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                var xs = new XmlSerializer(typeof(T));
                xs.Serialize(memoryStream, obj);
                memoryStream.Position = 0;
                using (var reader = new StreamReader(memoryStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion
    }
}
