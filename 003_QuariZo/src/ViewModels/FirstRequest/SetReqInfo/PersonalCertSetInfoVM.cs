/*
 * Desktop binding of the personal-certificate details step. The constructor forwards the shared
 * services and the CA client to the base. It then binds the async next command and the synchronous
 * command that adds a mandate specialization to handlers that are not defined in this class.
 */
using QuariZo.Shared.Services.Localization;
using Microsoft.Extensions.Logging;
using System.Windows.Input;
using ICA.NET.MVVM.WPF;using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;
using Microsoft.Extensions.DependencyInjection;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Services.CAConnection;


namespace QuariZo.ViewModels.FirstRequest.SetReqInfo;

public class PersonalCertSetInfoVM : PersonalCertSetInfoVMBase
{
    private readonly ILogger<PersonalCertSetInfoVM> _log;
    public PersonalCertSetInfoVM(
        ILogger<PersonalCertSetInfoVM> log,
        ILogger<PersonalCertSetInfoVMBase> baseLog,
        INavigationManager navManager,
        ISnackBarService snackBarService,
        ILocProv locProv,
        RequestManager reqManager,
        NCConfigManager configManager,
        CbItemSourceService countryService,
        IMsgDialog msgService,
        ICAClient caClient)
        : base(baseLog, navManager, snackBarService, locProv, reqManager, configManager, countryService, msgService, caClient)
    {
        _log = log;

            CommandGoNext = new GenericCommandAsync(GoNext);
            CommandAddMandateSpecialization = new GenericCommand(AddMandateSpecialization);
        }

    #region Commands

    /// <summary>
    /// Both commands are assigned once in the constructor. The public setters let other code
    /// replace them, and a bound view sees a replacement only if it is notified separately.
    /// </summary>
    public ICommand CommandGoNext { get; set; }
    public ICommand CommandAddMandateSpecialization { get; set; }

    #endregion

}
