/*
 * Builds the XML body of a renewal request. DORTELORRenewalRequestBody groups key and request
 * data, certificate properties, billing data and user data, and UserData nests Agreements. Nearly
 * every value is a string written as given, so callers must supply the exact text the receiving
 * side expects. Properties left null are omitted from the output.
 */
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.CARequests.DORTELORRenewalRequest
{
    /// <summary>
    /// Each agreement is a string rather than a bool, so its text, not a true or false value, is
    /// what gets sent.
    /// </summary>
    [XmlRoot(ElementName = "Agreements")]
    public class Agreements
    {
        [XmlElement(ElementName = "Papers")]
        public string? Papers { get; set; }

        [XmlElement(ElementName = "AddSerialNumber")]
        public string? AddSerialNumber { get; set; }

        [XmlElement(ElementName = "CardOwnership")]
        public string? CardOwnership { get; set; }

        [XmlElement(ElementName = "SSCD")]
        public string? SSCD { get; set; }

        /// <summary>
        /// Here QSCD is plain text, whereas KeyAndRequestData.QSCD uses the QSCD class, which has
        /// an id attribute.
        /// </summary>
        [XmlElement(ElementName = "QSCD")]
        public string? QSCD { get; set; }
    }

    [XmlRoot(ElementName = "BillingData")]
    public class BillingData
    {
        [XmlElement(ElementName = "PaymentType")]
        public string? PaymentType { get; set; }
    }

    [XmlRoot(ElementName = "CertificateProperties")]
    public class CertificateProperties
    {
        [XmlElement(ElementName = "RenewalCertSN")]
        public string? RenewalCertSN { get; set; }

        /// <summary>
        /// Serialized as ordinary element text in the request body, with no encoding applied here.
        /// </summary>
        [XmlElement(ElementName = "ChallengePassword")]
        public string? ChallengePassword { get; set; }

        [XmlElement(ElementName = "CertType")]
        public string? CertType { get; set; }

        [XmlElement(ElementName = "BillingType")]
        public string? BillingType { get; set; }

        [XmlElement(ElementName = "CertPublication")]
        public string? CertPublication { get; set; }

        [XmlElement(ElementName = "CertSend")]
        public string? CertSend { get; set; }

        [XmlElement(ElementName = "CertValidity")]
        public string? CertValidity { get; set; }

        [XmlElement(ElementName = "CertPolicy")]
        public string? CertPolicy { get; set; }
    }

    [XmlRoot(ElementName = "KeyAndRequestData")]
    public class KeyAndRequestData
    {
        [XmlElement(ElementName = "Request")]
        public string? Request { get; set; }

        [XmlElement(ElementName = "KeyProvider")]
        public string? KeyProvider { get; set; }

        [XmlElement(ElementName = "CardNumber")]
        public string? CardNumber { get; set; }

        [XmlElement(ElementName = "SSCD")]
        public string? SSCD { get; set; }

        /// <summary>
        /// Writes a QSCD element whose id attribute and text come from the class below.
        /// </summary>
        [XmlElement(ElementName = "QSCD")]
        public QSCD? QSCD { get; set; }

        [XmlElement(ElementName = "RequestAdditionalData")]
        public string? RequestAdditionalData { get; set; }
    }

    /// <summary>
    /// Body of the renewal request; it is used as T in DORTELORRequest and lacks an XmlRoot of its
    /// own.
    /// </summary>
    public class DORTELORRenewalRequestBody
    {
        /// <summary>
        /// The child elements follow the order of these properties, so reordering them changes the
        /// XML that is sent.
        /// </summary>
        [XmlElement(ElementName = "KeyAndRequestData")]
        public KeyAndRequestData? KeyAndRequestData { get; set; }

        [XmlElement(ElementName = "CertificateProperties")]
        public CertificateProperties? CertificateProperties { get; set; }

        [XmlElement(ElementName = "BillingData")]
        public BillingData? BillingData { get; set; }

        [XmlElement(ElementName = "UserData")]
        public UserData? UserData { get; set; }
    }

    /// <summary>
    /// The Type property carries the element's text, so an element of id "x" with Type "y" renders
    /// that text inside a QSCD tag with id="x".
    /// </summary>
    [XmlRoot(ElementName = "QSCD")]
    public class QSCD
    {
        [XmlAttribute(AttributeName = "id")]
        public string? Id { get; set; }

        [XmlText]
        public string? Type { get; set; }
    }

    /// <summary>
    /// Email and Language precede Agreements, as declared.
    /// </summary>
    [XmlRoot(ElementName = "UserData")]
    public class UserData
    {

        [XmlElement(ElementName = "Email")]
        public string? Email { get; set; }

        [XmlElement(ElementName = "Language")]
        public string? Language { get; set; }

        [XmlElement(ElementName = "Agreements")]
        public Agreements? Agreements { get; set; }
    }
}
