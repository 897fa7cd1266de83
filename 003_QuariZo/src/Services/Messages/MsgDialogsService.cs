/*
 * Wraps a dialog manager to show error, info, question, wait and custom dialogs. When callers
 * leave out the title or button texts, localized ones are filled in. The shorter overloads look up
 * resource keys through the localization provider and forward to the fullest overload, which hands
 * off to the dialog manager. Custom dialogs are built from a view model, a ContentDialog host and
 * a view that receives both; the view is then set as the dialog's content before it is shown.
 */
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.ViewModels.Dialogs;
using QuariZo.Views.Dialogs;
using ICAFluentUINet.Abstractions.Dialogs;
using ModernWpf.Controls;
using System.Linq;

namespace QuariZo.Services.Messages
{
    public class MsgDialogsService(ILocProv loc, IDialogManager dialogManager) : IMsgDialog
    {
        private readonly ILocProv _locProv = loc;
        private readonly IDialogManager _dialogManager = dialogManager;


        public async Task ShowErrorAsync(string title, string message, string btnText) => await _dialogManager.ShowErrorDialogAsync(title, message, btnText);

        /// <summary>
        /// Only the title is localized here; the caller still supplies the button text.
        /// </summary>
        public async Task ShowErrorAsync(string message, string btnText) => await ShowErrorAsync(_locProv.GetVal("MsgDialogs_Error"), message, btnText);

        public async Task ShowErrorAsync(string message) => await ShowErrorAsync(_locProv.GetVal("MsgDialogs_Error"), message, _locProv.GetVal("MsgDialogs_Understood"));

        public async Task ShowInfoAsync(string title, string message, string btnText) => await _dialogManager.ShowInfoDialogAsync(title, message, btnText);

        public async Task ShowInfoAsync(string message, string btnText) => await ShowInfoAsync(_locProv.GetVal("MsgDialogsService_Info"), message, btnText);

        public async Task ShowInfoAsync(string message) => await ShowInfoAsync(_locProv.GetVal("MsgDialogsService_Info"), message, _locProv.GetVal("MsgDialogs_Understood"));

        /// <summary>
        /// The boolean is whatever the dialog manager returns for the pressed button; the
        /// one-argument overload below fills in localized Yes and No texts.
        /// </summary>
        public async Task<bool> ShowQuestionAsync(string title, string message, string btnPositiveText, string btnNegativeText) => await _dialogManager.ShowQuestionDialogAsync(title, message, btnPositiveText, btnNegativeText);

        public async Task<bool> ShowQuestionAsync(string message, string btnPositiveText, string btnNegativeText) => await ShowQuestionAsync(_locProv.GetVal("MsgDialogsService_Question"), message, btnPositiveText, btnNegativeText);

        public async Task<bool> ShowQuestionAsync(string message) => await ShowQuestionAsync(_locProv.GetVal("MsgDialogsService_Question"), message, _locProv.GetVal("MsgDialogsService_Yes"), _locProv.GetVal("MsgDialogsService_No"));

        public void HideWaitDialog() => _dialogManager.HideWaitDialog();

        public Task ShowWaitDialogAsync(string title, string message) => _dialogManager.ShowWaitDialogAsync(title, message);

        public async Task ShowWaitDialogAsync(string message) => await ShowWaitDialogAsync(_locProv.GetVal("MsgDialogsService_WaitPlease"), message);

        /// <summary>
        /// Unlike ShowWaitDialogAsync, this variant always uses the localized wait title, and it
        /// passes on the IDisposable that the dialog manager returns.
        /// </summary>
        public async Task<IDisposable> ShowDisposableWaitDialogAsync(string message) => await _dialogManager.ShowDisposableWaitDialogAsync(_locProv.GetVal("MsgDialogsService_WaitPlease"), message);

        /// <summary>
        /// Returns whether the user cancelled along with the chosen card, or null for the card when
        /// none was returned.
        /// </summary>
        public async Task<(bool Canceled, CardProvider? SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards, string headerText, string subHeaderText, string selectButtonText, string cancelButtonText)
        {
            //Create view model
            var dialogViewModel = new SelectCardViewModel()
            {
                HeaderText = headerText,
                SubHeaderText = subHeaderText,
                ReaderColumnHeader = _locProv.GetVal("SelectCardDialog_ReaderName"),
                CardNameColumnHeader = _locProv.GetVal("SelectCardDialog_CardName"),
                CardNumberColumnHeader = _locProv.GetVal("SelectCardDialog_CardNumber"),
                SelectButtonText = selectButtonText,
                CancelButtonText = cancelButtonText
            };
            //Set cards to select from
            dialogViewModel.CardsToSelectFrom = [.. availableCards.Select(x => (DisplayCardProvider) x)];

            //Create dialog
            var customDialog = new ContentDialog()
            {
                ContentMaxWidth = 750
            };

            //Create view
            var dialogWithContent = new SelectCardView(customDialog, dialogViewModel)
            {
                DataContext = dialogViewModel
            };
            // The dialog and the view refer to each other: the view gets the dialog through its
            // constructor, and the dialog gets the view as its content. Both links are set before
            // the dialog is shown.
            customDialog.Content = dialogWithContent;

            //Show dialog
            return await _dialogManager.ShowCustomDialogWithOutputAsync(dialogWithContent);
        }


        /// <summary>
        /// The header, sub-header, select and cancel texts all come from resource keys, and the
        /// card list is passed through unchanged to the full overload.
        /// </summary>
        public Task<(bool Canceled, CardProvider? SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards)
        {
            return ShowSelectCardDialogAsync(availableCards,
                _locProv.GetVal("SelectCardDialog_SelectSmartCard"),
                _locProv.GetVal("SelectCardDialogSelectSmartCard2"),
                _locProv.GetVal("SELECT"),
                _locProv.GetVal("CANCEL"));
        }

        /// <summary>
        /// Unlike the card selector, this method does not set the view model as DataContext and
        /// reads no result back. The returned task is the dialog manager's own task.
        /// </summary>
        public Task ShowChangeAppEnvironmentDialogAsync(NCConfigModel config)
        {
            //Create dialog
            var customDialog = new ContentDialog()
            {
                ContentMaxWidth = 750
            };

            //Create view
            var dataView = new ChangeAppEnvironmentViewModel(config);
            var dialogWithContent = new ChangeAppEnvironmentView(customDialog, dataView);
            customDialog.Content = dialogWithContent;

            //Show dialog
            return _dialogManager.ShowCustomDialogAsync(dialogWithContent);
        }
    }
}
