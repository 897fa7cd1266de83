using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection
{
    /// <summary>
    /// Converts between objects and XML bytes or strings with XmlSerializer; the type T must match
    /// the XML root element.
    /// </summary>
    public class XMLUtil
    {

        #region serialization
        /// <summary>
        /// Vraci byty ze serializovaneho input dat pomoci serializacni tridy T.
        /// argumenty:
        ///     1/ T - trida dat C# data přeložena na CS jazyk XSD pomoci serializace jde o tridu druhu [Serializable()]
        ///     2/ inputData - Data v C# objektu.
        /// seznam erroru:
        ///     nemá
        /// </summary>
        public static byte[] SerializeXml<T>(T inputData)
        {
            // A new serializer is created on every call.
            XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
            var xmlSetting = new XmlWriterSettings();
            xmlSetting.Indent = true;
            // Encoding.UTF8 carries a byte order mark, so the returned bytes start with it and the
            // declaration reads utf-8.
            xmlSetting.Encoding = Encoding.UTF8;

            var memWriter = new MemoryStream();
            var xmlWriter = XmlWriter.Create(memWriter, xmlSetting);

            // Mapping the empty prefix to the empty namespace stops the serializer adding xsi and
            // xsd declarations to the root element.
            var xmlnsEmpty = new XmlSerializerNamespaces();
            xmlnsEmpty.Add("", "");

            xsSubmit.Serialize(xmlWriter, inputData, xmlnsEmpty);

            // Serialize flushes the writer, so ToArray sees the whole document.
            byte[] resultXMLToByteArray = memWriter.ToArray();
            memWriter.Dispose();

            return resultXMLToByteArray;
        }

        public static string SerializeXmlToString<T>(T inputData)
        {
            // The decoded string may begin with the U+FEFF byte order mark character.
            return Encoding.UTF8.GetString(SerializeXml<T>(inputData));
        }

        #endregion serialization
        #region deserialization
        /// <summary>
        /// Vraci C# objekt ze serializovaneho XML pomoci serializacni tridy T.
        /// argumenty:
        ///     1/ T - trida dat C# data přeložena na CS jazyk XSD pomoci serializace jde o tridu druhu [Serializable()]
        ///     2/ inputData - XML data serializovana v lib
        /// seznam erroru:
        ///     1/objekt T se nepodarilo naplnit
        /// </summary>
        public static T DeserializeXml<T>(Stream xmlDataStream)
        {
            // Reading starts at the stream's current position. If the root element does not match
            // T's XmlRoot, Deserialize throws InvalidOperationException.
            XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
            try
            {
                return (T)xsSubmit.Deserialize(xmlDataStream);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Vraci C# objekt ze serializovaneho XML pomoci serializacni tridy T.
        /// argumenty:
        ///     1/ T - trida dat C# data přeložena na CS jazyk XSD pomoci serializace jde o tridu druhu [Serializable()]
        ///     2/ inputData - XML data serializovana v lib
        /// seznam erroru:
        ///     1/objekt T se nepodarilo naplnit
        /// </summary>
        public static T DeserializeXml<T>(TextReader xmlTextReader)
        {
            XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
            try
            {
                return (T)xsSubmit.Deserialize(xmlTextReader);
            }
            catch
            {
                throw;
            }
        }
        #endregion deserialization
    }
}
