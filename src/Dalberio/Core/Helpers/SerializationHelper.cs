/*
 * Converts objects to and from XML text with XmlSerializer, using UTF-8 in both directions. The
 * application uses it to write and read its whole data file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dalberio.Core.Helpers
{
    public class SerializationHelper
    {
        /// <summary>
        /// Xml string'e serilaze eder.
        /// </summary>
        /// <param name="obj">Objeyi xml string olarak serilaze eder.</param>
        /// <returns></returns>
        public static string XmlSerialize(object obj)
        {
            // The serializer is built from the runtime type, so a derived instance is written with
            // its own members. A null obj throws here.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (MemoryStream myMemoryStream = new MemoryStream())
            {
                XmlTextWriter myWriter = new XmlTextWriter(myMemoryStream, Encoding.UTF8);

                serializer.Serialize(myWriter, obj);

                return Encoding.UTF8.GetString(myMemoryStream.ToArray());
            }
        }

        /// <summary>
        /// Xml Serializasyonu.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strXml">Xml ifadesi</param>
        /// <returns></returns>
        public static T XmlDeSerialize<T>(string strXml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(strXml)))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Reading prohibits DTDs and resolves no external resources. A document with a
                // DOCTYPE therefore fails to load instead of expanding entities or fetching files.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;

                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
        }        
    }
}
