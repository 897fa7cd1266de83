/*
 * Builds the body that asks for an email check to be created, with the subject's common name,
 * language, OTP output kind and address.
 */
using QuariZo.Shared.Models.Configuration;
using System.Xml.Serialization;


namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests.EmailCheckCreate
{

    public class EmailCheckCreateReq 
    {
        [XmlElement]
        public EmailCheckCreateSubject? Subject { get; set; }

        /// <summary>
        /// A non-nullable enum, so a Language element is written even when not set, using the
        /// enum's default.
        /// </summary>
        [XmlElement]
        public AppLanguage Language { get; set; }

        [XmlElement]
        public OtpOutputType? OtpOutput { get; set; }

        /// <summary>
        /// The empty default means an Email element is written even when no address was given.
        /// </summary>
        [XmlElement]
        public string Email { get; set; } = string.Empty;
    }

    public class EmailCheckCreateSubject
    {
        [XmlElement]
        public string? CommonName { get; set; }
    }
}
