/*
 * Builds the outgoing request envelope: a DORTELOR root holding a Request with a Header, a Body of
 * type T and product attributes.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests
{
    [XmlRoot(ElementName = "DORTELOR")]
    public class DORTELORRequest<T>
    {
        [XmlElement(ElementName = "Request")]
        public Request<T>? Request { get; set; }
    }


    [XmlRoot(ElementName = "Request")]
    public class Request<T>
    {
        [XmlElement(ElementName = "Header")]
        public Header? Header { get; set; }

        /// <summary>
        /// The body is always written as a Body element; the element name set here takes precedence
        /// over any XmlRoot on T.
        /// </summary>
        [XmlElement(ElementName = "Body")]
        public T? Body { get; set; }

        [XmlAttribute(AttributeName = "product_version")]
        public string? Product_version { get; set; }

        [XmlAttribute(AttributeName = "product_name")]
        public string? Product_name { get; set; }
    }
}
