using ICA.NET.MVVM;
using QuariZo.Shared.Commands;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Windows.Input;
using X509NamesShort = ICA.CertificateProfiles.CertificateData.X509NameShortNameConstants.Names;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;

public partial class PseudonymCertSetInfoVMBase : ObservableObject
{
    private readonly ILogger<PseudonymCertSetInfoVMBase> _log;
    protected readonly RequestManager _reqManager;
    protected readonly NCConfigManager _configManager;
    protected readonly ISnackBarService _snackService;
    protected readonly IMsgDialog _msgService;
    protected readonly INavigationManager _navManager;
    private readonly ILocProv _locProv;
    private readonly Services.Other.CbItemSourceService _cbItemSourceService;

    public PseudonymCertSetInfoVMBase(ILogger<PseudonymCertSetInfoVMBase> log, RequestManager reqManager, NCConfigManager configManager, ISnackBarService snackService, IMsgDialog msgService, 
                               INavigationManager navManager, ILocProv locProv, Services.Other.CbItemSourceService cbItemSourceService)
    {
        _log = log;
        _reqManager = reqManager;
        _configManager = configManager;
        _snackService = snackService;
        _msgService = msgService;
        _navManager = navManager;
        _locProv = locProv;
        _cbItemSourceService = cbItemSourceService;

        // These models come from the shared configuration, so edits made on this page write
        // directly into the config's user data. The null-forgiving operator hides a missing
        // config, which then fails later in DisableValidation.
        ApplicantInfo = _configManager.Config?.UserDataSettings?.ApplicantInfo!;
        AddressInfo = _configManager.Config?.UserDataSettings?.AddressInfo!;
        CertificateInfo = _configManager.Config?.UserDataSettings?.CertificateInfo!;
        // Validation starts switched off so an empty form does not show errors before the user
        // acts.
        DisableValidation();
        Countries = _cbItemSourceService.Countries;
        // This must run after CertificateInfo and ApplicantInfo are assigned, because it reads the
        // country and writes Sn1Type and Sn2Type.
        InitSkSnTypes();

        // Applies the current language once before subscribing, so labels and the title are
        // correct from the start.
        this.OnLanguageChanged(_configManager.Config.Language.GetValueOrDefault());
        _locProv.LangChanged += OnLanguageChanged;
    }
    /// <summary>
    /// The finalizer unsubscribes from LangChanged. The subscription keeps this instance reachable
    /// through _locProv, so this only helps once the provider itself is collected.
    /// </summary>
    ~PseudonymCertSetInfoVMBase()
    {
        _locProv.LangChanged -= OnLanguageChanged;
    }
    private string? _pageTitle;
    public string? PageTitle { get { return _pageTitle; } set { _pageTitle = value; OnPropertyChanged(nameof(PageTitle)); } }   


    public PersonInfoModel? ApplicantInfo { get; set; }
    public AddressInfoModel? AddressInfo { get; set; }
    public CertificateInfoModel? CertificateInfo { get; set; }

    public List<CbItemSource>? Countries { get; set; }

    //---sk certificates---
    // birth number
    public ObservableCollection<CbItemSource>? Sn1Types { get; set; }    
    public ObservableCollection<CbItemSource>? Sn2Types { get; set; }
    //---common functions---
    public void OnLanguageChanged(AppLanguage newLang)
    {
        ApplicantInfo?.RefreshValues();
        AddressInfo?.RefreshValues();
        CertificateInfo?.RefreshValues();

        // The title joins the localized page name with the request title. A missing request title
        // leaves a trailing " - ".
        PageTitle = _locProv.GetVal("PersonalCertSetInfoView_Title") + " - " + _reqManager?.GeneralReqInfo?.Title?.Value; 

        _cbItemSourceService.DocumentTypes?.ForEach(x => {
            x.LongName?.UpdateValue(newLang);
        });

        Countries?.ForEach(x => {
            x.LongName?.UpdateValue(newLang);
        });
    }


    //--------------------------------------------------------
    //------   COMMANDS
    //--------------------------------------------------------

    public ICommand? CommandGoNext{ get; set; }

    //--------------------------------------------------------
    //------   Private functions
    //---------------------------------------------------------
    public void TryApplyRules(string propPath)
    {
        Utils.FieldRulesUtils.ApplyCopyRules(this._log, _configManager.Config?.FieldRules?.CopyRules, this, propPath);
        Utils.FieldRulesUtils.ApplyJoinAndCopyRules(_log, _configManager.Config?.FieldRules?.JoinAndCopyRules, this, propPath);
    }

    public void InitSkSnTypes()
    {
        // Both collections are always created, even for non-SK requests, so bindings never see
        // null.
        ObservableCollection<CbItemSource>? sn1 = this.Sn1Types ??= new ObservableCollection<CbItemSource>();
        ObservableCollection<CbItemSource>? sn2 = this.Sn2Types ??= new ObservableCollection<CbItemSource>();

        //only for sk ica requests
        if (!this._reqManager.ReqInfo.IsSkQualified)
        {
            return;
        }

        Sn1Types!.Clear();
        Sn2Types!.Clear();

        //sk citizen have to use PNO in sn1, without choice
        if (ApplicantInfo?.Country?.Value == "SK")
        {
            CbItemSource pno1 = new ("PNO", 
                                     "Rodné číslo",
                                     "Rodné číslo",
                                     "Person identification number");

            pno1.LongName!.UpdateValue(this._configManager.Config!.Language.GetValueOrDefault());

            Sn1Types.Add(pno1);

            CertificateInfo!.Sn1Type!.Value = Sn1Types.FirstOrDefault()?.ShortName;
            //sn2 can have several values. same as all classic doc types
            this.InitSKSn2Type();

            return;
        }

        /*
         * non-kš citizen case. code page 26.
         *  Státní občan jiného členského státu Evropské unie bez národního identifikačního čísla České republiky možnost volby typu identifikačních položek SN a AC, které jsou uvedeny v položce Identifikátor. 
         *      Nebude umožněno uvedení identifikátoru PNO.
         *      Letters SN and AC will be available as input options for the identification items selection included in the subject name. 
         *      Identifier PNO won Ć t be granted.
         *  Cizí státní příslušník jiný než státní občan jiné mimoevropské země možnost volby typu identifikačních položek SN a AC, které jsou uvedeny v položce Identifikátor. 
         *      Nebude umožněno uvedení identifikátoru PNO.
         *      Letters SN and AC will be available as input options for the identification items selection included in the subject name. 
         *      Identifier PNO won Ć t be granted.
         * 
         *  only this 4 types (passport, vat number, id card, other) are allowed.
         */

        //name are exactly as in the ICA.CertificateProfiles.CertificateData.X509NameShortNameConstants (X509NamesShort)
        this.AddClassicDocTypes(Sn1Types);

        // For non-SK applicants, an empty or PNO Sn1 is replaced by the first document type, since
        // PNO is not offered to them.
        if (string.IsNullOrWhiteSpace(CertificateInfo.Sn1Type?.Value) || CertificateInfo.Sn1Type?.Value == "PNO")
        {
            CertificateInfo.Sn1Type!.Value = Sn1Types.FirstOrDefault()?.ShortName;
        }

        // Sn2 is rebuilt after Sn1 is settled because it excludes whichever type Sn1 holds.
        this.InitSKSn2Type();
    }

    public void InitSKSn2Type()
    {
        // The rebuild drops the current Sn1 type and selects the first remaining type, replacing
        // any earlier Sn2 choice. If no document types exist, Sn2Type becomes null.
        Sn2Types!.Clear();
        AddClassicDocTypes(Sn2Types!);

        //remove already selected sn1 from sn2 collection
        var itemToRemove = this.Sn2Types?.FirstOrDefault(x => x.ShortName == CertificateInfo.Sn1Type?.Value);
        if (itemToRemove != null)
        {
            Sn2Types!.Remove(itemToRemove);
        }

        CertificateInfo.Sn2Type!.Value = Sn2Types?.FirstOrDefault()?.ShortName;
    }

    /// <summary>
    /// The same DocumentTypes instances are added to both collections, so updating a LongName here
    /// affects every list that holds them.
    /// </summary>
    private void AddClassicDocTypes(ObservableCollection<CbItemSource> coll)
    {
        if (_cbItemSourceService.DocumentTypes != null)
        {
            foreach (CbItemSource i in _cbItemSourceService.DocumentTypes)
            {
                i.LongName!.UpdateValue(this._configManager.Config!.Language.GetValueOrDefault());
                coll.Add(i);
            }
        }
    }

    //validation only condition is shown
    public void DisableValidation()
    {
        ApplicantInfo.DisableValidation();
        AddressInfo.DisableValidation();
        CertificateInfo.DisableValidation();
    }

    public void EnableValidation()
    {
        ApplicantInfo.EnableValidation();
        AddressInfo.EnableValidation();
        CertificateInfo.EnableValidation();
    }

}
