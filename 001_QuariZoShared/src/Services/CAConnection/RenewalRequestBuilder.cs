using QuariZo.Shared.Services.CAConnection.Requests.ICARenewalRequest;
using System;
using System.Text.RegularExpressions;

namespace QuariZo.Shared.Services.CAConnection
{
    /// <summary>
    /// Fluent builder for the renewal XML. Each validating setter checks its input before it
    /// creates or touches any body section, so a rejected value leaves the request as it was.
    /// </summary>
    public class RenewalRequestBuilder
    {
        private readonly RenewalRequest _request;
        /// <summary>
        /// Every pattern is anchored with ^ and $ and is case-sensitive, so only the exact value
        /// matches: "yes" passes, while "Yes" and "yes " are rejected.
        /// </summary>
        private readonly Regex _qscdRegex = new Regex(@"^(yes|no|auto)$");
        private readonly Regex _certPublicationRegex = new Regex(@"^(yes|no)$");
        private readonly Regex _certSendRegex = new Regex(@"^(yes|no|zip)$");
        /// <summary>
        /// For example "Q-PE-CZSK" and "U-TSA" match, but "Q-PE-SK" and "S-PE-CZ" do not, because
        /// the country suffix belongs only to the Q and QS families.
        /// </summary>
        private readonly Regex _billingTypeRegex = new Regex("^((S-(AN|HH|PE|SE|SS|S_SSL_DV-DV|S_SSL_DV-SV|TW))|(Q-(HH|MA|PE|SS|TW)-(CZ|CZSK))|(QS-(PE|SE)-(CZ|CZSK))|(U-(OCSP|TSA)))$");
        private readonly Regex _paymentTypesRegex = new Regex(@"^(proforma_invoice|payment_gateway)$");
        /// <summary>
        /// \d+ needs at least one digit, so an empty card number is rejected. "0012" is accepted
        /// and kept as text with its leading zeros.
        /// </summary>
        private readonly Regex _numericRegex = new Regex(@"^\d+$");

        /// <summary>
        /// The header is filled with defaults here so Build passes its client check even if
        /// SetClient is never called. Body sections stay null until a setter needs them, and
        /// XmlSerializer leaves null sections out of the XML.
        /// </summary>
        public RenewalRequestBuilder()
        {
            _request = new RenewalRequest();
            _request.Request = new Request
            {
                Product_name = "Certification Authority",
                Product_version = "9.16",
                Header = new Header { Type = new Requests.ICARenewalRequest.Type { Version = "4", Text = "renewalrequest" }, Client = "ixralio v3" },
                Body = new Body()
            };
        }
        /// <summary>
        /// Sets a client parameter in the header of the request. Max lenght allowed is 32 characters.
        /// </summary>
        /// <param name="client"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">If input parameter exceded maximal allowed length.</exception>
        public RenewalRequestBuilder SetClient(string client)
        {
            // A null client throws NullReferenceException here, not ArgumentException. Exactly 32
            // characters is still accepted.
            if (client.Length > 32)
            {
                throw new ArgumentException("Client parameter exceeded allowed length of 32 characters.");
            }
            _request.Request.Header.Client = client;
            return this;
        }
        /// <summary>
        /// A required parameter, representing the PKCS#10 request encoded in base64 format.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetRequest(string request)
        {
            // The section is created on first use, so setters can be called in any order.
            CheckKeyAndRequestDataExistance();
            _request.Request.Body.KeyAndRequestData.Request = request;
            return this;
        }
        /// <summary>
        /// An optional parameter used only if the PKCS#10 request is signed with an HSM key/ The value specified in the parameter indicates the name of the provider included in the SafeNet Client, which is installed on the system.
        /// </summary>
        /// <param name="keyProvider"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetKeyProvider(string keyProvider)
        {
            CheckKeyAndRequestDataExistance();
            _request.Request.Body.KeyAndRequestData.KeyProvider = keyProvider;
            return this;
        }
        /// <summary>
        /// A required parameter for non-SSL/TLS certificates, serving to identify the client.
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">If input parameter is not valid (not a number).</exception>
        public RenewalRequestBuilder SetCardNumber(string cardNumber)
        {

            // A null card number makes Regex.IsMatch throw ArgumentNullException before this check
            // can reject it.
            if (!_numericRegex.IsMatch(cardNumber))
            {
                throw new ArgumentException("Card number is not valid");
            }
            CheckKeyAndRequestDataExistance();
            _request.Request.Body.KeyAndRequestData.CardNumber = cardNumber;
            return this;
        }
        /// <summary>
        /// Element of the QSCD parameter, indicating whether the signature device meets the qualified signature generation device requirements (only valid for Qualified Certificates).
        /// </summary>
        /// If set to <b>yes</b>, the PKCS#10 request must be prepared on a QSCD.
        /// If set to <b>no</b>,the client does not guarantee that the PKCS#10 request has been prepared on a device compliant with the Czech legislation for QSCD and thus they require a certificate without the QSCD attribute.
        /// If set to <b>auto</b>, the CA decides whether a certificate with the QSCD attribute is to be issued or not based on the profile settings and the extent of the client’s verification.
        /// <param name="qscd"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">If input parameter is not valid (allowed values: <b>yes, no, auto</b>).</exception>
        public RenewalRequestBuilder SetQscd_KeyAndRequest(string qscd)
        {
            if (!_qscdRegex.IsMatch(qscd))
            {
                throw new ArgumentException(@"Allowed values are: ""yes"", ""no"" and ""auto"".");
            }
            CheckKeyAndRequestDataExistance();
            // Type and id share one QSCD element: the type is its text and the id its attribute.
            // Whichever setter runs first creates it, and the other keeps the part already set.
            if (_request.Request.Body.KeyAndRequestData.QSCD == null)
            {
                _request.Request.Body.KeyAndRequestData.QSCD = new Requests.ICARenewalRequest.QSCD();
            }
            _request.Request.Body.KeyAndRequestData.QSCD.Type = qscd;
            return this;
        }
        /// <summary>
        /// A optional qscd attribute, consisting of hexadecimal characters delimited by colons.
        /// This is a specific QSCD that will be used to sign and check documents.
        /// </summary>
        /// Requirements:
        /// - The QSCD must be EU QSCD certified.
        /// - QSCD must be assigned to the same organization or individual as the certificate being issued.
        /// - The QSCD must be of the specific type (<b>Sign</b> or <b>Sign/Encrypt</b>), which corresponds to the key usage of the certificate being issued.
        /// <param name="qscdId"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetQscd_KeyAndRequest_Id(string qscdId)
        {
            CheckKeyAndRequestDataExistance();
            if (_request.Request.Body.KeyAndRequestData.QSCD == null)
            {
                _request.Request.Body.KeyAndRequestData.QSCD = new Requests.ICARenewalRequest.QSCD();
            }
            _request.Request.Body.KeyAndRequestData.QSCD.Id = qscdId;
            return this;
        }
        /// <summary>
        /// An optional parameter with additional data.
        /// </summary>
        /// <param name="additionalData"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetRequestAdditionalData(string additionalData)
        {
            CheckKeyAndRequestDataExistance();
            _request.Request.Body.KeyAndRequestData.RequestAdditionalData = additionalData;
            return this;
        }
        /// <summary>
        /// A optional parameter representing the certificate serial number that is to be revoked upon the issuance of this certificate.
        /// </summary>
        /// <param name="renewalCertSerialNumber"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetRenewalCertSerialNumber(string renewalCertSerialNumber)
        {
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.RenewalCertSN = renewalCertSerialNumber;
            return this;
        }
        /// <summary>
        /// An optional parameter specifying the challenge password.
        /// </summary>
        /// <param name="challangePassword"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetChallangePassword(string challangePassword)
        {
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.ChallengePassword = challangePassword;
            return this;
        }
        /// <summary>
        /// An optional certificate profile parameter specifying the certificate recipient or the system the certificate is intended for.
        /// </summary>
        /// <param name="certType"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetCertType(string certType)
        {
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.CertType = certType;
            return this;
        }
        /// <summary>
        /// An required certificate profile parameter specifying the billing that applies to the certificate. 
        /// </summary>
        /// <param name="billingType"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">
        /// If input parameter is not valid.
        /// </exception>
        public RenewalRequestBuilder SetBillingType(string billingType)
        {
            // Any value outside the pattern is rejected, including an empty string.
            if (!_billingTypeRegex.IsMatch(billingType))
            {
                throw new ArgumentException("Billing type cannot be empty.");
            }
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.BillingType = billingType;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating whether the certificate will be published in the Certificate Revocation List (CRL). 
        /// </summary>
        /// Allowed values: <b>yes</b> or <b>no</b>.
        /// <param name="certPublication"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">If input parameter is not valid (allowed values are: <b>yes</b> or <b>no</b>)</exception>
        public RenewalRequestBuilder SetCertPublication(string certPublication)
        {
            if (!_certPublicationRegex.IsMatch(certPublication))
            {
                throw new ArgumentException(@"Allowed values are: ""yes"" and ""no"".");
            }
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.CertPublication = certPublication;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating how the client wants to get the certificate.
        /// </summary>
        /// Allowed values are: <b>yes</b>, <b>no</b>, <b>zip</b>.
        /// <param name="certSend"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">If input parameter is not valid (allowed values are: <b>yes</b>, <b>no</b> or <b>zip</b>)</exception>
        public RenewalRequestBuilder SetCertSend(string certSend)
        {
            if (!_certSendRegex.IsMatch(certSend))
            {
                throw new ArgumentException(@"Allowed values are: ""yes"", ""no"" and ""zip"".");
            }
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.CertSend = certSend;
            return this;
        }
        /// <summary>
        /// An optional certificate profile parameter specifying the certificate validity period expressed in months.
        /// </summary>
        /// <param name="certValidity"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetCertValidity(string certValidity)
        {
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.CertValidity = certValidity.ToString();
            return this;
        }
        /// <param name="certPolicy"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetCertPolicy(string certPolicy)
        {
            CheckCertificatePropertiesExistance();
            _request.Request.Body.CertificateProperties.CertPolicy = certPolicy;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating the payment option that the client requires for the payment of the invoice after receiving their certificate.
        /// The allowed values are: <b>proforma_invoice</b> or <b>payment_gateway</b>.
        /// </summary>
        /// <para>If this parameter is not specified, the client will not receive any invoice.</para> 
        /// <param name="paymentType"></param>
        /// <returns></returns>
        public RenewalRequestBuilder SetPaymentType(string paymentType)
        {
            if (!_paymentTypesRegex.IsMatch(paymentType))
            {
                throw new Exception(@"Allowed values are: ""proforma_invoice"" and ""payment_gateway"".");
            }
            CheckBillingDataExistence();
            _request.Request.Body.BillingData.PaymentType = paymentType;
            return this;
        }
        /// <summary>
        /// An optional parameter containing the email address of the client. 
        /// </summary>
        /// <param name="email"></param>
        /// <returns>this</returns>
        /// <exception cref="ArgumentException">
        /// If input parameter is longer than 50 characters.
        /// If input parameter is not valid (not an email address).
        /// </exception>
        public RenewalRequestBuilder SetEmail(string email)
        {
            // The length is checked first, so a 50-character address is accepted. A null address
            // throws NullReferenceException here.
            if (email.Length > 50)
            {
                throw new ArgumentException("Email address exceeded 50 character limit.");
            }
            try
            {
                new System.Net.Mail.MailAddress(email);
            }
            catch
            {
                throw new ArgumentException("Email address is invalid.");
            }
            // UserData is created only after both checks pass.
            CheckUserDataExistence();
            _request.Request.Body.UserData.Email = email;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating whether the certificate is accompanied by additional documentation and information.
        /// </summary>
        /// Value “<b>yes</b>” means that the information message Package for the client should contain appropriate documentation and information sheets
        /// Value “<ul><li><b>no</b></li></ul>” means that the client does not want to receive any additional documentation and information.
        /// <param name="papers"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetPapers(string papers)
        {
            // Agreements sits inside UserData, so both levels are created if they are missing.
            CheckUserDataAgreementsExistance();
            _request.Request.Body.UserData.Agreements.Papers = papers;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating whether the client wants to have their state identification number, breed registration number or trading name registered in their certificate.
        /// </summary>
        /// Value “<b>yes</b>” means that the client wants to have their state identification number, breed registration number or trading name registered in their certificate.
        /// Value “<b>no</b>” means that the client does not want to have their state identification number, breed registration number or trading name registered in their certificate.
        /// <param name="serialNumber"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetSerialNumber(string serialNumber)
        {
            CheckUserDataAgreementsExistance();
            _request.Request.Body.UserData.Agreements.AddSerialNumber = serialNumber;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating whether the client will send the document as proof of ownership for credit or debt cards or not.
        /// </summary>
        /// Value “<b>yes</b>” means that the client will send the document as proof of ownership for credit or debt cards by registered letter within the required time (15 working days after submitting the request at the latest) if this document did not accompany the request.
        /// Value “<b>no</b>” means that the client does not want to send the document as proof of ownership for credit or debt cards.
        /// <param name="cardOwnership"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetCardOwnership(string cardOwnership)
        {
            CheckUserDataAgreementsExistance();
            _request.Request.Body.UserData.Agreements.CardOwnership = cardOwnership;
            return this;
        }
        /// <summary>
        /// An optional parameter indicating whether the client agrees to use the certificate for generation of qualified electronic signature on an QSCD or only with a soft device (software in the form of a file on the device; warning: usage of this option will result in the certificate being invalid for the qualified electronic signature).
        /// </summary>
        /// Value “<b>Zde</b>” means that the client wants to use the certificate only with a soft device.
        /// Value “<b>QSCD</b>”means that the client is aware that the QSCD is required for use of this value.
        /// Emplty value represents that the requirements regarding the use of issued certificate will be a part of the Subscriber’s Agreement.
        /// <param name="qscd"></param>
        /// <returns>this</returns>
        public RenewalRequestBuilder SetUserDataQscd(string qscd)
        {
            CheckUserDataAgreementsExistance();
            _request.Request.Body.UserData.Agreements.QSCD = qscd;
            return this;
        }
        /// <summary>
        /// Builds a renewal request.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception">If constructed request is null or empty.</exception>
        public RenewalRequest Build()
        {
            // Only the PKCS#10 request and the client are mandatory; every other section may stay
            // null. The same instance is returned each time, so a later setter call changes an
            // object that was already built.
            if (string.IsNullOrEmpty(_request?.Request?.Body?.KeyAndRequestData?.Request)
                || string.IsNullOrEmpty(_request?.Request?.Header?.Client))
            {
                throw new Exception("No PKCS#10 request was specified.");
            }
            return _request;
        }
        private void CheckKeyAndRequestDataExistance()
        {
            if (_request.Request.Body.KeyAndRequestData == null)
            {
                _request.Request.Body.KeyAndRequestData = new Requests.ICARenewalRequest.KeyAndRequestData();
            }
        }
        private void CheckCertificatePropertiesExistance()
        {
            if (_request.Request.Body.CertificateProperties == null)
            {
                _request.Request.Body.CertificateProperties = new Requests.ICARenewalRequest.CertificateProperties();
            }
        }
        private void CheckBillingDataExistence()
        {
            if (_request.Request.Body.BillingData == null)
            {
                _request.Request.Body.BillingData = new Requests.ICARenewalRequest.BillingData();
            }
        }
        private void CheckUserDataExistence()
        {
            if (_request.Request.Body.UserData == null)
            {
                _request.Request.Body.UserData = new Requests.ICARenewalRequest.UserData();
            }
        }
        private void CheckUserDataAgreementsExistance()
        {
            // UserData must exist before Agreements can be assigned to it, so this call has to
            // come first.
            CheckUserDataExistence();
            if (_request.Request.Body.UserData.Agreements == null)
            {
                _request.Request.Body.UserData.Agreements = new Requests.ICARenewalRequest.Agreements();
            }
        }
    }
}
