using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest
{
    /// <summary>
    /// Qualified and Commercial are each optional; a null one is left out, so a body can hold
    /// either, both or neither.
    /// </summary>
    [XmlRoot(ElementName = "Body")]
    public class Body
    {
        [XmlElement(ElementName = "Qualified")]
        public Qualified Qualified { get; set; }
        [XmlElement(ElementName = "Commercial")]
        public Commercial Commercial { get; set; }
    }

    [XmlRoot(ElementName = "Commercial")]
    public class Commercial
    {
        [XmlElement(ElementName = "Request")]
        public Request Request { get; set; }
        [XmlElement(ElementName = "User")]
        public User User { get; set; }
    }

    /// <summary>
    /// Serialized as &lt;Document type=".." country=".."&gt;value&lt;/Document&gt;.
    /// </summary>
    public class DocumentElement
    {
        /// <summary>
        /// Allowed values are: <list type="bullet">
        /// <item>
        /// <term>IdCard</term> (a valid police-issued ID)</item>
        /// <item><term>BurgessCard</term> (a valid police-issued burgee registration certificate)</item>
        /// <item><term>Passport</term> (a valid police-issued passport)</item>
        /// <item><term>PermanentResidenceDocument</term> (a valid police-issued permanent residence document)</item>
        /// <item><term>BankCard</term> (a valid payment/credit card)</item>
        /// <item><term>DrivingLicense</term> (a valid driving license)</item></list>
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlAttribute("country")]
        public string Country { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        [XmlElement(ElementName = "Type")]
        public Type Type { get; set; }
        [XmlElement(ElementName = "Client")]
        public string Client { get; set; }
    }

    /// <summary>
    /// Uses the same ICA root name as RenewalRequest, so the type the caller chooses decides how a
    /// document is read.
    /// </summary>
    [XmlRoot(ElementName = "ICA")]
    public class TalnevoRequest
    {
        [XmlElement(ElementName = "Request")]
        public RootRequest Request { get; set; }
    }

    [XmlRoot(ElementName = "Location")]
    public class Location
    {
        [XmlElement(ElementName = "Street")]
        public string Street { get; set; }
        [XmlElement(ElementName = "StreetNo")]
        public string StreetNo { get; set; }
        [XmlElement(ElementName = "City")]
        public string City { get; set; }
        [XmlElement(ElementName = "ZipCode")]
        public string ZipCode { get; set; }
        [XmlElement(ElementName = "Country")]
        public string Country { get; set; }
    }

    [XmlRoot(ElementName = "Name")]
    public class Name
    {
        [XmlElement(ElementName = "Firstname")]
        public string Firstname { get; set; }
        [XmlElement(ElementName = "Surname")]
        public string Surname { get; set; }
        [XmlElement(ElementName = "TitleBefore")]
        public string TitleBefore { get; set; }
        [XmlElement(ElementName = "TitleAfter")]
        public string TitleAfter { get; set; }
        [XmlElement(ElementName = "SerialNumber")]
        public SerialNumber SerialNumber { get; set; }
    }

    [XmlRoot(ElementName = "Organization")]
    public class Organization
    {
        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }
        /// <summary>
        /// Each list item becomes its own &lt;Unit&gt; element with no wrapper. A null or empty
        /// list writes nothing.
        /// </summary>
        [XmlElement(ElementName = "Unit")]
        public List<string> Unit { get; set; }
    }

    [XmlRoot(ElementName = "Qualified")]
    public class Qualified
    {
        [XmlElement(ElementName = "Request")]
        public Request Request { get; set; }
        [XmlElement(ElementName = "User")]
        public User User { get; set; }
    }

    /// <summary>
    /// Carries a value attribute alongside a RenewalSN child element.
    /// </summary>
    [XmlRoot("Renewal")]
    public class Renewal
    {
        [XmlElement(ElementName = "RenewalSN")]
        public string RenewalSN { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
    }

    [XmlRoot("Request")]
    public class Request
    {
        /// <summary>
        /// A pkcs#10 certificate request encoded in Base64.
        /// </summary>
        [XmlElement(ElementName = "Pkcs10")]
        public string Pkcs10 { get; set; }
        [XmlElement(ElementName = "Profile")]
        public string Profile { get; set; }
        /// <summary>
        /// An optional certificate profile element specifying the certificate recepient or the system the certificate is intended for.
        /// </summary>
        [XmlElement(ElementName = "CertType")]
        public string CertType { get; set; }
        [XmlElement("MpsvIk")]
        public string MpsvIk { get; set; }
        [XmlElement(ElementName = "RevocationPassword")]
        public string RevocationPassword { get; set; }
        /// <summary>
        /// An optional certificate profile element specifying the certificate validity expressed in months.
        /// </summary>
        [XmlElement(ElementName = "Validity")]
        public string Validity { get; set; }
        [XmlElement(ElementName = "Renewal")]
        public Renewal Renewal { get; set; }
        [XmlElement(ElementName = "Hierarchical")]
        public string Hierarchical { get; set; }
        /// <summary>
        /// An optional attribute indicating whether certificate should be sent in an email and, if so, to what address the certificate should be sent.
        /// </summary>
        [XmlElement(ElementName = "SendCert")]
        public SendCert SendCert { get; set; }
    }

    /// <summary>
    /// With no name given, this type's root would be RootRequest. Where it is used as the
    /// TalnevoRequest property, the element is named Request.
    /// </summary>
    [XmlRoot]
    public class RootRequest
    {
        [XmlAttribute("product_name")]
        public string ProductName { get; set; }
        [XmlAttribute("product_version")]
        public string ProductVersion { get; set; }
        [XmlElement("Header")]
        public Header Header { get; set; }
        [XmlElement("Body")]
        public Body Body { get; set; }
    }

    /// <summary>
    /// Carries a value attribute plus an Email child element.
    /// </summary>
    [XmlRoot(ElementName = "SendCert")]
    public class SendCert
    {
        [XmlElement(ElementName = "Email")]
        public string Email { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
    }

    [XmlRoot(ElementName = "SerialNumber")]
    public class SerialNumber
    {
        /// <summary>
        /// Allowed values are: <list type="bullet">
        /// <item><term>CZ</term> (if the serial number is the client’s Czech business registration number or the client’s Czech Republic tax identification number</item>
        /// <item><term>SK</term> (if the serial number is client’s Slovakia business registration number or the client’s Slovakia tax identification number</item></list>
        /// </summary>
        [XmlElement(ElementName = "Country")]
        public string Country { get; set; }
        /// <summary>
        /// Allowed values are: <list type="bullet">
        /// <item><term>I</term> (if the serial number is an identification number)</item>
        /// <item><term>T</term> (if the serial number is a tax identification number)</item></list>
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public string Type { get; set; }
        [XmlElement(ElementName = "Value")]
        public string Value { get; set; }
    }

    [XmlRoot(ElementName = "Type")]
    public class Type
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "User")]
    public class User
    {
        [XmlElement(ElementName = "Name")]
        public Name Name { get; set; }
        [XmlElement(ElementName = "Organization")]
        public Organization Organization { get; set; }
        [XmlElement(ElementName = "Location")]
        public Location Location { get; set; }
        [XmlElement(ElementName = "UserData")]
        public UserData UserData { get; set; }
    }

    /// <summary>
    /// Has no XmlRoot and appears only as the UserData child of User.
    /// </summary>
    public class UserData
    {
        [XmlElement("BirthNumber")]
        public string BirthNumber { get; set; }
        [XmlElement("PhoneNumber")]
        public string PhoneNumber { get; set; }
        [XmlElement("Language")]
        public string Language { get; set; }
        [XmlElement("Document")]
        public DocumentElement Document { get; set; }
    }
}
