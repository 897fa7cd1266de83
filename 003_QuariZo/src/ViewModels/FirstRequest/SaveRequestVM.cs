/*
 * Saves the generated certificate request XML to a .req file and controls leaving the application
 * after the first-request flow. The constructor binds the four async commands: two to the
 * overrides here, the others to inherited handlers. Saving writes to a configured file name when
 * one is present; otherwise it asks the user through a save dialog. A successful save sets
 * ReqSaved and ReqFileSavePath, which a repeated save checks before asking again. Exit proceeds
 * only once the base CheckReqSaved allows it.
 */
using QuariZo.Shared.ViewModels.FirstRequest;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Messages;
using ICA.NET.ICAPKI2;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Localization;
using Microsoft.Extensions.Logging;
using ICA.NET.MVVM.WPF;
using Microsoft.Win32;
using System.Windows;
using System.IO;
using System;

namespace QuariZo.ViewModels.FirstRequest
{
    public class SaveRequestVM: SaveRequestVMBase
    {
        private readonly ILogger<SaveRequestVM> _log;

        public SaveRequestVM(ILogger<SaveRequestVMBase> baseLog,ILogger<SaveRequestVM> log, RequestManager reqManager, 
            NCConfigManager configManager, ISnackBarService snackService, IMsgDialog msgService, 
            Icapki2Executor icapki, INavigationManager navManager, ILocProv locProv) :
            base(baseLog, reqManager, configManager, snackService, msgService, icapki, navManager, locProv) 
        {
            _log = log;
            CommandSaveReqToFile = new GenericCommandAsync(SaveReqToFileAsync);
            CommandCreateNextRequest = new GenericCommandAsync(CreateNextRequestAsync);
            CommandExitApp = new GenericCommandAsync(ExitAppAsync);
            CommandOpenSllQwacLink = new GenericCommandAsync(OpenSslQwacLinkAsync);
        }

        protected override async Task SaveReqToFileAsync()
        {
            try
            {
                // After an earlier successful save, the user is asked to confirm and is shown the
                // earlier path. Declining leaves the file and the saved state untouched.
                if(ReqSaved)
                {
                    var answer = await _msgService.ShowQuestionAsync($"{_locProv.GetVal("SaveRequestVM_ReqAlreadySavedPart1")} {ReqFileSavePath}. {_locProv.GetVal("SaveRequestVM_ReqAlreadySavedPart2")}");
                    if (!answer)
                        return;
                }

                // A non-blank RegSaveFileName from the startup settings is written to directly,
                // with no dialog. A null anywhere in the configuration chain makes savePath null,
                // so the dialog path is taken.
                var savePath = _configManager?.Config?.StartupSettings?.RegSaveFileName;
                if (string.IsNullOrWhiteSpace(savePath))
                {
                    // The suggested name is the request type with underscores turned into hyphens,
                    // then an underscore and a local timestamp. A type named X_Y gives X-Y_
                    // followed by the yyyy-MM-dd-HH-mm-ss stamp. OverwritePrompt makes the dialog
                    // confirm replacing an existing file.
                    var sfd = new SaveFileDialog()
                    {
                        Title = _locProv.GetVal("SaveRequestVM_ChooseReqSaveLocation"),
                        Filter = _locProv.GetVal("SaveRequestVM_ReqFileFilter") + "|*.req",
                        OverwritePrompt = true,
                        AddExtension = true,
                        FileName = _reqManager.ReqInfo.RequestType.ToString()?.Replace("_","-") + "_" + 
                        DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss")
                    };
                    // ShowDialog returns a nullable bool, and only true takes the chosen name.
                    // Cancel or close leaves savePath blank.
                    var res = sfd.ShowDialog(Application.Current.MainWindow);

                    if (res == true)
                        savePath = sfd.FileName;
                }

                // A blank path here means the dialog was cancelled, so nothing is written and
                // ReqSaved keeps its value.
                if (string.IsNullOrWhiteSpace(savePath))
                    return;

                // Writes the XML text held by the request manager, replacing any file already at
                // that path.
                await File.WriteAllTextAsync(savePath , _reqManager.ReqInfo.RequestXml);

                // These are set only after the write completes, so a failed write keeps the
                // previous saved state and path.
                ReqSaved = true;
                ReqFileSavePath = savePath;
                _snackService.ShowDefaultSnack(_locProv.GetVal("SaveRequestVM_ReqSaved") + " " + savePath);
            }
            catch (Exception ex)
            {
                // Failures in the dialog, file access or localisation lookup are logged and
                // reported in an error dialog with the exception message.
                _log.LogError(ex, "SaveReqToFileAsync FAILED!!!");
                await _msgService.ShowErrorAsync(_locProv.GetVal("SaveRequestVM_ReqSaveFailed") + " - " + ex.Message);
            }
        }

        protected override async Task ExitAppAsync()
        {
            try
            {
                // With saveFiles set to true, CheckReqSaved decides whether leaving is allowed; a
                // false result keeps the application running.
                if(!await CheckReqSaved(saveFiles: true))
                    return;

                Application.Current.Shutdown(0);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "ExitAppAsync FAILED!!!");
                await _msgService.ShowErrorAsync(_locProv.GetVal("SaveRequestVM_ExitAppFailed") + " - " + ex.Message);
            }
        }
    }
}
