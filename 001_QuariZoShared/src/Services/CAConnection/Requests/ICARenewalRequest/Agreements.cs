/*
 * Describes the XML of a renewal request for XmlSerializer: an ICA root holds a Request with
 * product attributes, a Header with a typed version and a client name, and a Body of key and
 * request data, certificate properties, billing data and user data with agreements.
 * RenewalRequest's second constructor fills the header and two body sections at once, while
 * RenewalRequestBuilder fills the same tree setter by setter. Sections and properties left null
 * are not written when serialized.
 */
using System;
using System.Xml.Serialization;

namespace QuariZo.Shared.Services.CAConnection.Requests.ICARenewalRequest
{
    [XmlRoot(ElementName = "Agreements")]
    public class Agreements
    {
        [XmlElement(ElementName = "Papers")]
        public string Papers { get; set; }
        [XmlElement(ElementName = "AddSerialNumber")]
        public string AddSerialNumber { get; set; }
        [XmlElement(ElementName = "CardOwnership")]
        public string CardOwnership { get; set; }
        /// <summary>
        /// RenewalRequestBuilder never assigns SSCD, here or in KeyAndRequestData, so it stays null
        /// and is left out of that builder's output.
        /// </summary>
        [XmlElement(ElementName = "SSCD")]
        public string SSCD { get; set; }
        /// <summary>
        /// A plain string, unlike KeyAndRequestData.QSCD; SetUserDataQscd stores it without
        /// checking the value.
        /// </summary>
        [XmlElement(ElementName = "QSCD")]
        public string QSCD { get; set; }
    }

    [XmlRoot(ElementName = "BillingData")]
    public class BillingData
    {
        [XmlElement(ElementName = "PaymentType")]
        public string PaymentType { get; set; }
    }

    [XmlRoot(ElementName = "Body")]
    public class Body
    {
        [XmlElement(ElementName = "KeyAndRequestData")]
        public KeyAndRequestData KeyAndRequestData { get; set; }
        [XmlElement(ElementName = "CertificateProperties")]
        public CertificateProperties CertificateProperties { get; set; }
        [XmlElement(ElementName = "BillingData")]
        public BillingData BillingData { get; set; }
        [XmlElement(ElementName = "UserData")]
        public UserData UserData { get; set; }
    }

    [XmlRoot(ElementName = "CertificateProperties")]
    public class CertificateProperties
    {
        [XmlElement(ElementName = "RenewalCertSN")]
        public string RenewalCertSN { get; set; }
        [XmlElement(ElementName = "ChallengePassword")]
        public string ChallengePassword { get; set; }
        [XmlElement(ElementName = "CertType")]
        public string CertType { get; set; }
        /// <summary>
        /// SetBillingType accepts only values matching its pattern, so "Q-HH-CZ" passes while
        /// "Q-HH" throws.
        /// </summary>
        [XmlElement(ElementName = "BillingType")]
        public string BillingType { get; set; }
        [XmlElement(ElementName = "CertPublication")]
        public string CertPublication { get; set; }
        [XmlElement(ElementName = "CertSend")]
        public string CertSend { get; set; }
        /// <summary>
        /// Kept as text; SetCertValidity stores the string as given, with no numeric check.
        /// </summary>
        [XmlElement(ElementName = "CertValidity")]
        public string CertValidity { get; set; }
        [XmlElement(ElementName = "CertPolicy")]
        public string CertPolicy { get; set; }
    }

    [XmlRoot(ElementName = "KeyAndRequestData")]
    public class KeyAndRequestData
    {
        /// <summary>
        /// Build throws when this base64 PKCS#10 or Header.Client is null or empty.
        /// </summary>
        [XmlElement(ElementName = "Request")]
        public string Request { get; set; }
        [XmlElement(ElementName = "KeyProvider")]
        public string KeyProvider { get; set; }
        [XmlElement(ElementName = "CardNumber")]
        public string CardNumber { get; set; }
        [XmlElement(ElementName = "SSCD")]
        public string SSCD { get; set; }
        /// <summary>
        /// Serialized with Type as the element text and Id as its id attribute; either builder QSCD
        /// setter creates it on first use, so setting both fills one element.
        /// </summary>
        [XmlElement(ElementName = "QSCD")]
        public QSCD QSCD { get; set; }
        [XmlElement(ElementName = "RequestAdditionalData")]
        public string RequestAdditionalData { get; set; }
    }

    [XmlRoot(ElementName = "Header")]
    public class Header
    {
        [XmlElement(ElementName = "Type")]
        public Type Type { get; set; }
        /// <summary>
        /// SetClient rejects values over 32 characters; both construction paths default it to
        /// "ixralio v3".
        /// </summary>
        [XmlElement(ElementName = "Client")]
        public string Client { get; set; }
    }

    /// <summary>
    /// Within this namespace, unqualified Type means this class, not System.Type.
    /// </summary>
    [XmlRoot(ElementName = "Type")]
    public class Type
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "QSCD")]
    public class QSCD
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        /// <summary>
        /// Allowed values are: <b>yes</b>, <b>no</b> or <b>auto</b>.
        /// </summary>
        [XmlText]
        public string Type { get; set; }
    }

    [XmlRoot(ElementName = "ICA")]
    public class RenewalRequest
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it leaves Request null.
        /// </summary>
        public RenewalRequest() { }
        /// <summary>
        /// sendCert maps to CertSend: null or false leaves it null, so the element is dropped, and
        /// true gives "zip". CertificateProperties is created even when both its values are null,
        /// which serializes as an empty element.
        /// </summary>
        public RenewalRequest(string pkcs10, bool? sendCert = null,
            string? challengePassword = null, string? carNumber = null)
        {
            Request = new()
            {
                Product_name = "Certification Authority",
                Product_version = "9.16",
                Header = new() { Type = new() { Version = "4", Text = "renewalrequest" }, Client = "ixralio v3" },
                Body = new()
                {
                    KeyAndRequestData = new() { Request = pkcs10, CardNumber = carNumber },
                    CertificateProperties = new()
                    {
                        CertSend = !sendCert.HasValue ? null : (sendCert.Value ? "zip" : null),
                        ChallengePassword = challengePassword
                    }
                }
            };
        }
        [XmlElement(ElementName = "Request")]
        public Request Request { get; set; }
    }

    [XmlRoot(ElementName = "Request")]
    public class Request
    {
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "Body")]
        public Body Body { get; set; }
        /// <summary>
        /// RenewalRequest's constructor and RenewalRequestBuilder both fix this at "9.16".
        /// </summary>
        [XmlAttribute(AttributeName = "product_version")]
        public string Product_version { get; set; }
        [XmlAttribute(AttributeName = "product_name")]
        public string Product_name { get; set; }
    }

    [XmlRoot(ElementName = "UserData")]
    public class UserData
    {
        /// <summary>
        /// SetEmail caps this at 50 characters and requires MailAddress to parse it, creating
        /// UserData on first use.
        /// </summary>
        [XmlElement(ElementName = "Email")]
        public string Email { get; set; }
        /// <summary>
        /// No builder setter fills Language, so builder output omits it.
        /// </summary>
        [XmlElement(ElementName = "Language")]
        public string Language { get; set; }
        [XmlElement(ElementName = "Agreements")]
        public Agreements Agreements { get; set; }
    }
}
