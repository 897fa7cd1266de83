/*
 * Base view model for the profile choice dialog. It turns the request's supported profiles into
 * checkable entries and preselects one. On confirm it writes the checked profile into the request.
 * The constructor fills the list before it decides visibility, because the selection section is
 * shown only when more than one profile exists. SharedSetProfile, for the subclass's SetProfile,
 * copies the checked profile to the main request, and to the slave request for twins requests. It
 * reports the outcome through DialogResult.
 */
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    public abstract class SelectProfileVMBase : ObservableObject
    {
        private readonly ILogger<SelectProfileVMBase> _log;
        protected readonly NCConfigManager _configManager;
        protected readonly ISnackBarService _snackService;
        protected readonly INavigationManager _navManager;
        protected readonly RequestManager _reqManager;
        protected readonly ILocProv _locProv;

        public SelectProfileVMBase(ILogger<SelectProfileVMBase> log, NCConfigManager configManager, ISnackBarService snackService, INavigationManager navManager, RequestManager reqManager, ILocProv locProv)
        {
            _log = log;
            _configManager = configManager;
            _snackService = snackService;
            _navManager = navManager;
            _reqManager = reqManager;
            _locProv = locProv;

            SelectedReqName = _reqManager.GeneralReqInfo?.Title?.Value;
            InitAvailableProfiles();
            // With zero or one supported profile the section is hidden. That also turns off the
            // no-selection check in SharedSetProfile.
            SelectProfileSectionIsVisible = (AvailableProfiles?.Count > 1);
        }

        public string SelectedReqName { get; set; }

        /// <summary>
        /// Item1 is the profile, Item2 is its checked flag, and Item3 is the display name shown to
        /// the user.
        /// </summary>
        public ObservableCollection<EditableTuple<ProfileTypes, bool, string>> AvailableProfiles { get; set; }
        public bool SelectProfileSectionIsVisible { get; set; }

        public ObservableCollection<EditableTuple<SetKeyInfoModes, bool, string>> AvailableModes { get; set; }

        public bool DialogResult { get; set; }
        public ICommand CommandGoNext { get; set; }
        protected abstract void SetProfile();

        public ICommand CommandClosePopup { get; set; }
        protected abstract void CloseDialog();

        protected void SharedSetProfile()
        {
            try
            {
                _log.LogInformation($"{nameof(SharedSetProfile)}()...");
                // Set to false first, so an early return or an exception leaves the dialog
                // reporting failure. Only the end of the success path sets it to true.
                DialogResult = false;
                //Check if profile has been selected
                if (AvailableProfiles.All(x => !x.Item2) && SelectProfileSectionIsVisible)
                {
                    // Reached only when the section is visible and nothing is checked. An empty
                    // list also makes All true, but its section is hidden, so that case goes on
                    // with ProfileType None.
                    _snackService.ShowDefaultSnack(_locProv.GetVal("SelectProfileVMBase_NoProfileSelected"), 6000);
                    return;
                }
                // If several entries are checked, the first one wins. With nothing checked, as
                // with an empty list, the profile falls back to None.
                var profile = AvailableProfiles.FirstOrDefault(x => x.Item2)?.Item1 ?? ProfileTypes.None;
                _log.LogInformation("Profile selected using dialog = {}", profile);
                _reqManager.ReqInfo.ProfileType = profile;
                // A twins request also carries a slave request, and it gets the same profile.
                if (_reqManager.GeneralReqInfo?.IsTwinsRequst == true)
                {
                    _reqManager.SlaveReqInfo.ProfileType = profile;
                }
                DialogResult = true;
                _log.LogInformation("Profile successfully selected");
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(SharedSetProfile)} FAILED!!!");
                _snackService.ShowDefaultSnack($"{_locProv.GetVal("SelectProfileVMBase_GoNextFailed")} - {ex.Message}", 6000);
            }
        }

        private void InitAvailableProfiles()
        {
            AvailableProfiles = new ObservableCollection<EditableTuple<ProfileTypes, bool, string>>();
            var reqInfo = _reqManager.GeneralReqInfo;
            // With no supported profiles the list stays empty. Returning here also skips the
            // preselection below, which would fail on First.
            if (reqInfo?.SupportedProfiles == null || reqInfo?.SupportedProfiles?.Count <= 0)
            {
                return;
            }
            foreach (var x in reqInfo.SupportedProfiles)
            {
                AvailableProfiles.Add(new EditableTuple<ProfileTypes, bool, string>(x, false, x.GetDisplayName()));
            }
            // Preselection order is the profile already on the request, then the startup target
            // profile from config, then the first supported entry. For example, with the request
            // at None and a config target not in the list, TryFindAndSetProfile checks the first
            // entry.
            if (_reqManager.ReqInfo.ProfileType != ProfileTypes.None)
            {
                TryFindAndSetProfile(_reqManager.ReqInfo.ProfileType);
            }
            else if (_configManager.Config.StartupSettings?.TargetProfile?.ProfileType != null)
            {
                TryFindAndSetProfile(_configManager.Config.StartupSettings.TargetProfile.ProfileType);
            }
            else
            {
                AvailableProfiles.First().Item2 = true;
            }
        }

        /// <summary>
        /// Checks the entry that matches profileType, or the first entry when that type is not
        /// supported. It relies on the list not being empty, since First would throw otherwise.
        /// </summary>
        private void TryFindAndSetProfile(ProfileTypes profileType)
        {
            var foundPtofileAv = AvailableProfiles.FirstOrDefault(x => x.Item1 == profileType);
            if (foundPtofileAv != null)
            {
                foundPtofileAv.Item2 = true;
            }
            else
            {
                AvailableProfiles.First().Item2 = true;
            }
        }
    }
}
