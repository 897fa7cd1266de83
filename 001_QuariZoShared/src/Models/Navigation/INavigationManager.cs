/*
 * Contract for page navigation keyed by PageNames. SetUc switches to a page and can push the
 * current page onto history or clear the history. GoBack and CanGoBack work on that history.
 * Overloads that take an IServiceProvider receive a provider to use. OnNavigatingBackwards raises
 * the argument-less NavigatingBackwards event.
 */
using System;

namespace QuariZo.Shared.Models.Navigation
{
    public interface INavigationManager
    {
        bool CanGoBack { get; }
        void SetUc(PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false);
        void SetUc(IServiceProvider serviceProvider, PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false);
        void GoBack();
        object GetViewModel(PageNames pageName);
        object GetViewModel(IServiceProvider serviceProvider, PageNames pageName);

        event NavigatingDelegate NavigatingBackwards;
        void OnNavigatingBackwards();
    }

    public delegate void NavigatingDelegate();
}
