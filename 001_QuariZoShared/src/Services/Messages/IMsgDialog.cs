/*
 * Async user dialogs for info, errors, yes/no questions, wait indicators, card selection and
 * changing the app environment. Each family has overloads that take fewer texts, and the
 * implementation then supplies the missing title or button labels. Wait dialogs come in two forms:
 * one paired with HideWaitDialog, and one that closes when its returned object is disposed. The
 * card picker returns a tuple, so callers should check Canceled before they use SelectedCard.
 */
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Configuration;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuariZo.Shared.Services.Messages
{
    public interface IMsgDialog
    {
        /*************************
         * Info
         */
        Task ShowInfoAsync(string title, string message, string btnText);

        Task ShowInfoAsync(string message, string btnText);

        Task ShowInfoAsync(string message);

        /*************************
         * Error
         */
        Task ShowErrorAsync(string title, string message, string btnText);

        Task ShowErrorAsync(string message, string btnText);

        Task ShowErrorAsync(string message);

        /*************************
         * Question
         */
        Task<bool> ShowQuestionAsync(string title, string message, string btnPositiveText, string btnNegativeText);

        Task<bool> ShowQuestionAsync(string message, string btnPositiveText, string btnNegativeText);

        /// <summary>
        /// Only the message is given; the implementation supplies the positive and negative button
        /// texts.
        /// </summary>
        Task<bool> ShowQuestionAsync(string message);

        /*************************
         * Wait dialog
         */
        Task ShowWaitDialogAsync(string title, string message);

        Task ShowWaitDialogAsync(string message);

        /// <summary>
        /// A wait dialog that closes when the result is disposed.
        /// </summary>
        Task<IDisposable> ShowDisposableWaitDialogAsync(string message);

        /// <summary>
        /// Closes a wait dialog opened with ShowWaitDialogAsync; the disposable variant does not
        /// need it.
        /// </summary>
        void HideWaitDialog();

        /*************************
         * Select card
         */
        Task<(bool Canceled, CardProvider SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards);

        /// <summary>
        /// Same picker as the one-argument overload, but with caller-supplied header, sub-header
        /// and button texts.
        /// </summary>
        Task<(bool Canceled, CardProvider SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards, string headerText,
            string subHeaderText, string selectButtonText, string cancelButtonText);

        /// <summary>
        /// Receives the current NCConfigModel so the dialog can offer a switch to another
        /// environment.
        /// </summary>
        Task ShowChangeAppEnvironmentDialogAsync(NCConfigModel config);
    }
}
