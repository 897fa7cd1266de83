/*
 * Maps the Type element of the request header: a version attribute plus text content.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests
{
    [XmlRoot(ElementName = "Type")]
    public class Type
    {
        [XmlAttribute(AttributeName = "version")]
        public string? Version { get; set; }

        [XmlText]
        public string? Text { get; set; }
    }
}
