/*
 * Ties the summary page's lifetime to its SummaryReqInfoVM: loading awaits the view model's async
 * page-load routine, and unloading disposes it.
 */
using System.Windows;
using QuariZo.ViewModels.FirstRequest;

namespace QuariZo.Views.FirstRequest;
/// <summary>
/// Interaction logic for SummaryReqInfoView.xaml
/// </summary>
public partial class SummaryReqInfoView : BasePage {
    public SummaryReqInfoView() { InitializeComponent(); }

    /// <summary>
    /// The event signature forces async void, so exceptions from OnPageLoadedAsync go to the
    /// dispatcher, not to a caller.
    /// </summary>
    private async void BasePage_Loaded(object sender, RoutedEventArgs e) {
        if ( !(DataContext is SummaryReqInfoVM vm) )
            return;
        await vm.OnPageLoadedAsync();
    }

    private void BasePage_Unloaded(object sender, RoutedEventArgs e) {
        if ( !(DataContext is SummaryReqInfoVM vm) )
            return;
        //https://stackoverflow.com/questions/1953275/when-is-dispose-called-due-to-all-references-being-out-of-scope-or-only-when-ex
        vm?.Dispose();
    }
}
