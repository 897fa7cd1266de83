/*
 * Shows short snack messages, optionally with a button that runs an action; duration defaults to
 * 6000, and IndefiniteDuration is -1.
 */
using System;

namespace QuariZo.Shared.Services.Messages
{
    public interface ISnackBarService
    {
        public const double DefaultDuration = 6000;

        public const double IndefiniteDuration = -1;

        void ShowDefaultSnack(string message, double duration = DefaultDuration);

        void ShowSnackCustomBtn(string message, string btnText, Action btnAction, double duration = DefaultDuration);
    }
}
