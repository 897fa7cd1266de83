/*
 * Maps the request header: the message Type with version, SubType and Client.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests
{
    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        /// <summary>
        /// Resolves to the Type class in this namespace, not System.Type.
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public Type? Type { get; set; }
        /// <summary>
        /// No attribute here, so the element name defaults to SubType.
        /// </summary>
        public string? SubType { get; set; }

        [XmlElement(ElementName = "Client")]
        public string? Client { get; set; }
    }
}
