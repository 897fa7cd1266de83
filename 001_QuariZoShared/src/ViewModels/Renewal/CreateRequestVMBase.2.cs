/*
 * Drives the renewal step that builds new certificate requests from an existing certificate.
 * LoadCspListAsync fills the provider list and preselects a provider, while the indexer validates
 * the challenge password and records its message for Error and IsValid. GoNextAsync finds the
 * source and target smart cards when needed and creates one request for the selected certificate,
 * plus a second one for its related certificate when it has one. It then passes the requests and
 * the user's choices to the finish-renewal view model and navigates there. A language change
 * refreshes the usage displays and the provider labels.
 */
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Enums;
using QuariZo.Shared.Keys;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using QuariZo.Shared.Models.Configuration.Restrictions;
using System.Collections.ObjectModel;
using ICA.NET.ICAPKI2.Models.XAdES;
using QuariZo.Shared.Models.KeyInfoModels;
using ICA.NET.ICAPKI2.Models.CertificateProperties;

namespace QuariZo.Shared.ViewModels.Renewal;

/// <summary>
/// Derived classes supply the commands; the constructor calls InitCommands, so an override runs
/// before the derived constructor body.
/// </summary>
public abstract class CreateRequestVMBase : ObservableObject, IDataErrorInfo
{        
    /// <summary>
    /// Maps a property name to its current validation message; only the indexer adds or removes
    /// entries, so Error and IsValid reflect the properties bindings last asked it to validate.
    /// </summary>
    private readonly Dictionary<string, string> _errColl = new();
    private readonly ILogger<CreateRequestVMBase> _logger;
    private readonly INavigationManager _navigationManager;
    private readonly ILocProv _locProv;
    private readonly IMsgDialog _dialog;
    private readonly ICertificateProvider _certificateProvider;
    private readonly ICertificateRequestGenerator _certificateRequestGenerator;
    private readonly IReaderManager _readerManager;
    private readonly NCConfigManager _configManager;
    private readonly CertificateRenewHelper _renewHelper;

    private CertificateModel _selectedCert;
    private string _challengePassword;
    private bool _sendZip;
    private bool _enableKeyExport = true;
    private bool _enableStrongKeyProtection = true;
    private ObservableCollection<X509NameEx> _certSubject;
    private SubjectAlternativeNameModel _san;
    private ObservableCollection<EditableTuple<string, string>> _cspList;
    /// <summary>
    /// Restriction found for the selected certificate during LoadCspListAsync; CheckCardIsAllowed
    /// looks it up again itself.
    /// </summary>
    private Certificate certRestriction;
    private string _selectedCsp;

    protected abstract void InitCommands();

    public CreateRequestVMBase(ILogger<CreateRequestVMBase> logger, INavigationManager navigationManager, ILocProv locProv,
        IMsgDialog dialog, ICertificateProvider certificateProvider, ICertificateRequestGenerator certificateRequestGenerator, 
        NCConfigManager configManager, CertificateRenewHelper reneweHelper, IReaderManager readerManager)
    {
        _logger = logger;
        _navigationManager = navigationManager;
        _locProv = locProv;
        _dialog = dialog;
        _certificateProvider = certificateProvider;
        _certificateRequestGenerator = certificateRequestGenerator;
        _configManager = configManager;
        _renewHelper = reneweHelper;
        _readerManager = readerManager;
        // The configured default is nullable; an unset value turns ZIP sending off.
        SendZip = _configManager.Config.RenewalSettings.SendCertInZipDefault.GetValueOrDefault();

        // Labels depend on the language, so they are rebuilt whenever it changes.
        _locProv.LangChanged += _locProv_LangChanged;

        InitCommands();
    }

    private void _locProv_LangChanged(AppLanguage newLang)
    {
        NotifyKuEkuChanged();
        UpdateCpsListAliases();
    }

    private void NotifyKuEkuChanged()
    {
        OnPropertyChanged(nameof(EkuDisplay));
        OnPropertyChanged(nameof(KeyUsageDisplay));
    }

    /// <summary>
    /// Rebuilds each label in place, using the same rule as InitCspListWithAliases, so items
    /// already bound keep their identity while their text is translated again.
    /// </summary>
    private void UpdateCpsListAliases()
    {
        if (CspList == null || CspList.Count <= 0)
            return;
        foreach (var csp in CspList)
        {
            // The label is a localized prefix for a software or card provider followed by the
            // provider name, e.g. a software provider gets the software-store prefix plus its
            // name.
            var newAlias = (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == csp.Item1) ? _locProv.GetVal("CreateRequestVMBase_Winstore") : _locProv.GetVal("CreateRequestVMBase_SmartCard")) + csp.Item1;
            // Only the preselected provider also gets the recommended suffix.
            if (csp.Item1 == SelectedCsp)
                newAlias += _locProv.GetVal("CreateRequestVMBase_Recommended");
            csp.Item2 = newAlias;
        }
    }

    public CertificateModel SelectedCert
    {
        get => _selectedCert;
        set
        {
            SetProperty(ref _selectedCert, value);
            // The key usage and extended key usage texts are read from the selected certificate,
            // so the view must re-read them.
            NotifyKuEkuChanged();
        }
    }
    public string ChallengePassword
    {
        get => _challengePassword;
        set => SetProperty(ref _challengePassword, value);
    }
    public bool EnableKeyExport
    {
        get => _enableKeyExport;
        set => SetProperty(ref _enableKeyExport, value);
    }
    public bool EnableStrongKeyProtection
    {
        get => _enableStrongKeyProtection;
        set => SetProperty(ref _enableStrongKeyProtection, value);
    }
    public bool SendZip
    {
        get => _sendZip;
        set => SetProperty(ref _sendZip, value);
    }
    public ObservableCollection<X509NameEx> CertSubject
    {
        get { return _certSubject; }
        set { SetProperty(ref _certSubject, value); }
    }
    public X509NameCollection CertSubjectRef { get; set; }

    public SubjectAlternativeNameModel San
    {
        get { return _san; }
        set { SetProperty(ref _san, value); }
    }
    public ObservableCollection<EditableTuple<string, string>> CspList
    {
        get { return _cspList; }
        set { SetProperty(ref _cspList, value); }
    }
    public string SelectedCsp
    {
        get => _selectedCsp;
        set
        {
            SetProperty(ref _selectedCsp, value);
            // IsSelectedCardCsp is derived from SelectedCsp and has no setter of its own, so its
            // change is raised here.
            OnPropertyChanged(nameof(IsSelectedCardCsp));
        }
    }
    /// <summary>
    /// Case-insensitive substring test: any provider name containing "card" counts as a card
    /// provider, and a null selection counts as none.
    /// </summary>
    public bool IsSelectedCardCsp => SelectedCsp?.ToLower().Contains("card") ?? false;
    public ICommand GoNextCommand { get; set; }
    public IServiceScope ServiceScope { get; set; }


    public string Error => GetErrors();

    /// <summary>
    /// Valid means no recorded validation message; whitespace-only output from GetErrors also
    /// counts as valid.
    /// </summary>
    public bool IsValid => string.IsNullOrWhiteSpace(Error);

    /// <summary>
    /// Validation entry point used by data binding; only ChallengePassword has rules, and every
    /// other property always returns null, which also clears any old entry for it.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            string msg = null;
            if (columnName == nameof(ChallengePassword))
            {
                // The password is optional, so an empty or whitespace-only value passes.
                if (string.IsNullOrWhiteSpace(ChallengePassword))
                {
                    msg = null;
                }
                else if (ChallengePassword.Length < 4)
                {
                    msg = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdIsShort");
                }
                else if (ChallengePassword.Length > 32)
                {
                    msg = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdTooLong");
                }
                else if (!Regex.IsMatch(ChallengePassword, @"^[a-zA-Z0-9]{4,32}$"))
                {
                    msg = _locProv.GetVal("SetKeyInfoVMBase_CertPwdAllowedCharsErr");
                }
            }
            else
            {
                msg = null;
            }
            // setting/clearing collection
            if (string.IsNullOrWhiteSpace(msg) && _errColl.ContainsKey(columnName))
                _errColl.Remove(columnName);
            else if (!string.IsNullOrWhiteSpace(msg) &&  !_errColl.ContainsKey(columnName)) 
                _errColl.Add(columnName, msg);
            else if (!string.IsNullOrWhiteSpace(msg) && _errColl.ContainsKey(columnName))
                _errColl[columnName] = msg;

            return msg;
        }
    }

    public List<Tuple<string, string>> EkuDisplay
    {
        get
        {
            var ret = new List<Tuple<string, string>>();
            // Each extended key usage OID is paired with a localized name; the key is the OID with
            // dots turned into underscores and a leading underscore, e.g. "1.2.3" becomes
            // "_1_2_3".
            foreach (var oid in SelectedCert.Icapki2CertificatePropertiesAsXml.Certificate.ExtendedKeyUsage.OID)
            {
                var oldval = $"_{oid.Replace(".", "_")}";
                var val = _locProv.GetVal(oldval);
                // Falls back to the raw OID when the localizer returns null; the OID itself is
                // kept as the second item.
                ret.Add(new Tuple<string, string>(val ?? oid, oid));
            }
            return ret;
        }
    }

    public string KeyUsageDisplay
    {
        get
        {
            if (SelectedCert == null)
                return null;
            var sb = new StringBuilder();
            // Collects every KeyUsage member whose bits are set in the certificate's key usage
            // value.
            var values = Enum.GetValues<KeyUsage>()
                .Where(x => ((KeyUsage)SelectedCert.Icapki2Cert.Properties.KEY_USAGE).HasFlag(x)).ToList();
            // All values but the last get a trailing ", ", and the last one is appended on its
            // own, so flags A and B produce "A, B"; each name is localized, with the enum name as
            // the fallback.
            for (int i = 0; i < values.Count - 1; i++)
            {
                var kuVal = values[i];
                sb.Append((_locProv.GetVal(kuVal.ToString()) ?? kuVal.ToString()) + ", ");
            }
            sb.Append(_locProv.GetVal(values[^1].ToString()) ?? values[^1].ToString());
            return sb.ToString();
        }
    }

    public async Task LoadCspListAsync()
    {
        _logger.LogInformation("LoadCspListAsync()");

        // The list starts with the names of the installed providers; the argument is a flag
        // derived from the certificate's key length entry, and a null certificate passes false.
        var cpsList = new List<string>((await _certificateProvider.GetProvidersAsync(SelectedCert?.Icapki2Cert.Properties.KEYLENGTH.Length < 4)).Select(x => x.Name));

        // The preselection comes from the provider recorded in the old certificate's properties,
        // and it must be set before the labels are built because the recommended suffix depends on
        // it.
        SelectedCsp = SelectedCert.Icapki2CertificatePropertiesAsXml.Certificate.Provider.ProviderName;

        // The base smart-card provider is swapped for the smart-card key storage provider, but
        // only when the latter is among the installed providers.
        if (SelectedCsp == "Microsoft Base Smart Card Crypto Provider")
        {
            if (cpsList.Any(x => x == "Microsoft Smart Card Key Storage Provider"))
            {
                SelectedCsp = "Microsoft Smart Card Key Storage Provider";
            }
        }

        _logger.LogInformation("Preselecting CSP based on selected cert, preselected value: {}", SelectedCsp);

        CspList = new ObservableCollection<EditableTuple<string, string>>();
        InitCspListWithAliases(cpsList);

        // With no restriction, or an empty allowed list, the installed providers stay as the
        // choices.
        certRestriction = Helpers.GetCertificateRestrictions(_configManager, _logger, SelectedCert);
        if (certRestriction == null || certRestriction.AllowedProviders == null || certRestriction.AllowedProviders.Count == 0)
            return;

        // A non-empty allowed list replaces the installed list entirely; it is not intersected
        // with the installed providers.
        CspList = new ObservableCollection<EditableTuple<string, string>>();
        InitCspListWithAliases(certRestriction.AllowedProviders);
    }

    /// <summary>
    /// Appends to the current CspList, so callers create a fresh collection first.
    /// </summary>
    private void InitCspListWithAliases(List<string> providers)
    {
        var cpsAliases = KeyAlgorithmsUtils.ProviderAliases;
        foreach (var provider in providers)
        {
            var newAlias = (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == provider) ? _locProv.GetVal("CreateRequestVMBase_Winstore") : _locProv.GetVal("CreateRequestVMBase_SmartCard")) + provider;
            if (provider == SelectedCsp)
                newAlias += _locProv.GetVal("CreateRequestVMBase_Recommended");
            CspList.Add(new EditableTuple<string, string>(provider, newAlias));
        }
    }

    private async Task<string> CreateRequestAsync(CertificateModel cert, CardProvider targetCard)
    {
        // When the reader PIN cache is turned on in configuration, it is enabled for the target
        // card's reader before any key is created.
        if(_configManager?.Config?.StartupSettings?.EnableReaderIntegratedPinCache == true && targetCard != null)
        {
            _readerManager.EnableReaderPinCache(targetCard.ReaderName);
        }

        _logger.LogInformation("CreateRequestAsync()");
        // Key export and strong key protection are forced off for card providers and apply only to
        // software providers.
        var kiModelKeyInfo = _renewHelper.CreateNewKeyInfo(SelectedCsp, cert, targetCard, !IsSelectedCardCsp && EnableKeyExport, !IsSelectedCardCsp && EnableStrongKeyProtection, _configManager.Config.Language.GetValueOrDefault());
        _logger.LogInformation("Created KeyInfo: {}", Helpers.ToJson(kiModelKeyInfo));

        SubjectAlternativeNameModel san = null;
        try
        {
            // A failed SAN extraction is logged and not rethrown; the request is then built with a
            // null SAN.
            san = _renewHelper.ExctractSubjectAlternativeNameFromCertificate(cert);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Extract SAN from cert failed. Probably empty SAN");
        }

        // The extensions copy the old certificate's EKU OIDs as non-critical and its key usage
        // flags as a critical extension.
        var extensions = new RequestedExtensionsModel(subjectAlternativeName: san,
            extendedKeyUsage: new ExtendedKeyUsageModel(false, cert.Icapki2CertificatePropertiesAsXml.Certificate.ExtendedKeyUsage.OID),
            keyUsage: new KeyUsageModel(critical: true, usage: Enum.GetValues<KeyUsage>()
                .Where(x => ((KeyUsage)cert.Icapki2Cert.Properties.KEY_USAGE).HasFlag(x)).ToList()));

        var subject = _renewHelper.ExtractSubjectFromCertificate(cert);

        // The generator receives the new key info, the subject taken from the old certificate and
        // the extensions, and returns the request text that GoNextAsync passes on.
        var request = await _certificateRequestGenerator.GenerateCertificateRequestAsync(kiModelKeyInfo, subject, extensions);
        _logger.LogDebug("Created PKCS10: {}", request);
        _logger.LogInformation("CreateRequestAsync() - OK");
        return request;
    }

    private bool CheckCardIsAllowed (CardProvider card)
    {
        var certRestriction = Helpers.GetCertificateRestrictions(_configManager, _logger, SelectedCert);
        // No restriction, or an empty allowed-card list, allows every card; otherwise the card
        // name must match exactly.
        if (certRestriction == null || certRestriction.AllowedCards == null || certRestriction.AllowedCards.Count == 0)
            return true;

        return certRestriction.AllowedCards.Any(x => x.CardName ==  card.CardName);
    }

    private async Task<(bool wasCancelled, CardProvider selectedCard)> SelectCardAsync(List<CardProvider> cards)
    {
        _logger.LogInformation("SelectCardAsync()");
        // Zero cards is not a cancel; it returns a null card, which GoNextAsync reports as no card
        // found.
        if (cards.Count == 0)
        {
            _logger.LogInformation("No cards");
            return (false, null);
        }
        else if (cards.Count == 1)
        {
            _logger.LogInformation("Only one card found {}", Helpers.ToJson(cards[0]));
            return (false, cards[0]);
        }
        else
        {
            _logger.LogInformation($"Found {{}} cards, calling {nameof(_dialog.ShowSelectCardDialogAsync)}", cards.Count);
            // The wait dialog is hidden first so the selection dialog is not covered by it.
            _dialog.HideWaitDialog();
            var ret = await _dialog.ShowSelectCardDialogAsync(cards);
            if (ret.wasCancelled)
            {
                _logger.LogInformation($"{nameof(_dialog.ShowSelectCardDialogAsync)} dialog canceled");
                return ret;
            }

            _logger.LogInformation("Selected card: {}", Helpers.ToJson(ret.selectedCard));
            _logger.LogInformation("SelectCardAsync() - OK");
            return ret;
        }
    }

    /// <summary>
    /// The wait dialog is shown only while cards are read and is hidden in the finally block even
    /// when reading throws.
    /// </summary>
    private async Task<List<CardProvider>> LoadCardsAsync()
    {
        try
        {
            _logger.LogInformation("LoadCardsAsync");
            await _dialog.ShowWaitDialogAsync(_locProv.GetVal("SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret"));
            var cards = await _certificateProvider.GetPresentCardsAsync();
            _logger.LogInformation("LoadCardsAsync - OK");
            return cards;
        }
        finally
        {
            _dialog.HideWaitDialog();
        }
    }

    protected async Task GoNextAsync()
    {
        _logger.LogInformation("GoNextAsync()");
        try
        {
            // Invalid input stops the step and lists every recorded validation message in an info
            // dialog.
            if (!IsValid)
            {
                await _dialog.ShowInfoAsync($"{_locProv.GetVal("CreateRequestVMBase_InvalidDataPart1")}: {Environment.NewLine}" +
                    $"{Error}{Environment.NewLine}. {_locProv.GetVal("CreateRequestVMBase_InvlaidDataPArt2")}");
                return;
            }

            _logger.LogInformation("GoNextAsync()");
            // read card
            _logger.LogInformation("Is TWINS: {}", SelectedCert.HasCertIntercon);

            CardProvider targetCard = null;
            CardProvider sourceCard = null;
            List<CardProvider> availableCards = null;

            if (SelectedCert.IsOnSmartCard)
            {
                try
                {
                    availableCards = await LoadCardsAsync();
                    // The source card is the loaded card whose number ends the certificate's
                    // stored card number, so a stored "XX1234" matches card number "1234".
                    sourceCard = availableCards.FirstOrDefault(x => SelectedCert?.SmarCardNumber?.EndsWith(x.CardNumber) ?? false);
                }
                catch (ICAPKI2ExceptionFromNet ex)
                {
                    // A card-reading failure is only logged; sourceCard stays null, so the
                    // not-found message below is shown.
                    _logger.LogError(ex, "No smart card found, but letting other handler to handle this");
                }
            }

            // we should have the card
            if (SelectedCert.IsOnSmartCard && sourceCard == null)
            {
                _logger.LogError("Required smart card ({}) was not found!", SelectedCert.SmarCardNumber);
                await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound"), SelectedCert.SmarCardNumber));
                return;
            }
            else if (SelectedCsp.ToLower().Contains("card"))
            {
                _logger.LogInformation($"{nameof(SelectedCsp)} is card provider");
                availableCards ??= await LoadCardsAsync();
                var targetCardResult = await SelectCardAsync(availableCards);
                if (targetCardResult.wasCancelled)
                    return;
                if (targetCardResult.selectedCard == null)
                {
                    _logger.LogError("No smart card found for card provider {}", SelectedCsp);
                    await _dialog.ShowInfoAsync(_locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardFound"));
                    return;
                }

                // The card must pass the configured restriction, and qualified or Twins public
                // certificates may not go onto the one card name listed here.
                if (!CheckCardIsAllowed(targetCardResult.selectedCard) || (IsQualifiedCert(SelectedCert.CertType) && targetCardResult.selectedCard.CardName == "ICA Starcos 3 eSign"))
                {
                    await _dialog.ShowErrorAsync(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed"));
                    return;
                }

                targetCard = targetCardResult.selectedCard;
            }

            // Cards change when a card certificate's stored number does not end with the target's
            // number; with no target the empty-string suffix matches, and a null stored number
            // gives null rather than false, so neither counts as a change.
            var changingCards = SelectedCert.IsOnSmartCard && SelectedCert.SmarCardNumber?.EndsWith(targetCard?.CardNumber ?? "") == false;
            if (changingCards)
            {
                // Tells the user before generation that the PIN asked for next is the new card's
                // PIN.
                await _dialog.ShowInfoAsync(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard"));
            }

            await _dialog.ShowWaitDialogAsync(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest"));

            _logger.LogInformation("Creating master certificate request");
            var masterRequest = await CreateRequestAsync(SelectedCert, targetCard);
            _logger.LogInformation("Master certificate request created");

            string slaveRequest = null;
            // A certificate with a related certificate gets a second request for it, made with the
            // same provider and target card.
            if (SelectedCert.HasCertIntercon)
            {
                _logger.LogInformation("Creating slave certificate request");
                slaveRequest = await CreateRequestAsync(SelectedCert.CertIntercon_RelatedCert, targetCard);
                _logger.LogInformation("Slave certificate request created");
            }

            _logger.LogInformation("Master request: {}", masterRequest);
            _logger.LogInformation("Slave request: {}", slaveRequest);

            // The finish page's view model is fetched and checked before it is filled; any other
            // type is a hard error caught by the handler below.
            var vm = _navigationManager.GetViewModel(PageNames.RenewalFinishRenewal);
            if (vm == null || vm is not FinishRenewalVMBase)
            {
                _logger.LogCritical("Invalid ViewModel was returned! Returned was type '{}' but was expected type '{}'", vm?.GetType().FullName ?? "(null)", typeof(FinishRenewalVMBase));
                throw new Exception($"Invalid ViewModel was returned! Returned was type '{vm?.GetType().FullName ?? "(null)"}' but was expected type '{typeof(FinishRenewalVMBase)}'");
            }

            var renewal = (FinishRenewalVMBase)vm;
            // All values are set before SetUc so the finish page has its data when it is shown.
            renewal.MasterRequest = masterRequest;
            renewal.SlaveRequest = slaveRequest;
            renewal.SendZip = SendZip;
            renewal.ChallengePassword = ChallengePassword;
            renewal.SelectedCert = SelectedCert;
            renewal.ChangingCards = changingCards;
            renewal.ServiceScope = ServiceScope;

            renewal.SourceCard = sourceCard;
            renewal.TargetCard = targetCard;

            _navigationManager.SetUc(PageNames.RenewalFinishRenewal);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GoNextAsync() - FAILED");
            // Library errors are turned into a localized system message; other exceptions show
            // their raw message in the same template.
            if (ex is ICAPKI2Exception icaPki2Ex)
            {
                var msg = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, icaPki2Ex.Message);
                await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError"), msg));
            }
            else
                await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError"), ex.Message));
        }
        finally
        {
            // Runs on every exit, including early returns, so a wait dialog left open by
            // generation or card loading is always hidden.
            _dialog.HideWaitDialog();
        }
    }

    /// <summary>
    /// True for every qualified type and for the Twins public types in the production, test and
    /// development groups; all other types return false.
    /// </summary>
    private bool IsQualifiedCert(CertificateType certType)
    {
        return certType switch
        {
            CertificateType.Prod_Qualified or CertificateType.Prod_Twins_Qualified or CertificateType.Prod_Twins_Public or CertificateType.Test_Qualified or CertificateType.Test_Twins_Qualified or CertificateType.Test_Twins_Public or CertificateType.Dev_Qualified or CertificateType.Dev_Twins_Qualified or CertificateType.Dev_Twins_Public => true,
            _ => false,
        };
    }

    /// <summary>
    /// Joins every recorded validation message, each on its own line; an empty collection gives an
    /// empty string, so IsValid is true.
    /// </summary>
    private string GetErrors()
    {
        var sb = new StringBuilder();
        foreach (var item in _errColl)
        {
            sb.AppendLine(item.Value);
        }
        return sb.ToString();
    }
}
