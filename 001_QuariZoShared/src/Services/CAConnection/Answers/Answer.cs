/*
 * Maps the XML answer envelope. A DORTELOR root holds an Answer whose Header describes the message
 * type and whose Body carries either an OK payload of type T or an Error, plus a status attribute.
 * Callers pick T to match the expected payload, and the same root serves every answer kind.
 */
using System.Xml.Serialization; 

namespace QuariZo.Shared.Services.CAConnection.Answers
{
    /// <summary>
    /// Root of every incoming answer; the root name matches the request root DORTELOR.
    /// </summary>
    [XmlRoot("DORTELOR")]
    public class DORTELORAnswer<T>
    {
        /// <summary>
        /// With no XmlElement attribute, the element name defaults to the property name, Answer.
        /// </summary>
        public Answer<T>? Answer { get; set; }
    }

    [XmlRoot(ElementName = "Answer")]
    public class Answer<T>
    {
        [XmlElement(ElementName = "Header")]
        public Header? Header { get; set; }

        [XmlElement(ElementName = "Body")]
        public Body<T>? Body { get; set; }

        [XmlAttribute(AttributeName = "product_version")]
        public string? Product_version { get; set; }

        [XmlAttribute(AttributeName = "product_name")]
        public string? Product_name { get; set; }
    }

    [XmlRoot(ElementName = "Body")]
    public class Body<T>
    {
        /// <summary>
        /// T decides how the OK element's content is read, so a mismatched T leaves the fields of
        /// the payload unfilled.
        /// </summary>
        [XmlElement(ElementName = "OK")]
        public T? OK { get; set; }

        [XmlElement(ElementName = "Error")]
        public Error? Error { get; set; }

        /// <summary>
        /// Status is kept as raw text. Callers can read it beside OK and Error to tell success from
        /// failure.
        /// </summary>
        [XmlAttribute(AttributeName = "status")]
        public string? Status { get; set; }
    }

    [XmlRoot(ElementName = "Error")]
    public class Error
    {
        [XmlElement(ElementName = "Code")]
        public string? Code { get; set; }

        [XmlElement(ElementName = "Message")]
        public string? Message { get; set; }
    }

    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        /// <summary>
        /// Type here resolves to the class in this namespace, not System.Type.
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public Type? Type { get; set; }

        [XmlElement(ElementName = "SubType")]
        public string? SubType { get; set; }
    }

    [XmlRoot(ElementName = "Type")]
    public class Type
    {
        [XmlAttribute(AttributeName = "version")]
        public string? Version { get; set; }

        /// <summary>
        /// The element's text content is read into Text, beside the version attribute.
        /// </summary>
        [XmlText]
        public string? Text { get; set; }
    }
}
