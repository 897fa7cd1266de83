/*
 * Shared base for the profile-selection dialog: it turns the request's supported profiles into a
 * list of checkable entries, pre-selects one, and on confirmation writes the chosen profile back
 * to the request. The constructor builds the list before it decides visibility, because the
 * selection section is shown only when there is more than one profile. SharedSetProfile reads the
 * checked flags, updates ReqInfo (and SlaveReqInfo for twin requests), and reports success through
 * DialogResult. Subclasses supply SetProfile, CloseDialog and the commands.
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

using System;
using System.Collections.ObjectModel;
using System.Linq;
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

        public string SelectedReqName { get; set; }

        /// <summary>
        /// Each entry holds the profile, whether it is checked, and its display name.
        /// </summary>
        public ObservableCollection<EditableTuple<ProfileTypes, bool, string>> AvailableProfiles { get; set; }

        public bool SelectProfileSectionIsVisible { get; set; }

        public ObservableCollection<EditableTuple<SetKeyInfoModes, bool, string>> AvailableModes { get; set; }

        /// <summary>
        /// Reset to false at the start of SharedSetProfile and set to true only after it finishes,
        /// so an earlier success does not linger after a later failure.
        /// </summary>
        public bool DialogResult { get; set; }

        public ICommand CommandGoNext { get; set; }
        public ICommand CommandClosePopup { get; set; }

        protected abstract void SetProfile();

        protected abstract void CloseDialog();

        public SelectProfileVMBase(
            ILogger<SelectProfileVMBase> log,
            NCConfigManager configManager,
            ISnackBarService snackService,
            INavigationManager navManager,
            RequestManager reqManager,
            ILocProv locProv
            )
        {
            _log = log;
            _configManager = configManager;
            _snackService = snackService;
            _navManager = navManager;
            _reqManager = reqManager;
            _locProv = locProv;
            this.SelectedReqName = _reqManager.GeneralReqInfo?.Title?.Value;

            InitAvailableProfiles();

            // With one supported profile the section is hidden and that profile is already
            // pre-selected; with none it is hidden and nothing is selected.
            SelectProfileSectionIsVisible = AvailableProfiles?.Count() > 1;
        }

        protected void SharedSetProfile()
        {
            try
            {
                _log.LogInformation($"{nameof(SharedSetProfile)}()...");

                this.DialogResult = false;

                // A missing selection counts as an error only when the user could see the choice;
                // with the section hidden, the code falls through to None or to the single
                // pre-selected profile.
                if (AvailableProfiles.All(x => !x.Item2) && SelectProfileSectionIsVisible)
                {
                    this._snackService.ShowDefaultSnack(_locProv.GetVal("SelectProfileVMBase_NoProfileSelected"));
                    return;
                }

                // With no checked entry, FirstOrDefault returns null, so ?. and ?? map it to
                // ProfileTypes.None; e.g. an empty list yields None.
                ProfileTypes profile = AvailableProfiles.FirstOrDefault(x => x.Item2)?.Item1 ?? ProfileTypes.None;
                _log.LogInformation("Profile selected using dialog = {}", profile);

                _reqManager.ReqInfo.ProfileType = profile;

                // Twin requests carry a second request model, which gets the same profile.
                if(_reqManager.GeneralReqInfo?.IsTwinsRequst == true)
                {
                    _reqManager.SlaveReqInfo.ProfileType = profile;
                }

                this.DialogResult = true;
                _log.LogInformation($"Profile successfully selected");

                return;
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(SharedSetProfile)} FAILED!!!");
                _snackService.ShowDefaultSnack(_locProv.GetVal("SelectProfileVMBase_GoNextFailed") + " - " + ex.Message);
            }
        }

        private void InitAvailableProfiles()
        {
            AvailableProfiles = new ObservableCollection<EditableTuple<ProfileTypes, bool, string>>();

            MasterReqModel generalInfo = _reqManager.GeneralReqInfo;
            // With no supported profiles the list stays empty and nothing is pre-selected, which
            // keeps First() below from running on an empty list.
            if (generalInfo?.SupportedProfiles is null || generalInfo?.SupportedProfiles?.Count <= 0)
            {
                return;
            }

            foreach (ProfileTypes item in generalInfo.SupportedProfiles)
            {
                AvailableProfiles.Add(new EditableTuple<ProfileTypes, bool, string>(item, false, item.GetDisplayName()));
            }

            // Pre-selection priority is a profile already set on the request, then the configured
            // startup target, then the first entry.
            if (_reqManager.ReqInfo.ProfileType != ProfileTypes.None)
            {
                TryFindAndSetProfile(_reqManager.ReqInfo.ProfileType);
                return;
            }

            if (_configManager.Config.StartupSettings?.TargetProfile?.ProfileType is not null)
            {
                TryFindAndSetProfile(_configManager.Config.StartupSettings.TargetProfile.ProfileType);
                return;
            }

            //Select first - default val
            AvailableProfiles.First().Item2 = true;
        }

        /// <summary>
        /// Checks the entry matching profileType, or the first entry when nothing matches; e.g. a
        /// configured profile missing from SupportedProfiles falls back to the first one. Callers
        /// reach this only after the list has been filled with at least one entry.
        /// </summary>
        private void TryFindAndSetProfile(ProfileTypes profileType)
        {
            var profile = AvailableProfiles.FirstOrDefault(x => x.Item1 == profileType);
            if (profile is not null)
            {
                profile.Item2 = true;
            }
            else
            {
                AvailableProfiles.First().Item2 = true;
            }
        }
    }
}
