/*
 * Wraps a certificate object from the ICAPKI2 library and turns its flat properties and the XML
 * text in Properties.TO_XML into display-ready fields. The constructor deserializes that XML into
 * the Icapki2CertXml class tree declared below and takes the subject name parts from it. It copies
 * the serial numbers, expiry and card number from the flat properties. It then sorts the
 * certificate into a CertificateType using its policy OIDs and QC statements. All of this runs
 * once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Services.CAConnection;
using ICA.NET.ICAPKI2.Models;

namespace QuariZo.Shared.Models.Certificates
{
    /// <summary>
    /// Codes have three digits. The hundreds digit is the environment (1 prod, 2 test, 3 dev), a
    /// tens digit of 1 marks a twins pair, and the units digit is 1 for qualified and 2 for public.
    /// This layout lets the constructor shift a prod code by 100 or 200.
    /// </summary>
    public enum CertificateType
    {
        Unrecognized = -1,

        Prod_Qualified = 101,
        Prod_Public = 102,
        Prod_Twins_Qualified = 111,
        Prod_Twins_Public = 112,

        Test_Qualified = 201,
        Test_Public = 202,
        Test_Twins_Qualified = 211,
        Test_Twins_Public = 212,

        Dev_Qualified = 301,
        Dev_Public = 302,
        Dev_Twins_Qualified = 311,
        Dev_Twins_Public = 312,
    }

    public class CertificateModel
    {
        /// <summary>
        /// The three patterns differ only in the component after the first numeric wildcard: 1
        /// here, 3 in _test and 2 in _dev. They are unanchored, so IsMatch also succeeds when the
        /// pattern appears inside a longer policy string.
        /// </summary>
        private static readonly Regex _prod = new Regex("1\\.3\\.6\\.1\\.4\\.1\\.23624\\.[0-9]+\\.1\\.[0-9]+\\.[0-9]+\\.[0-9]+", RegexOptions.Compiled);
        private static readonly Regex _test = new Regex("1\\.3\\.6\\.1\\.4\\.1\\.23624\\.[0-9]+\\.3\\.[0-9]+\\.[0-9]+\\.[0-9]+", RegexOptions.Compiled);
        private static readonly Regex _dev = new Regex("1\\.3\\.6\\.1\\.4\\.1\\.23624\\.[0-9]+\\.2\\.[0-9]+\\.[0-9]+\\.[0-9]+", RegexOptions.Compiled);

        /// <summary>
        /// TO_XML, the subject and issuer name lists and CERT_POLICIES must all be present, because
        /// each is dereferenced without a null check.
        /// </summary>
        public CertificateModel(Icapki2Certificate cert)
        {
            Icapki2Cert = cert;
            using (var sr = new StringReader(cert.Properties.TO_XML))
            {
                // The parsed tree is kept in Icapki2CertificatePropertiesAsXml, and the
                // StringReader is disposed as soon as parsing returns.
                Icapki2CertificatePropertiesAsXml = XMLUtil.DeserializeXml<Icapki2CertXml>(sr);
            }
            var userIdCertJson = Icapki2CertificatePropertiesAsXml;

            var commonNameName =    userIdCertJson.Certificate.Subject.Name.Find(x => x.OID == "2.5.4.3");
            var organizationName =  userIdCertJson.Certificate.Subject.Name.Find(x => x.OID == "2.5.4.10");
            var organizationUnitName = userIdCertJson.Certificate.Subject.Name.Find(x => x.OID == "2.5.4.11");

            // An absent attribute leaves its property null rather than an empty string.
            if (commonNameName != null)
                CommonName = commonNameName.Text;
            if (organizationName != null)
                Organization = organizationName.Text;
            if (organizationUnitName != null)
                OrganizationUnit = organizationUnitName.Text;

            SnHex = cert.Properties.SN_HEX;
            // SN_DEC is passed through FormatLongSN for digit grouping, while SN_HEX is stored as
            // received.
            SnDec = FormatLongSN(cert.Properties.SN_DEC);

            // If the text does not parse, DaysLeft stays 0. Parsing follows the current culture's
            // number format.
            if (double.TryParse(cert.Properties.DAYS_TO_NOTAFTER, out var daysToNotAfter))
            {
                DaysLeft = daysToNotAfter;
            }

            // NotAfterString always keeps the raw text. NotAfterDateTime is set only when the
            // current culture can parse that text, and otherwise stays null.
            NotAfterString = cert.Properties.NOT_AFTER_SHORTDATE_LOCALTIME;
            if (DateTime.TryParse(NotAfterString, out var andt))
            {
                NotAfterDateTime = andt;
            }

            SmarCardNumber = cert.Properties.ICA_CARDNUMBER;

            var issName = userIdCertJson.Certificate.Issuer.Name.Find(x => x.OID == "2.5.4.3")?.Text.ToLower();
            // CERT_POLICIES holds pipe-separated OIDs. The dev pattern is tested before test and
            // test before prod, so a certificate whose policies match several patterns takes the
            // first one that matches.
            var policies = cert.Properties.CERT_POLICIES.Split('|');
            if (policies.Any(x => _dev.IsMatch(x)))
            {
                // Example: a qualified twins certificate gets Prod_Twins_Qualified 111 from the
                // local function, and adding 200 gives 311, Dev_Twins_Qualified. The test branch
                // adds 100 instead, giving 211.
                CertType = (CertificateType)((int)DetermineRococoType() + 200);
            }
            else if (policies.Any(x => _test.IsMatch(x)))
            {
                CertType = (CertificateType)((int)DetermineRococoType() + 100);
            }
            else if (policies.Any(x => _prod.IsMatch(x)))
            {
                CertType = DetermineRococoType();
            }
            else
            {
                CertType = CertificateType.Unrecognized;
            }

            // Rozpozná certifikát vytvořený v rámci projektu Rococo.
            CertificateType DetermineRococoType()
            {
                // This local function reads cert from the constructor and always returns a prod
                // code, which the callers then offset. Checks run from most to least specific: a
                // QC statement containing 0.4.0.1862.1.1 together with CERT_INTERCON.CertCount
                // above zero, then the QC statement alone, then the count alone, and otherwise
                // public.
                if (!string.IsNullOrWhiteSpace(cert.Properties.CERT_QCSTATEMENS) && cert.Properties.CERT_QCSTATEMENS.Contains("0.4.0.1862.1.1") && cert.Properties.CERT_INTERCON.CertCount > 0)
                {
                    return CertificateType.Prod_Twins_Qualified;
                }
                if (!string.IsNullOrWhiteSpace(cert.Properties.CERT_QCSTATEMENS) && cert.Properties.CERT_QCSTATEMENS.Contains("0.4.0.1862.1.1"))
                {
                    return CertificateType.Prod_Qualified;
                }
                if (cert.Properties.CERT_INTERCON.CertCount > 0)
                {
                    return CertificateType.Prod_Twins_Public;
                }

                return CertificateType.Prod_Public;
            }
        }

        /// <summary>
        /// ICAPKI2 object, which holds current certificate
        /// </summary>
        public Icapki2Certificate Icapki2Cert { get; private set; }

        /// <summary>
        /// CN=
        /// </summary>
        public string CommonName { get; private set; }
        /// <summary>
        /// O=
        /// </summary>
        public string Organization { get; private set; }
        /// <summary>
        /// OU=
        /// </summary>
        public string OrganizationUnit { get; private set; }

        /// <summary>
        /// SerialNumber in hex
        /// </summary>
        public string SnHex { get; private set; }
        /// <summary>
        /// SerialNumber in decimal
        /// </summary>
        public string SnDec { get; set; }
        /// <summary>
        /// Days since now to expiration of the certificate
        /// </summary>
        public double DaysLeft { get; private set; }
        /// <summary>
        /// NotAfter as DateTime
        /// </summary>
        public DateTime? NotAfterDateTime { get; set; }
        /// <summary>
        /// NotAfter in short string format
        /// </summary>
        public string NotAfterString { get; private set; }

        /// <summary>
        /// ICA card number of SmartCard containing certificate.
        /// </summary>
        public string SmarCardNumber { get; private set; }

        /// <summary>
        /// True if certificate's on a smart card.
        /// </summary>
        public bool IsOnSmartCard => SmarCardNumber?.Length > 0;

        /// <summary>
        /// Unrecognized (-1) when no policy matches any of the three patterns; it is never offset.
        /// </summary>
        public CertificateType CertType { get; private set; }

        /// <summary>
        /// This is publicly settable, but replacing it does not refresh the fields the constructor
        /// already copied from it.
        /// </summary>
        public Icapki2CertXml Icapki2CertificatePropertiesAsXml { get; set; }

        /// <summary>
        /// Both flags are read from Icapki2Cert on each access. Interconnection counts as present
        /// when MasterCertRequestId is non-null, and the certificate counts as master only when
        /// IsMasterCert equals exactly 1.
        /// </summary>
        public bool HasCertIntercon => Icapki2Cert.Properties.CERT_INTERCON.MasterCertRequestId != null;
        public bool CertIntercon_IsMaster => Icapki2Cert.Properties.CERT_INTERCON.IsMasterCert == 1;
        /// <summary>
        /// The constructor does not fill this; it stays null until other code assigns the paired
        /// certificate.
        /// </summary>
        public CertificateModel CertIntercon_RelatedCert { get; set; }

        /// <summary>
        /// Format SN to 1234 5678 1234 5678
        /// </summary>
        private string FormatLongSN(string sn)
        {
            // Null, whitespace-only and shorter-than-12-character serials are returned unchanged,
            // so an 11-digit serial stays ungrouped.
            if (string.IsNullOrWhiteSpace(sn) || sn?.Length < 12)
                return sn;

            // Grouping works from the right: reverse the digits, insert a space before every
            // fourth character, then reverse back, so any short group ends up on the left. For
            // example, "12345678901234" becomes "12 3456 7890 1234".
            StringBuilder sb = new StringBuilder();
            char[] chars = sn.ToCharArray();
            Array.Reverse(chars);
            for (int i = 0; i < chars.Length; i++)
            {
                if (i != 0 && i % 4 == 0)
                    sb.Append(' ');
                sb.Append(chars[i]);
            }

            chars = sb.ToString().ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

    }

    /// <summary>
    /// These classes are the XmlSerializer mapping for the TO_XML document. Element and attribute
    /// names must match the XML exactly, and anything missing from the XML leaves its property null
    /// or zero.
    /// </summary>
    [XmlRoot(ElementName = "Name")]
    public class Name
    {

        /// <summary>
        /// OID and Type come from attributes, while Text takes the element's inner text, which the
        /// constructor reads as the attribute's value.
        /// </summary>
        [XmlAttribute(AttributeName = "OID")]
        public string OID { get; set; }

        [XmlAttribute(AttributeName = "Type")]
        public int Type { get; set; }

        [XmlText]
        public string Text { get; set; }

        [XmlAttribute(AttributeName = "GeneralNameChoice")]
        public int GeneralNameChoice { get; set; }
    }

    [XmlRoot(ElementName = "Subject")]
    public class Subject
    {

        [XmlElement(ElementName = "Name")]
        public List<Name> Name { get; set; }
    }

    [XmlRoot(ElementName = "Issuer")]
    public class Issuer
    {

        [XmlElement(ElementName = "Name")]
        public List<Name> Name { get; set; }
    }

    [XmlRoot(ElementName = "ExtendedKeyUsage")]
    public class ExtendedKeyUsage
    {

        [XmlElement(ElementName = "OID")]
        public List<string> OID { get; set; }
    }

    [XmlRoot(ElementName = "SubjectAltName")]
    public class SubjectAltName
    {

        [XmlElement(ElementName = "Name")]
        public List<Name> Name { get; set; }
    }

    [XmlRoot(ElementName = "CertificatesInterconnection")]
    public class CertificatesInterconnection
    {

        [XmlElement(ElementName = "ID")]
        public string ID { get; set; }

        [XmlElement(ElementName = "CertCount")]
        public int CertCount { get; set; }

        [XmlElement(ElementName = "MasterCert")]
        public int MasterCert { get; set; }
    }

    [XmlRoot(ElementName = "Provider")]
    public class Provider
    {

        [XmlElement(ElementName = "ProviderName")]
        public string ProviderName { get; set; }

        [XmlElement(ElementName = "ProvType")]
        public int ProvType { get; set; }

        [XmlElement(ElementName = "KeySpec")]
        public int KeySpec { get; set; }

        [XmlElement(ElementName = "KeyName")]
        public string KeyName { get; set; }
    }

    [XmlRoot(ElementName = "Policy")]
    public class Policy
    {

        [XmlAttribute(AttributeName = "OID")]
        public string OID { get; set; }
    }

    [XmlRoot(ElementName = "CertPolicies")]
    public class CertPolicies
    {

        [XmlElement(ElementName = "Policy")]
        public List<Policy> Policy { get; set; }
    }

    [XmlRoot(ElementName = "Certificate")]
    public class Certificate
    {

        [XmlElement(ElementName = "Subject")]
        public Subject Subject { get; set; }

        [XmlElement(ElementName = "Issuer")]
        public Issuer Issuer { get; set; }

        [XmlElement(ElementName = "ExtendedKeyUsage")]
        public ExtendedKeyUsage ExtendedKeyUsage { get; set; }

        [XmlElement(ElementName = "SubjectAltName")]
        public SubjectAltName SubjectAltName { get; set; }

        [XmlElement(ElementName = "SNDec")]
        public string SNDec { get; set; }

        [XmlElement(ElementName = "SNHex")]
        public string SNHex { get; set; }

        [XmlElement(ElementName = "TimeValid")]
        public bool TimeValid { get; set; }

        [XmlElement(ElementName = "NotBefore")]
        public string NotBefore { get; set; }

        [XmlElement(ElementName = "NotAfter")]
        public string NotAfter { get; set; }

        [XmlElement(ElementName = "KeyLength")]
        public int KeyLength { get; set; }

        [XmlElement(ElementName = "CertificatesInterconnection")]
        public CertificatesInterconnection CertificatesInterconnection { get; set; }

        [XmlElement(ElementName = "SubjectKeyID")]
        public string SubjectKeyID { get; set; }

        [XmlElement(ElementName = "AuthorityKeyID")]
        public string AuthorityKeyID { get; set; }

        [XmlElement(ElementName = "SignatureAlgOID")]
        public string SignatureAlgOID { get; set; }

        [XmlElement(ElementName = "Provider")]
        public Provider Provider { get; set; }

        [XmlElement(ElementName = "CertPolicies")]
        public CertPolicies CertPolicies { get; set; }

        /// <summary>
        /// Because XmlElement is applied to an array, each repeated KeyUsage element becomes one
        /// integer, with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "KeyUsage")]
        public int[] KeyUsage { get; set; }
    }

    /// <summary>
    /// The root element is "icapki", and its Certificate child holds everything the constructor
    /// reads.
    /// </summary>
    [XmlRoot(ElementName = "icapki")]
    public class Icapki2CertXml
    {

        [XmlElement(ElementName = "Certificate")]
        public Certificate Certificate { get; set; }
    }
}
