/*
 * Maps the XML answer to a renewal request for XmlSerializer: an ICA root wraps an Answer whose
 * Header names the answer type and version, and whose Body carries a status attribute next to an
 * OK element holding the request ID or an Error element with a code and a message.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Answers.ICARenewalAnswer
{
    [XmlRoot(ElementName = "Answer")]
    public class Answer
    {
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "Body")]
        public Body Body { get; set; }
        [XmlAttribute(AttributeName = "product_version")]
        public string Product_version { get; set; }
        [XmlAttribute(AttributeName = "product_name")]
        public string Product_name { get; set; }
    }

    [XmlRoot(ElementName = "Body")]
    public class Body
    {
        [XmlElement(ElementName = "OK")]
        public OK OK { get; set; }
        [XmlElement(ElementName = "Error")]
        public Error Error { get; set; }
        /// <summary>
        /// Read alongside OK and Error; nothing here interprets the status value.
        /// </summary>
        [XmlAttribute(AttributeName = "status")]
        public string Status { get; set; }
    }

    [XmlRoot(ElementName = "Error")]
    public class Error
    {
        [XmlElement(ElementName = "Code")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Message")]
        public string Message { get; set; }
    }

    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        [XmlElement(ElementName = "Type")]
        public Type Type { get; set; }
    }

    [XmlRoot(ElementName = "OK")]
    public class OK
    {
        [XmlElement(ElementName = "ReqID")]
        public RequestID ReqID { get; set; }
    }

    [XmlRoot("ICA")]
    public class RenewAnswer
    {
        /// <summary>
        /// Without an XmlElement attribute, the serializer names this element after the property,
        /// Answer.
        /// </summary>
        public Answer Answer { get; set; }
    }

    [XmlRoot(ElementName = "ReqID")]
    public class RequestID
    {
        [XmlAttribute(AttributeName = "ca_type")]
        public string CaType { get; set; }
        /// <summary>
        /// XmlText makes the request ID the element's text, with ca_type read as its attribute.
        /// </summary>
        [XmlText]
        public string ID { get; set; }
    }

    /// <summary>
    /// Within this namespace, unqualified Type refers to this class, not System.Type.
    /// </summary>
    [XmlRoot(ElementName = "Type")]
    public class Type
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

}
