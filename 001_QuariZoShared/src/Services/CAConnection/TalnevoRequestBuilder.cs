/*
 * Builds a certificate request object for a certification authority through chained setters, then
 * checks it in Build before handing it out. The constructor fills in the fixed header and an empty
 * body. Each setter first validates its argument and then calls a private Check…Exists helper that
 * creates the missing part of the object path on demand. Every field comes in a Qualified and a
 * Commercial variant, and a branch exists only once one of its setters has run. Build then
 * requires a PKCS#10 in each branch that exists, and at least one branch.
 */
using QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest;
using QuariZo.Shared.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Mail;

namespace QuariZo.Shared.Services.CAConnection
{
    /// <summary>
    /// Holds one mutable request tree. All setters write into the same instance, and Build hands
    /// out that same object rather than a copy.
    /// </summary>
    public class TalnevoRequestBuilder
    {
        /// <summary>
        /// Root of the tree being assembled. It is created once in the constructor and never
        /// replaced, so the null checks in the helpers only need to start at Body.
        /// </summary>
        private TalnevoRequest _request;
        public TalnevoRequestBuilder()
        {
            // The product name, product version, header type version and the "CertificateRequest"
            // type text are fixed here. Callers can only add the Client to the header. Body starts
            // with neither Qualified nor Commercial set, which is the state Build treats as
            // "nothing supplied".
            _request = new TalnevoRequest();
            _request.Request = new RootRequest()
            {
                ProductName = "Certification Authority",
                ProductVersion = TalnevoRequestUtils.PRODUCT_VERSION,
                Header = new Header()
                {
                    Type = new Requests.TalnevoRequest.Type()
                    {
                        Version = TalnevoRequestUtils.HEADER_TYPE_VERSION,
                        Text = "CertificateRequest"
                    }
                },
                Body = new Body()
            };
        }

        public TalnevoRequestBuilder SetClient(string client)
        {
            // A null client reaches the Length access and throws NullReferenceException, not
            // ArgumentException. An empty string passes, because only the upper bound of 32
            // characters is checked.
            if (client.Length > 32)
                throw new ArgumentException("Client cannot exceed length of 32 characters.");
            
            _request.Request.Header.Client = client;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedPkcs10(string pkcs10)
        {
            // The Qualified section and its Request are created before the argument is checked. A
            // call that then throws on an empty PKCS#10 still leaves a Qualified branch behind,
            // and a later Build will reject it.
            CheckQualifiedRequestExists();
            
            if(string.IsNullOrEmpty(pkcs10))
                throw new ArgumentException("No PKCS#10 was supplied.");

            _request.Request.Body.Qualified.Request.Pkcs10 = pkcs10;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialPkcs10(string pkcs10)
        {
            // Same order as the qualified variant. The Commercial branch exists after this line
            // even if the empty-string check below throws.
            CheckCommercialRequestExists();

            if (string.IsNullOrEmpty(pkcs10))
                throw new ArgumentException("No PKCS#10 was supplied.");

            _request.Request.Body.Commercial.Request.Pkcs10 = pkcs10;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedProfile(string profile)
        {
            CheckQualifiedRequestExists();

            // No validation is done, so null or any length is stored as given.
            _request.Request.Body.Qualified.Request.Profile = profile;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialProfile(string profile)
        {
            CheckCommercialRequestExists();

            // No validation is done, so null or any length is stored as given.
            _request.Request.Body.Commercial.Request.Profile = profile;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedCertType(string certType)
        {
            CheckQualifiedRequestExists();

            // The value is stored as given without checking it against any list.
            _request.Request.Body.Qualified.Request.CertType = certType;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialCertType(string certType)
        {
            CheckCommercialRequestExists();

            // The value is stored as given without checking it against any list.
            _request.Request.Body.Commercial.Request.CertType = certType;

            return this;
        }

        /// <summary>
        /// Sets the certificate's revocation password.
        /// </summary>
        /// <param name="password">Password string</param>
        public TalnevoRequestBuilder SetQualifiedRevocationPassword(string password)
        {
            // Like every Request-level helper call, this replaces the Renewal element with a new
            // one whose Value is "0".
            CheckQualifiedRequestExists();

            // The password is stored as given, with no length or null check.
            _request.Request.Body.Qualified.Request.RevocationPassword = password;

            return this;
        }

        /// <summary>
        /// Sets the certificate's revocation password.
        /// </summary>
        /// <param name="password">Password string</param>
        public TalnevoRequestBuilder SetCommercialRevocationPassword(string password)
        {
            // Replaces Renewal with a fresh "0" element, as every commercial Request-level setter
            // does.
            CheckCommercialRequestExists();

            // The password is stored as given, with no length or null check.
            _request.Request.Body.Commercial.Request.RevocationPassword = password;

            return this;
        }

        /// <summary>
        /// Set certificate validity in days
        /// </summary>
        /// <param name="validity">Number in days</param>
        /// <exception cref="ArgumentException"></exception>
        public TalnevoRequestBuilder SetQualifiedValidity(int validity)
        {
            // Only negative numbers are rejected, so 0 passes. The check runs before the section
            // is created, so a rejected value leaves the tree untouched.
            if (validity < 0)
                throw new ArgumentException("Validity has to be positive value.");

            CheckQualifiedRequestExists();
            
            // The number is kept as decimal text. For example, 365 is stored as "365".
            _request.Request.Body.Qualified.Request.Validity = validity.ToString();

            return this;
        }

        /// <summary>
        /// Set certificate validity in days
        /// </summary>
        /// <param name="validity">Number in days</param>
        /// <exception cref="ArgumentException"></exception>
        public TalnevoRequestBuilder SetCommercialValidity(int validity)
        {
            // Only negative numbers are rejected, so 0 passes. The check runs before the
            // Commercial branch is created.
            if (validity < 0)
                throw new ArgumentException("Validity has to be positive value.");

            CheckCommercialRequestExists();

            // The number is stored as decimal text, for example 30 becomes "30".
            _request.Request.Body.Commercial.Request.Validity = validity.ToString();

            return this;
        }

        /// <summary>
        /// Sets certificate's user property
        /// </summary>
        /// <param name="user">Certificate's user</param>
        public TalnevoRequestBuilder SetQualifiedUser(ICA.CertificateProfiles.Definitions.Common.Person user)
        {
            // Each part is forwarded to its own setter, so that setter's length limit applies. A
            // name longer than 50 characters throws after nothing else has been written. The null
            // test is on the wrapper object, and its Data is passed on unchecked.
            if(user.FirstName != null)
                SetQualifiedUserFirstName(user.FirstName.Data);

            if(user.LastName != null)
                SetQualifiedUserSurname(user.LastName.Data);

            // Degrees are skipped when they are null or empty, so an empty degree never creates
            // the Name element. A present first or last name does create it.
            if (string.IsNullOrEmpty(user.DegreeAfterName) == false)
                SetQualifiedUserTitleAfter(user.DegreeAfterName);

            if (string.IsNullOrEmpty(user.DegreeBeforeName) == false)
                SetQualifiedUserTitleBefore(user.DegreeBeforeName);

            return this;
        }

        /// <summary>
        /// Sets certificate's user property
        /// </summary>
        /// <param name="user">Certificate's user</param>
        public TalnevoRequestBuilder SetCommercialUser(ICA.CertificateProfiles.Definitions.Common.Person user)
        {
            // The checks and forwarding mirror SetQualifiedUser, and the values go into the
            // Commercial branch.
            if (user.FirstName != null)
                SetCommercialUserFirstName(user.FirstName.Data);

            if (user.LastName != null)
                SetCommercialUserSurname(user.LastName.Data);

            // Empty or null degrees are skipped rather than stored as empty strings.
            if (string.IsNullOrEmpty(user.DegreeAfterName) == false)
                SetCommercialUserTitleAfter(user.DegreeAfterName);

            if (string.IsNullOrEmpty(user.DegreeBeforeName) == false)
                SetCommercialUserTitleBefore(user.DegreeBeforeName);

            return this;
        }

        /// <summary>
        /// Sets certificate's organization property
        /// </summary>
        /// <param name="organization">Certificate's organization</param>
        public TalnevoRequestBuilder SetQualifiedOrganization(ICA.CertificateProfiles.Definitions.Common.Organization organization)
        {           
            // A null OrganizationName wrapper is skipped. A present one goes through the
            // 80-character check of SetQualifiedUserOrganizationName.
            if (organization.OrganizationName != null)
                SetQualifiedUserOrganizationName(organization.OrganizationName.Data);

            if (organization.OrganizationUnitNames != null)
            {
                // ConvertAll builds a new list of the Data strings, so the request does not share
                // the caller's list of wrapper objects. For example, two units give a two-element
                // string list.
                var units = organization.OrganizationUnitNames.ConvertAll(u => u.Data);
                // This replaces any units added earlier; it does not append.
                SetQualifiedUserOrganizationUnits(units);
            }  

            return this;
        }

        /// <summary>
        /// Sets certificate's organization property
        /// </summary>
        /// <param name="organization">Certificate's organization</param>
        public TalnevoRequestBuilder SetCommercialOrganization(ICA.CertificateProfiles.Definitions.Common.Organization organization)
        {
            // Same as the qualified variant. A null wrapper leaves the organization name unset.
            if (organization.OrganizationName != null)
                SetCommercialUserOrganizationName(organization.OrganizationName.Data);

            if (organization.OrganizationUnitNames != null)
            {
                // A new string list is projected from the wrappers, and it replaces any existing
                // commercial units.
                var units = organization.OrganizationUnitNames.ConvertAll(u => u.Data);
                SetCommercialUserOrganizationUnits(units);
            }

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserStreet(string street)
        {
            // The limit is 40 characters. Null throws NullReferenceException at Length, and the
            // empty string is accepted.
            if(street.Length > 40)
                throw new ArgumentException("Street name cannot be longer than 40 characters.");

            CheckQualifiedUserLocationExists();

            _request.Request.Body.Qualified.User.Location.Street = street;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserStreet(string street)
        {
            // Same 40-character limit, applied to the commercial location.
            if (street.Length > 40)
                throw new ArgumentException("Street name cannot be longer than 40 characters.");

            CheckCommercialUserLocationExists();

            _request.Request.Body.Commercial.User.Location.Street = street;

            return this;
        }   
        
        public TalnevoRequestBuilder SetQualifiedUserStreetNumber(string number)
        {
            uint uintNumber;
            // The default uint.TryParse allows surrounding white space and a leading sign and
            // rejects anything above 4294967295. So "12" passes, "12a" fails, and a 10-digit
            // "4294967296" fails on overflow before the length test is reached.
            if (!uint.TryParse(number, out uintNumber) || number.Length > 10)
                throw new ArgumentException("Street number must contain only numbers and cannot be longer than 10 characters.");

            CheckQualifiedUserLocationExists();

            // The original string is stored, not the parsed number, so padding such as " 12" is
            // kept as typed.
            _request.Request.Body.Qualified.User.Location.StreetNo = number.ToString();

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserStreetNumber(string number)
        {
            uint uintNumber;
            // Same parse-and-length rule as the qualified street number. The parsed value is used
            // only for validation.
            if (!uint.TryParse(number, out uintNumber) || number.Length > 10)
                throw new ArgumentException("Street number must contain only numbers and cannot be longer than 10 characters.");

            CheckCommercialUserLocationExists();

            // The text is stored exactly as passed, not normalised from the parsed uint.
            _request.Request.Body.Commercial.User.Location.StreetNo = number.ToString();

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserCity(string city)
        {
            // City names are limited to 40 characters, and the check happens before the location
            // element is created.
            if (city.Length > 40)
                throw new ArgumentException("City name cannot be longer than 40 characters.");

            CheckQualifiedUserLocationExists();

            _request.Request.Body.Qualified.User.Location.City = city;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserCity(string city)
        {
            // Same 40-character rule for the commercial city.
            if (city.Length > 40)
                throw new ArgumentException("City name cannot be longer than 40 characters.");

            CheckCommercialUserLocationExists();

            _request.Request.Body.Commercial.User.Location.City = city;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserZipCode(string zipCode)
        {
            // Only the length is checked, so letters and spaces are allowed as long as the total
            // is at most 10 characters.
            if (zipCode.Length > 10)
                throw new ArgumentException("Zip code cannot be longer than 10 characters.");

            CheckQualifiedUserLocationExists();

            _request.Request.Body.Qualified.User.Location.ZipCode = zipCode;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserZipCode(string zipCode)
        {
            // Only the length is checked, with the same 10-character limit as the qualified
            // variant.
            if (zipCode.Length > 10)
                throw new ArgumentException("Zip code cannot be longer than 10 characters.");

            CheckCommercialUserLocationExists();

            _request.Request.Body.Commercial.User.Location.ZipCode = zipCode;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserCountry(string country)
        {
            // Only the length is tested, so any two characters pass, for example "XX". A value of
            // length 1 or 3 throws.
            if (country.Length != 2)
                throw new ArgumentException("Country can contain only 2 characters according to ISO 3166");

            CheckQualifiedUserLocationExists();

            _request.Request.Body.Qualified.User.Location.Country = country;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserCountry(string country)
        {
            // Exactly two characters are required, and the value is not checked against a code
            // list.
            if (country.Length != 2)
                throw new ArgumentException("Country can contain only 2 characters according to ISO 3166");

            CheckCommercialUserLocationExists();

            _request.Request.Body.Commercial.User.Location.Country = country;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserFirstName(string firstName)
        {
            // First names are capped at 50 characters. This is reached directly or through
            // SetQualifiedUser.
            if (firstName.Length > 50)
                throw new ArgumentException("First name cannot be longer than 50 characters.");

            CheckQualifiedUserNameExists();

            _request.Request.Body.Qualified.User.Name.Firstname = firstName;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserFirstName(string firstName)
        {
            // Same 50-character cap for the commercial name.
            if (firstName.Length > 50)
                throw new ArgumentException("First name cannot be longer than 50 characters.");

            CheckCommercialUserNameExists();

            _request.Request.Body.Commercial.User.Name.Firstname = firstName;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserSurname(string surname)
        {
            // Surnames may be up to 80 characters, and 81 throws.
            if (surname.Length > 80)
                throw new ArgumentException("Surname cannot be loger than 80 characters.");

            CheckQualifiedUserNameExists();

            _request.Request.Body.Qualified.User.Name.Surname = surname;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserSurname(string surname)
        {
            // Same 80-character surname limit for the commercial branch.
            if (surname.Length > 80)
                throw new ArgumentException("Surname cannot be loger than 80 characters.");

            CheckCommercialUserNameExists();

            _request.Request.Body.Commercial.User.Name.Surname = surname;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserTitleBefore(string titleBefore)
        {
            // Titles before the name are limited to 10 characters.
            if (titleBefore.Length > 10)
                throw new ArgumentException("Title before name cannot be longer than 10 characters.");

            CheckQualifiedUserNameExists();

            _request.Request.Body.Qualified.User.Name.TitleBefore = titleBefore;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserTitleBefore(string titleBefore)
        {
            // Same 10-character limit for the commercial title before the name.
            if (titleBefore.Length > 10)
                throw new ArgumentException("Title before name cannot be longer than 10 characters.");

            CheckCommercialUserNameExists();

            _request.Request.Body.Commercial.User.Name.TitleBefore = titleBefore;

            return this;
        }


        public TalnevoRequestBuilder SetQualifiedUserTitleAfter(string titleAfter)
        {
            // Titles after the name are limited to 10 characters.
            if (titleAfter.Length > 10)
                throw new ArgumentException("Title after name cannot be longer than 10 characters.");

            CheckQualifiedUserNameExists();

            _request.Request.Body.Qualified.User.Name.TitleAfter = titleAfter;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserTitleAfter(string titleAfter)
        {
            // Same 10-character limit for the commercial title after the name.
            if (titleAfter.Length > 10)
                throw new ArgumentException("Title after name cannot be longer than 10 characters.");

            CheckCommercialUserNameExists();

            _request.Request.Body.Commercial.User.Name.TitleAfter = titleAfter;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserOrganizationName(string organizationName)
        {
            // Organization names are limited to 80 characters, checked before the Organization
            // element is created.
            if(organizationName.Length > 80)
                throw new ArgumentException("Ogranization name cannot be longer than 80 characters.");

            CheckQualifiedUserOrganizationExists();

            _request.Request.Body.Qualified.User.Organization.Name = organizationName;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserOrganizationName(string organizationName)
        {
            // Same 80-character limit for the commercial organization name.
            if (organizationName.Length > 80)
                throw new ArgumentException("Ogranization name cannot be longer than 80 characters.");

            CheckCommercialUserOrganizationExists();

            _request.Request.Body.Commercial.User.Organization.Name = organizationName;

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedUserOrganizationUnits(List<string> units)
        {
            CheckQualifiedUserOrganizationExists();
            
            // The caller's list reference is stored directly. Later changes to that list, or
            // AddQualifiedUserOrganizationUnit calls, modify the same object. A null argument
            // clears the units.
            _request.Request.Body.Qualified.User.Organization.Unit = units;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialUserOrganizationUnits(List<string> units)
        {
            CheckCommercialUserOrganizationExists();

            // The reference is stored as passed, so the caller and the request share one list.
            _request.Request.Body.Commercial.User.Organization.Unit = units;

            return this;
        }

        public TalnevoRequestBuilder AddQualifiedUserOrganizationUnit(string unit)
        {
            CheckQualifiedUserOrganizationExists();

            // The list is created lazily, so the first Add works whether or not
            // SetQualifiedUserOrganizationUnits was called.
            if (_request.Request.Body.Qualified.User.Organization.Unit == null)
                _request.Request.Body.Qualified.User.Organization.Unit = new List<string>();

            // Units are appended without length or duplicate checks, so the same unit can appear
            // twice.
            _request.Request.Body.Qualified.User.Organization.Unit.Add(unit);

            return this;
        }

        public TalnevoRequestBuilder AddCommercialUserOrganizationUnit(string unit)
        {
            CheckCommercialUserOrganizationExists();

            // The list is created on first use, the same as in the qualified variant.
            if (_request.Request.Body.Commercial.User.Organization.Unit == null)
                _request.Request.Body.Commercial.User.Organization.Unit = new List<string>();

            // The unit is appended to any existing list, including one passed in earlier by
            // reference.
            _request.Request.Body.Commercial.User.Organization.Unit.Add(unit);

            return this;
        }       

        public TalnevoRequestBuilder SetQualifiedRequestSendCertValue(SendCertValues value)
        {
            CheckQualifiedRequestSendCertExists();

            // The enum's underlying integer is written as text. For example, a member whose value
            // is 2 becomes "2", which Build then pairs with the email requirement.
            _request.Request.Body.Qualified.Request.SendCert.Value = ((int)value).ToString();

            return this;
        }

        public TalnevoRequestBuilder SetCommercialRequestSendCertValue(SendCertValues value)
        {
            CheckCommercialRequestSendCertExists();

            // The integer value of the enum is stored as a string, and Build compares it against
            // "1" and "2".
            _request.Request.Body.Commercial.Request.SendCert.Value = ((int)value).ToString();

            return this;
        }

        public TalnevoRequestBuilder SetQualifiedRequestSendCertEmail(string mail)
        {
            // The MailAddress instance is built only to validate the format and is then discarded.
            // A null, empty or malformed address throws inside the constructor.
            try
            {
                MailAddress address = new MailAddress(mail);
            }
            catch
            {
                // Any exception from the constructor is turned into this ArgumentException. The
                // SendCert element is not created when this happens.
                throw new ArgumentException("Email address is not in correct format.");
            }

            CheckQualifiedRequestSendCertExists();

            _request.Request.Body.Qualified.Request.SendCert.Email = mail;

            return this;
        }

        public TalnevoRequestBuilder SetCommercialRequestSendCertEmail(string mail)
        {
            // MailAddress parsing serves only as a format check, and its result is not used.
            try
            {
                MailAddress address = new MailAddress(mail);
            }
            catch
            {
                // Every parse failure becomes the same ArgumentException, thrown before the
                // commercial SendCert element is created.
                throw new ArgumentException("Email address is not in correct format.");
            }

            CheckCommercialRequestSendCertExists();

            _request.Request.Body.Commercial.Request.SendCert.Email = mail;

            return this;
        }

        public TalnevoRequest Build()
        {
            // A branch exists as soon as any of its setters ran. Setting only the user or
            // organization therefore still makes this check demand a PKCS#10.
            if (_request.Request.Body.Qualified != null)
            {
                // The null-conditional operators make a branch without a Request count as having
                // no PKCS#10.
                if (String.IsNullOrEmpty(_request.Request.Body.Qualified.Request?.Pkcs10))
                    throw new Exception("No PKCS#10 was supplied in qualified request.");

                // For send values "1" and "2" an email must also be present. Any other value, or a
                // missing SendCert, skips the check.
                if ((_request.Request.Body.Qualified.Request?.SendCert?.Value == "1" ||
                    _request.Request.Body.Qualified.Request?.SendCert?.Value == "2") &&
                    String.IsNullOrEmpty(_request.Request.Body.Qualified.Request?.SendCert?.Email))
                {
                    throw new Exception("No email for sending certificate was specified.");
                }

            }

            // The commercial branch is checked the same way and independently, so a request can
            // carry both branches.
            if (_request.Request.Body.Commercial != null)
            {
                if (String.IsNullOrEmpty(_request.Request.Body.Commercial.Request?.Pkcs10))
                    throw new Exception("No PKCS#10 was supplied in commercial request.");

                if ((_request.Request.Body.Commercial.Request?.SendCert?.Value == "1" ||
                    _request.Request.Body.Commercial.Request?.SendCert?.Value == "2") &&
                    String.IsNullOrEmpty(_request.Request.Body.Commercial.Request?.SendCert?.Email))
                {
                    throw new Exception("No email for sending certificate was specified.");
                }
            }

            // This is reached only when neither branch was ever touched, for example right after
            // construction or after only SetClient.
            if (_request.Request.Body.Commercial == null && _request.Request.Body.Qualified == null)
                throw new Exception("No PKCS#10 was supplied.");

            // The internal instance is returned. Calling setters after Build changes the object
            // the caller already holds.
            return _request;
        }       

        /// <summary>
        /// This and the other Check…Exists helpers only create missing nodes and never overwrite
        /// existing ones; the Renewal reset in the Request helpers is the one exception.
        /// </summary>
        private void CheckQualifiedExists()
        {
            if (_request.Request.Body.Qualified == null)
                _request.Request.Body.Qualified = new Qualified();
        }

        private void CheckCommercialExists()
        {
            if (_request.Request.Body.Commercial == null)
                _request.Request.Body.Commercial = new Commercial();
        }

        /// <summary>
        /// The Request is created on first use with Hierarchical set to an empty string. The value
        /// is not reset on later calls.
        /// </summary>
        private void CheckQualifiedRequestExists()
        {
            CheckQualifiedExists();

            if(_request.Request.Body.Qualified.Request == null)
                _request.Request.Body.Qualified.Request = new Request() {Hierarchical = ""};

            // This runs on every call, so each Request-level setter installs a new Renewal with
            // Value "0" and replaces whatever Renewal object was there.
            _request.Request.Body.Qualified.Request.Renewal = new Renewal() { Value = "0" };

        }

        /// <summary>
        /// Mirrors the qualified helper: the Request is created once with an empty Hierarchical,
        /// and Renewal is replaced on every call.
        /// </summary>
        private void CheckCommercialRequestExists()
        {
            CheckCommercialExists();

            if(_request.Request.Body.Commercial.Request == null)
                _request.Request.Body.Commercial.Request = new Request() { Hierarchical = "" };
            
            _request.Request.Body.Commercial.Request.Renewal = new Renewal() { Value = "0" };
        }

        /// <summary>
        /// Ensures the Qualified branch exists, then creates the User if needed. The Name,
        /// Organization and Location helpers build on this.
        /// </summary>
        private void CheckQualifiedUserExists()
        {
            CheckQualifiedExists();

            if (_request.Request.Body.Qualified.User == null)
                _request.Request.Body.Qualified.User = new User();
        }

        /// <summary>
        /// Ensures the Commercial branch exists, then creates the User on first use.
        /// </summary>
        private void CheckCommercialUserExists()
        {
            CheckCommercialExists();

            if (_request.Request.Body.Commercial.User == null)
                _request.Request.Body.Commercial.User = new User();
        }

        /// <summary>
        /// Builds the Qualified, User, Name path as needed for the name and title setters.
        /// </summary>
        private void CheckQualifiedUserNameExists()
        {
            CheckQualifiedUserExists();

            if(_request.Request.Body.Qualified.User.Name == null)
                _request.Request.Body.Qualified.User.Name = new Name();
        }

        private void CheckCommercialUserNameExists()
        {
            CheckCommercialUserExists();

            if (_request.Request.Body.Commercial.User.Name == null)
                _request.Request.Body.Commercial.User.Name = new Name();
        }

        /// <summary>
        /// Builds the Qualified, User, Organization path as needed. The Unit list inside is left
        /// for the unit setters to create.
        /// </summary>
        private void CheckQualifiedUserOrganizationExists()
        {
            CheckQualifiedUserExists();

            if (_request.Request.Body.Qualified.User.Organization == null)
                _request.Request.Body.Qualified.User.Organization = new Organization();
        }

        private void CheckCommercialUserOrganizationExists()
        {
            CheckCommercialUserExists();

            if (_request.Request.Body.Commercial.User.Organization == null)
                _request.Request.Body.Commercial.User.Organization = new Organization();
        }

        /// <summary>
        /// Builds the Qualified, User, Location path used by the street, number, city, zip and
        /// country setters.
        /// </summary>
        private void CheckQualifiedUserLocationExists()
        {
            CheckQualifiedUserExists();

            if (_request.Request.Body.Qualified.User.Location == null)
                _request.Request.Body.Qualified.User.Location = new Location();
        }

        private void CheckCommercialUserLocationExists()
        {
            CheckCommercialUserExists();

            if (_request.Request.Body.Commercial.User.Location == null)
                _request.Request.Body.Commercial.User.Location = new Location();
        }

        /// <summary>
        /// This goes through the Request helper, so it also resets Renewal before making sure
        /// SendCert exists.
        /// </summary>
        private void CheckQualifiedRequestSendCertExists()
        {
            CheckQualifiedRequestExists();

            if(_request.Request.Body.Qualified.Request.SendCert == null)
                _request.Request.Body.Qualified.Request.SendCert = new SendCert();
        }

        /// <summary>
        /// The commercial counterpart: it creates the Request if needed, resets Renewal, then
        /// creates SendCert on first use.
        /// </summary>
        private void CheckCommercialRequestSendCertExists()
        {
            CheckCommercialRequestExists();

            if(_request.Request.Body.Commercial.Request.SendCert == null)
                _request.Request.Body.Commercial.Request.SendCert = new SendCert();
        }
    }
}
