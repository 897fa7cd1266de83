/*
 * Holds the state of a certificate request being built and turns it into configuration file lists,
 * validated X.509 subject names, key settings, a certificate request and a request XML document.
 * ParseStartupSettingsAndPickPage or Reset fills GeneralReqInfo, ReqInfo and SlaveReqInfo, and
 * most later methods read these shared properties rather than taking them as arguments. A typical
 * flow picks a page, collects config paths, builds and validates subject names, derives KeyInfo,
 * generates the request through an ICertificateRequestGenerator and finally serializes the XML. In
 * a twins request, ReqInfo carries the qualified part and SlaveReqInfo the commercial part.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Requests.TalnevoRequest;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Utils;
using ICA.CertificateProfiles.Validators;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.IO;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ICA.CertificateProfiles.Definitions;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace QuariZo.Shared.Models.Request
{
  /// <summary>
  /// Keeps the master request, the main request and the optional slave request for one wizard
  /// session, and is not thread-safe because every method reads or replaces the same properties.
  /// </summary>
  public class RequestManager
  {
    #region Private members
    private readonly ILogger<RequestManager> _log;
    private readonly ILocProv _locProv;
    private readonly NCConfigManager _configManager;
    private readonly IReaderManager _readerManager;
    #endregion
    #region Constructors
    public RequestManager(ILogger<RequestManager> log, ILocProv locProv, NCConfigManager configManager, IReaderManager readerManager)
    {
      _log = log;
      _locProv = locProv;
      _configManager = configManager;
      _readerManager = readerManager;
      ReqInfo = new RequestModel();
      SlaveReqInfo = new RequestModel();
    }
    #endregion
    #region Rakes
    /// <summary>
    /// Backing fields for the lazily built request type lists; they stay null until the matching
    /// property is first read.
    /// </summary>
    private List<RequestTypes> _clientReqTypes;
    private List<RequestTypes> _serverReqTypes;
    #endregion
    #region Public members
    /// <summary>
    /// Builds the nine client request types on first access and then returns the same cached list
    /// instance, so changes a caller makes to it stay visible to later readers.
    /// </summary>
    public List<RequestTypes> ClientReqTypes
    {
      get
      {
        if (_clientReqTypes == null)
        {
          _clientReqTypes = new List<RequestTypes>
          {
            RequestTypes.Q_PE_CZ,
            RequestTypes.Q_PE_SK,
            RequestTypes.Q_TW_CZ,
            RequestTypes.Q_MA_SK,
            RequestTypes.Q_TW_SK,
            RequestTypes.S_PE,
            RequestTypes.S_TW,
            RequestTypes.S_EID,
            RequestTypes.S_SS
          };
        }
        return _clientReqTypes;
      }
    }
    /// <summary>
    /// Builds the five server request types on first access and then returns the same cached
    /// instance, like ClientReqTypes.
    /// </summary>
    public List<RequestTypes> ServerReqTypes
    {
      get
      {
        if (_serverReqTypes == null)
        {
          _serverReqTypes = new List<RequestTypes>
          {
            RequestTypes.S_SSL_DV,
            RequestTypes.S_SSL_SV,
            RequestTypes.S_SE,
            RequestTypes.Q_ES_CZ,
            RequestTypes.Q_ES_SK
          };
        }
        return _serverReqTypes;
      }
    }
    /// <summary>
    /// The constructor leaves this null; only Reset and ParseStartupSettingsAndPickPage assign it,
    /// and MakeKeyInfo and CreateRequestXml dereference it.
    /// </summary>
    public MasterReqModel GeneralReqInfo { get; set; }
    /// <summary>
    /// Main request, which is the qualified part of a twins request; every lookup in
    /// GetConfigurationPaths is keyed on its ProfileType, ReqGroup and ReqFamily.
    /// </summary>
    public RequestModel ReqInfo { get; set; }
    /// <summary>
    /// Second request of a twins request; CreateRequestXml writes it as the commercial element, and
    /// TryApplyProjectRules edits its subject items.
    /// </summary>
    public RequestModel SlaveReqInfo { get; set; }
    #endregion
    #region Public methods
    /// <summary>
    /// Replaces all three request models with new instances, so anything held from the earlier
    /// session no longer affects this manager.
    /// </summary>
    public void Reset()
    {
      GeneralReqInfo = new MasterReqModel();
      ReqInfo = new RequestModel();
      SlaveReqInfo = new RequestModel();
    }
    /// <summary>
    /// Collects config file paths in layer order: for a pseudonym, the pseudonym profile file and
    /// then the family file; otherwise the group file, the family file and the profile files. A
    /// missing pseudonym or group file throws, while family and profile files are optional and only
    /// logged.
    /// </summary>
    public List<string> GetConfigurationPaths(NCConfigPaths configPaths)
    {
      var filePaths = new List<string>();
      // The family lookup compares Parameter with this value, so a non-SK request only matches
      // family entries whose Parameter is null.
      var qualifiedSuffix = ReqInfo.IsSkQualified ? "SK" : null;
      if (ReqInfo.ProfileType == ProfileTypes.PSEUDONYM)
      {
        SetPseudonymConfig(configPaths, filePaths);
        SetReqFamilyConfig(configPaths, filePaths, qualifiedSuffix);
      }
      else
      {
        SetReqGroupConfig(configPaths, filePaths);
        SetReqFamilyConfig(configPaths, filePaths, qualifiedSuffix);
        SetProfileConfig(configPaths, filePaths);
      }
      return filePaths;
    }

    /// <summary>
    /// Adds the profile file registered for ReqInfo.ProfileType, which is PSEUDONYM here, and
    /// throws if none is configured, because a pseudonym request has no group layer to fall back
    /// on.
    /// </summary>
    private void SetPseudonymConfig(NCConfigPaths configPaths, List<string> col)
    {
      var exPath = configPaths?.ProfilePaths?.FirstOrDefault(p => p.Type == ReqInfo.ProfileType)?.Path;
      exPath = CheckPath(exPath);
      if (string.IsNullOrWhiteSpace(exPath))
      {
        _log.LogError("Could not find config file for PSEUDONYM profile");
        throw new Exception($"PSEUDONYM config file not found!!!");
      }
      _log.LogInformation("GetConfigurationPaths - adding pseud config path ({0})", exPath);
      col.Add(exPath);
    }
    /// <summary>
    /// Required second level: throws when ReqGroupPaths has no entry for ReqInfo.ReqGroup or the
    /// entry's path is blank.
    /// </summary>
    private void SetReqGroupConfig(NCConfigPaths configPaths, List<string> col)
    {
      var exPath = configPaths.ReqGroupPaths.FirstOrDefault(x => x.Type == ReqInfo.ReqGroup)?.Path;
      exPath = CheckPath(exPath);
      if (string.IsNullOrWhiteSpace(exPath))
      {
        _log.LogError("GetConfigurationPaths - Could not find for selected ReqGroup ({0})", ReqInfo.ReqGroup);
        throw new Exception("Could not find 2. level configuration");
      }
      _log.LogInformation("GetConfigurationPaths - Adding 2. level config file. ReqGroup={0}, ConfigFilePath={1}", ReqInfo.ReqGroup, exPath);
      col.Add(exPath);
    }
    /// <summary>
    /// Optional third level chosen by ReqFamily and the qualifier suffix; if no entry matches,
    /// nothing is added and the method just logs and returns.
    /// </summary>
    private void SetReqFamilyConfig(NCConfigPaths configPaths, List<string> col, string parameter)
    {
      var exPath = configPaths.ReqFamilyPaths.FirstOrDefault(x => x.Type == ReqInfo.ReqFamily && x.Parameter == parameter)?.Path;
      exPath = CheckPath(exPath);
      if (string.IsNullOrWhiteSpace(exPath))
      {
        _log.LogInformation("GetConfigurationPaths - No RequestFamily config file found for profile {0}", ReqInfo.ProfileType);
        return;
      }
      _log.LogInformation("GetConfigurationPaths - Adding 3. level config File. RequestFamily={0}, ConfigFilePath={1}", ReqInfo.ReqFamily, exPath);
      col.Add(exPath);
    }
    /// <summary>
    /// Appends profile files in a fixed order, PSD2 first, then SSL_SV and QWAC for a QWAC request.
    /// For example, a QWAC request with PSD2 yields psd2, ssl and qwac paths, and any missing file
    /// is skipped with a warning.
    /// </summary>
    private void SetProfileConfig(NCConfigPaths configPaths, List<string> col)
    {
      if (ReqInfo.IsPsd2)
      {
        var exPath = configPaths?.ProfilePaths?.FirstOrDefault(x => x.Type == ProfileTypes.PSD2)?.Path;
        exPath = CheckPath(exPath);
        if (string.IsNullOrWhiteSpace(exPath))
        {
          _log.LogWarning("QWAC PSD2 - psd2 config not found!!!");
        }
        else
        {
          _log.LogInformation("QWAC - adding psd2 config ({})", exPath);
          col.Add(exPath);
        }
      }
      // A QWAC request never adds the file for its own ProfileType; it uses the SSL_SV and QWAC
      // entries instead.
      if (ReqInfo.IsQwac)
      {
        //SSL config
        {
          var exPath = configPaths?.ProfilePaths?.FirstOrDefault(x => x.Type == ProfileTypes.SSL_SV)?.Path;
          exPath = CheckPath(exPath);
          if (string.IsNullOrWhiteSpace(exPath))
          {
            _log.LogWarning("QWAC - ssl config not found!!!");
          }
          else
          {
            _log.LogInformation("QWAC - adding ssl config ({})", exPath);
            col.Add(exPath);
          }
        }
        //QWAC config
        {
          var exPath = configPaths?.ProfilePaths?.FirstOrDefault(x => x.Type == ProfileTypes.QWAC)?.Path;
          exPath = CheckPath(exPath);
          if (string.IsNullOrWhiteSpace(exPath))
          {
            _log.LogWarning("QWAC - qwac config not found!!!");
            return;
          }
          _log.LogInformation("QWAC - adding qwac config ({})", exPath);
          col.Add(exPath);
        }
      }
      else
      {
        // Non-QWAC requests use the profile entry matching ReqInfo.ProfileType, and none is
        // required.
        var exPath = configPaths?.ProfilePaths?.FirstOrDefault(x => x.Type == ReqInfo.ProfileType)?.Path;
        exPath = CheckPath(exPath);
        if (string.IsNullOrWhiteSpace(exPath))
        {
          _log.LogInformation("GetConfigurationPaths - No 3. level config file found for profile {}", ReqInfo.ProfileType);
          return;
        }
        _log.LogInformation("GetConfigurationPaths - Adding 3. level config File. Profile={}, ConfigFilePath={}",
          ReqInfo.ProfileType, exPath);
        col.Add(exPath);
      }
    }
    /// <summary>
    /// Chooses the detail page by checking pseudonym first, then the client and then the server
    /// flag, so a pseudonym request always gets the pseudonym page; when nothing matches it returns
    /// PageNames.None.
    /// </summary>
    public PageNames GetSetReqInfoPage()
    {
      if (ReqInfo.ProfileType == ProfileTypes.PSEUDONYM) return PageNames.SetReqInfoPseudonym;
      else if ((ReqInfo?.IsClientReqType)??false) return PageNames.SetReqInfoPersonal;
      else if ((ReqInfo?.IsServerReqType)??false) return PageNames.SetReqInfoServer;
      else return PageNames.None;
    }

    /// <summary>
    /// Dispatches on reqInfo.RequestType to the ProfileValidatorHelper builder for that request
    /// type, which returns both the subject names and their errors. Q_MA_SK also receives the
    /// mandate settings from startup config, and these may be null. Any exception is logged and
    /// rethrown.
    /// </summary>
    public X509NameCollection MakeAndValidatePersonalCertificate(
      RequestModel reqInfo,
      PersonInfoModel applicantInfo,
      AddressInfoModel addressInfo,
      OrganizationInfoModel orgInfo,
      CertificateInfoModel certInfo,
      MandateInfoModel mandateInfo,
      out bool isValid,
      out ValidationErrorCollection validationErrors)
    {
      try
      {
        _log.LogDebug("MakeAndValidatePersonalCertificate()...");

        _log.LogInformation("Validatin reqtype={} with profile={}...", reqInfo.RequestType, reqInfo.ProfileType);

        X509NameCollection certItems = null;

        switch (reqInfo.RequestType)
        {
          //Qualified
          case RequestTypes.Q_PE_CZ:
          case RequestTypes.Q_TW_CZ:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeCzQualified(reqInfo, applicantInfo, addressInfo, orgInfo, certInfo, GeneralReqInfo);
            break;
          case RequestTypes.Q_PE_SK:
          case RequestTypes.Q_TW_SK:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeSkQUalified(reqInfo, applicantInfo, addressInfo, orgInfo, certInfo, GeneralReqInfo);
            break;

          //commercial
          case RequestTypes.S_PE:
          case RequestTypes.S_TW:
          case RequestTypes.S_EID:
          case RequestTypes.S_SS:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeCommercial(reqInfo, applicantInfo, addressInfo, orgInfo, certInfo, GeneralReqInfo);
            break;

          //mandate
          case RequestTypes.Q_MA_SK:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeMandate(reqInfo, applicantInfo, orgInfo, mandateInfo, _configManager.Config?.StartupSettings?.MandateReqSettings, addressInfo, GeneralReqInfo);
            break;

          default:
            _log.LogWarning("MasterReqType {} not supported", reqInfo.RequestType);
            validationErrors = new ValidationErrorCollection();
            break;
        }
        // The lifted comparison makes a null collection give false, while an empty collection
        // gives true.
        isValid = validationErrors?.Count <= 0;
        _log.LogInformation("Validation complete. IsValid={}", isValid);
        if (!isValid)
        {
          _log.LogWarning("Found {} errors while validating", validationErrors.Count);
          foreach (var vErr in validationErrors)
          {
            _log.LogWarning("Error - PropertyName={}, ErrMesage={}", vErr.PropertyName, vErr.ErrorMessage);
          }
        }
        return certItems;
      }
      catch (Exception ex)
      {
        _log.LogError(ex, "MakeAndValidatePersonalCertificate FAILED!!!");
        // A bare throw keeps the original stack trace after the error is logged.
        throw;
      }
    }

    /// <summary>
    /// Works like the personal variant but switches on the ReqInfo property instead of a parameter;
    /// QWAC and PSD2 types are routed to MakeQwac together with the PSD2 data.
    /// </summary>
    public X509NameCollection MakeAndValidateServerCertificate(
      PersonInfoModel applicantInfo,
      OrganizationInfoModel orgInfo,
      AddressInfoModel addressInfo,
      SslDomainNamesModel sslDomainNames,
      Psd2InfoModel psdInfo,
      out bool isValid,
      out ValidationErrorCollection validationErrors)
    {
      try
      {
        _log.LogInformation("MakeAndValidateServerCertificate()");
        // This initial collection is returned only if the switch falls to default; the default
        // case adds an error, so unsupported types are reported as invalid.
        X509NameCollection certItems = new X509NameCollection();

        _log.LogInformation("Validatin reqtype={} with profile={}...", ReqInfo.RequestType, ReqInfo.ProfileType);
        switch (ReqInfo.RequestType)
        {
          //Qualified server req
          case RequestTypes.Q_ES_CZ:
          case RequestTypes.Q_ES_SK:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeQualifiedServer(ReqInfo, applicantInfo, orgInfo, addressInfo);
            break;

          //SSL
          case RequestTypes.SSL:
          case RequestTypes.S_SSL_DV:
          case RequestTypes.S_SSL_SV:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeSsl(ReqInfo, applicantInfo, orgInfo, addressInfo);
            break;

          //Commercial
          case RequestTypes.S_SE:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeCommercialServer(ReqInfo, applicantInfo, orgInfo, addressInfo);
            break;

          //QWAC
          case RequestTypes.Q_WEBL_CZ:
          case RequestTypes.Q_WEBL_CZ_PSD2:
          case RequestTypes.Q_ES_CZ_PSD2:
            (certItems, validationErrors) = ProfileValidatorHelper.MakeQwac(ReqInfo, applicantInfo, orgInfo, addressInfo, psdInfo);
            break;

          default:
            _log.LogWarning("MasterReqType {} not supported", ReqInfo.RequestType);
            validationErrors = new ValidationErrorCollection();
            validationErrors.Add(new ValidationError("Typ žádosti a profil", "ProfileVal_GenericErr", "Nepodporovaná kombinace profilu a typu žádosti"));
            break;
        }
        // Zero errors means valid; each error's property name and message is written at warning
        // level for diagnosis.
        isValid = validationErrors?.Count <= 0;
        _log.LogInformation("Validation complete. IsValid={}", isValid);
        if (!isValid)
        {
          _log.LogWarning("Found {} errors while validating", validationErrors.Count);
          foreach (var vErr in validationErrors)
          {
            _log.LogWarning("Error - PropertyName={}, ErrMessage={}", vErr.PropertyName, vErr.ErrorMessage);
          }
        }
        return certItems;
      }
      catch (Exception ex)
      {
        _log.LogError(ex, "MakeAndValidateServerCertificate FAILED!!!");
        throw;
      }
    }

    /// <summary>
    /// Builds pseudonym subject names from only the applicant and address data. It has no
    /// try/catch, so exceptions from the helpers reach the caller without being logged here.
    /// </summary>
    public X509NameCollection MakeAndValidatePseudonymCertificate(
      RequestModel reqInfo,
      PersonInfoModel applicantInfo,
      AddressInfoModel addressInfo,
      out bool isValid,
      out ValidationErrorCollection validationErrors)
    {
      _log.LogInformation("MakeAndValidatePseudonymCertificate()...");

      _log.LogInformation("Validating reqtype={} with profile={}...", reqInfo.RequestType, reqInfo.ProfileType);

      // Stays as an empty collection only when the default branch runs, and that branch also adds
      // a generic error.
      X509NameCollection certItems = new X509NameCollection();

      switch (reqInfo.RequestType)
      {
        //Qualified
        case RequestTypes.Q_PE_CZ:
        case RequestTypes.Q_TW_CZ:
          (certItems, validationErrors) = ProfileValidatorHelper.MakeCzQualifiedPseudonym(applicantInfo, addressInfo);
          break;
        case RequestTypes.Q_PE_SK:
        case RequestTypes.Q_TW_SK:
          (certItems, validationErrors) = ProfileValidatorHelper.MakeSkQualifiedPseudonym(applicantInfo, addressInfo);
          break;

        //commercial
        case RequestTypes.S_PE:
        case RequestTypes.S_TW:
        case RequestTypes.S_EID:
        case RequestTypes.S_SS:
          (certItems, validationErrors) = ProfileValidatorHelper.MakeCommercialPseudonym(applicantInfo, addressInfo);
          break;

        default:
          var valErrors = new ValidationErrorCollection();
          valErrors.Add(new ValidationError("Typ žádosti a profil", "ProfileVal_GenericErr", "Nepodporovaná kombinace profilu a typu žádosti"));
          validationErrors = valErrors;
          break;
      }
      // Same validity rule as the other builders: valid only when the error collection exists and
      // is empty.
      isValid = validationErrors?.Count <= 0;
      _log.LogInformation("Validation complete. IsValid={}", isValid);
      if (!isValid)
      {
        _log.LogWarning("Found {} errors while validating", validationErrors.Count);
        foreach (var vErr in validationErrors)
        {
          _log.LogWarning("Error - PropertyName={}, ErrMesage={}", vErr.PropertyName, vErr.ErrorMessage);
        }
      }
      return certItems;
    }
    /// <summary>
    /// Applies project-specific changes to the slave request; a blank name or any name other than
    /// "IOM" leaves everything unchanged.
    /// </summary>
    public void TryApplyProjectRules(string projectName, PersonInfoModel applicantInfo)
    {
      if (string.IsNullOrWhiteSpace(projectName))
      {
        return;
      }
      if (projectName == "IOM")
      {
        try
        {
          // Prefixes the slave request's common name with "AUT " only when it already has a
          // non-blank value.
          var cn = SlaveReqInfo?.ReqItems?.FirstOrDefault(x => x.OID == ExOids.COMMON_NAME);
          if (!string.IsNullOrWhiteSpace(cn?.Data))
          {
            cn.Data = $"AUT {cn.Data}";
          }
          if (!string.IsNullOrWhiteSpace(applicantInfo?.PersonalIdNumber?.Value))
          {
            // The personal ID number is hashed with SHA-1 over its UTF-8 bytes, so the raw number
            // does not appear in the subject.
            using (var mSha = System.Security.Cryptography.SHA1.Create())
            {
              // BitConverter gives uppercase hex pairs joined by dashes; removing them leaves 40
              // hex characters for the 20-byte digest.
              var psnHash = BitConverter.ToString(mSha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(applicantInfo
                .PersonalIdNumber.Value))).Replace("-", "");
              // For example, country "CZ" gives "IOMPNO" + "CZ-" + the 40 hex characters, stored
              // as a PrintableString serial number; a null country produces "IOMPNO-" and the
              // hash.
              var psnVal = $"IOMPNO{applicantInfo?.Country?.Value}-{psnHash}";
              SlaveReqInfo?.ReqItems?.Add(new X509Name(ExOids.SERIAL_NUMBER, psnVal, DataType.Printable));
            }
          }

        }
        catch (Exception ex)
        {
          // Failures are logged and swallowed, so the request goes on without the project changes.
          _log.LogError(ex, "Appy IOM project rules FAILED!!!");
        }
      }
    }

    /// <summary>
    /// Derives key generation flags and key spec from the request family and the storage provider,
    /// then builds an EccKeyInfo or RsaKeyInfo. The algorithm name must be exactly "ECC" or "RSA";
    /// any other value throws a localized NotSupportedException.
    /// </summary>
    public KeyInfo MakeKeyInfo(RequestModel reqModel, AppLanguage language, string selectedKeyAlg, string selectedStorageName,
      bool wsAllowExport, bool wsAllowStrongProtection, SignatureAlgorithmOid signingAlg, string eccCurve, int rsaKeyLength, Padding padding, string readerName = null)
    {
      //Generate keyInfo
      KeyGenFlag keyGenFlag = KeyGenFlag.None;
      KeySpec keySpec = KeySpec.None;
      // Commercial keys are exportable key-exchange keys, and any other family besides Qualified
      // is rejected.
      switch (reqModel.ReqFamily)
      {
        case RequestFamilies.Commercial:
          keyGenFlag |= KeyGenFlag.ExportableKey;
          keySpec |= KeySpec.KeyExchange;
          break;
        case RequestFamilies.Qualified:
          // This assignment replaces the initial None. Software storage overwrites existing keys,
          // while other providers, such as card readers, use PIN cache mode.
          keyGenFlag = KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == selectedStorageName) ? KeyGenFlag.OverwriteExistingKeys : KeyGenFlag.PinCacheMode;
          // A key usage list that contains KeyEncipherment selects KeyExchange; a missing list or
          // one without it selects Signature.
          if (reqModel.IcaPkiKU?.Values?.Contains(KeyUsage.KeyEncipherment)??false)
            keySpec |= KeySpec.KeyExchange;
          else
            keySpec |= KeySpec.Signature;
          break;
        default:
          throw new NotSupportedException($"RequestFamily \"{reqModel.ReqFamily}\" not supported");
      }
      // The software protection flags are added only for software providers; for hardware storage
      // the two ws options are ignored.
      if (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == selectedStorageName))
      {
        if (wsAllowExport) keyGenFlag |= KeyGenFlag.SoftwareProtKeyExportable;
        if (wsAllowStrongProtection) keyGenFlag |= KeyGenFlag.SoftwareProtKeyStrong;
      }
      // The container name depends on language, twins mode and whether the family is Qualified,
      // and it needs GeneralReqInfo to be set already.
      var containerName = CertificateRequestGenerator.GenerateContainerName(language, GeneralReqInfo.IsTwinsRequst, reqModel.ReqFamily == RequestFamilies.Qualified);
      if (selectedKeyAlg == "ECC")
      {
        return new EccKeyInfo(selectedStorageName, containerName, keyGenFlag, keySpec, signingAlg, eccCurve, readerName);
      }
      if (selectedKeyAlg == "RSA")
      {
        return new RsaKeyInfo(selectedStorageName, containerName, keyGenFlag, keySpec, signingAlg, padding, rsaKeyLength, readerName);
      }
      throw new NotSupportedException(_locProv.GetVal("RequestManager_UnsupportedKeyAlg"));
    }

    /// <summary>
    /// Optionally switches on the reader's PIN cache, builds the requested extensions from SAN, EKU
    /// and KU, and awaits the generator, which receives KeyDetails and ReqItems as they are; the
    /// returned string is logged in full only at debug level as the request PEM.
    /// </summary>
    public async Task<string> CreateRequest(ICertificateRequestGenerator reqGenerator, RequestModel reqModel)
    {
      // The PIN cache is enabled only when a reader name is present and the startup setting is
      // explicitly true, so a missing config counts as off.
      if (reqModel?.KeyDetails?.ReaderName != null && _configManager?.Config?.StartupSettings?.EnableReaderIntegratedPinCache == true)
      {
        _readerManager.EnableReaderPinCache(reqModel.KeyDetails.ReaderName);
      }
      _log.LogInformation("CreateRequest...");
      var reqExtensions = new RequestedExtensionsModel(reqModel?.San, reqModel?.IcaPkiEKU, reqModel?.IcaPkiKU);

      _log.LogInformation("Creating request using icapki2. ReqDetails: reqType={}, reqFamily={}, providerName={}, cardReader={} containerName={}, keyAlg={},  singingAlg={}",
        reqModel?.RequestType,
        reqModel?.ReqFamily,
        reqModel?.KeyDetails?.ProviderName,
        reqModel?.KeyDetails?.ReaderName,
        reqModel?.KeyDetails?.ContainerName,
        reqModel?.KeyDetails?.KeyGenAlgorithm,
        reqModel?.KeyDetails?.SignatureAlgorithm);
      _log.LogInformation("KeyInfo: {}", reqModel?.KeyDetails?.ToJson());

      var userRequest = await reqGenerator.GenerateCertificateRequestAsync(reqModel?.KeyDetails, reqModel?.ReqItems, reqExtensions);

      _log.LogInformation("Request SUCCESSFULLY created");
      _log.LogDebug("Request PEM:{}{}", Environment.NewLine, userRequest);

      return userRequest;
    }

    /// <summary>
    /// Starts from the template, fills Body with a Qualified element, a Commercial element or both,
    /// and stores the serialized XML in ReqInfo.RequestXml. Needs GeneralReqInfo and the
    /// XmlReqUserData of the models used.
    /// </summary>
    public void CreateRequestXml()
    {
      _log.LogInformation("GenerateRequestXml()...");
      _log.LogInformation("Generating base template...");
      var talnevoReq = TalnevoRequestUtils.GetTalnevoRequestTemplate();

      _log.LogInformation("Creating body...");
      talnevoReq.Request.Body = new Body();
      // The twins check comes before the family checks, so a twins request always produces both
      // elements whatever ReqInfo.ReqFamily is.
      if (GeneralReqInfo.IsTwinsRequst)
      {
        _log.LogInformation("Req is TWINS. Generating qualified element...");
        CreateQualifiedElement(talnevoReq, ReqInfo);
        _log.LogInformation("Generating commercial element...");
        CreateCommercialElement(talnevoReq, SlaveReqInfo);
      }
      else if (ReqInfo.ReqFamily == RequestFamilies.Commercial)
      {
        _log.LogInformation("Req is Commercial. Generating Commercial element...");
        CreateCommercialElement(talnevoReq, ReqInfo);
      }
      else if (ReqInfo.ReqFamily == RequestFamilies.Qualified)
      {
        _log.LogInformation("Req is Qualified. Generating Qualified element...");
        CreateQualifiedElement(talnevoReq, ReqInfo);
      }
      else
      {
        throw new NotSupportedException($"Unsupported ReqFamily ({ReqInfo.ReqFamily})");
      }

      _log.LogInformation("Request generated. Serializing to string...");
      // The XML is stored only on ReqInfo, even for twins requests whose second part comes from
      // SlaveReqInfo.
      ReqInfo.RequestXml = XMLUtil.SerializeXmlToString(talnevoReq);
      _log.LogInformation("RequestXml SUCCESSFULLY created");
      _log.LogDebug("Generated request:{}{}", Environment.NewLine, ReqInfo.RequestXml);
    }

    /// <summary>
    /// Wraps the model's user data and request element into the Qualified body node;
    /// CreateRequestElement gets true here and false in the commercial counterpart.
    /// </summary>
    private void CreateQualifiedElement(TalnevoRequest req, RequestModel reqModel)
    {
      var qReq = new Qualified
      {
        User = reqModel.XmlReqUserData,
        Request = TalnevoRequestUtils.CreateRequestElement(reqModel, true)
      };
      req.Request.Body.Qualified = qReq;
    }
    private void CreateCommercialElement(TalnevoRequest req, RequestModel reqModel)
    {
      var cReq = new Commercial
      {
        User = reqModel.XmlReqUserData,
        Request = TalnevoRequestUtils.CreateRequestElement(reqModel, false)
      };
      req.Request.Body.Commercial = cReq;
    }
    /// <summary>
    /// Chooses the first wizard page from startup settings and fills the request models to match.
    /// It uses the configManager argument, not the injected field.
    /// </summary>
    public PageNames ParseStartupSettingsAndPickPage(NCConfigManager configManager)
    {
      var startupSettings = configManager.Config?.StartupSettings;
      // With no target request type the wizard starts at request type selection, and only a preset
      // profile type, if any, is copied.
      if (startupSettings.TargetReqType == null)
      {
        //start from beginning
        ReqInfo.ProfileType = configManager?.Config?.StartupSettings?.TargetProfile?.ProfileType ?? ProfileTypes.None;
        return PageNames.SelectRequestType;
      }
      {
        // The master entry must match both master and slave types; a null TargetSlaveReqType
        // matches only entries whose SlaveReqType is null.
        var generalTypeInfo = configManager.Config.MasterReqTypes?.FirstOrDefault(x => x.MasterReqType == startupSettings.TargetReqType && x.SlaveReqType == startupSettings.TargetSlaveReqType);
        if (generalTypeInfo == null)
          throw new NotSupportedException(
            $"MasterReqType passed in StartupSettings ({startupSettings.TargetReqType}{(startupSettings.TargetSlaveReqType != null ? $"and {startupSettings.TargetSlaveReqType}" : "")}) is unsupported");
        GeneralReqInfo = generalTypeInfo;
        // The master type must also appear in SupportedReqTypes, which supplies the family and
        // group copied into ReqInfo.
        var reqTypeInfo = configManager.Config.SupportedReqTypes?.FirstOrDefault(x => x.Type == generalTypeInfo.MasterReqType);
        if (reqTypeInfo == null)
          throw new NotSupportedException($"MasterReqType {generalTypeInfo.MasterReqType} is not defined is supported request types");

        ReqInfo.RequestType = reqTypeInfo.Type;
        ReqInfo.ReqFamily = reqTypeInfo.ReqFamily;
        ReqInfo.ReqGroup = reqTypeInfo.ReqGroup;

        // For twins requests the slave type is resolved the same way and must also be supported.
        if (generalTypeInfo.IsTwinsRequst)
        {
          var slaveReqTypeInfo = configManager.Config.SupportedReqTypes?.FirstOrDefault(x => x.Type == generalTypeInfo.SlaveReqType);
          if (slaveReqTypeInfo == null)
            throw new NotSupportedException($"MasterReqType {generalTypeInfo.SlaveReqType} is not defined in supported request types");

          SlaveReqInfo.RequestType = slaveReqTypeInfo.Type;
          SlaveReqInfo.ReqFamily = slaveReqTypeInfo.ReqFamily;
          SlaveReqInfo.ReqGroup = slaveReqTypeInfo.ReqGroup;
        }
        // Shows the profile page when no profile type is preset or when skipping is explicitly
        // false; the slave request copies the profile so both parts stay in step.
        if (startupSettings.TargetProfile?.ProfileType == null || startupSettings.TargetProfile?.SkipSelectProfilePage == false)
        {
          //Set Profile
          var profileType = startupSettings.TargetProfile?.ProfileType ?? ProfileTypes.None;
          ReqInfo.ProfileType = profileType;
          if (generalTypeInfo.IsTwinsRequst)
          {
            SlaveReqInfo.ProfileType = profileType;
          }
          return PageNames.SetProfile;
        }
        // Reached only with a preset profile and skipping not explicitly off; the profile is
        // written to both models before the detail page.
        ReqInfo.ProfileType = startupSettings.TargetProfile.ProfileType;
        if (generalTypeInfo.IsTwinsRequst)
        {
          SlaveReqInfo.ProfileType = startupSettings.TargetProfile.ProfileType;
        }
      }
      // After a preset profile this always returns the personal detail page, whatever the request
      // type.
      return PageNames.SetReqInfoPersonal;
    }
    #endregion
    #region Private methods

    /// <summary>
    /// Resolves a config path as given, then relative to the application exe directory, and
    /// otherwise returns the input unchanged. Callers only test for blank values, so a non-blank
    /// path is used even when neither location holds a file.
    /// </summary>
    private string CheckPath(string path)
    {
      if (System.IO.File.Exists(path))
      {
        return path;
      }
      // The path is joined with a literal backslash; a null input gives a directory-only path that
      // File.Exists rejects, so null comes back as null.
      var appExe = IcaDirectory.GetApplicationExeDirectory();
      var newPath = $"{appExe}\\{path}";
      if (System.IO.File.Exists(newPath))
      {
        return newPath;
      }
      return path;
    }
    #endregion

  }
}
