/*
 * Code-behind for a WPF page that passes UI events to its SetKeyInfoVM view model and does nothing
 * when the DataContext is another type. On load it focuses the challenge password box and turns on
 * validation. Checkbox, key-usage and provider changes ask the view model to recompute. Text boxes
 * are trimmed when they lose focus.
 */
using System.Windows;
using System.Windows.Controls;
using QuariZo.ViewModels.FirstRequest;

namespace QuariZo.Views.FirstRequest {
    /// <summary>
    /// Interaction logic for SetKeyInfoView.xaml
    /// </summary>
    public partial class SetKeyInfoView : BasePage {
        public SetKeyInfoView() { InitializeComponent(); }

        private void BasePage_Loaded(object sender, RoutedEventArgs e) {
            TbChallengePwd?.Focus();
            if ( !(DataContext is SetKeyInfoVM vm) )
                return;
            vm.IsValidationEnabled = true;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e) {
            (DataContext as SetKeyInfoVM)?.EkuSettingChanged();
        }

        private void MasterKuChanged(object sender, RoutedEventArgs e) {
            (DataContext as SetKeyInfoVM)?.MasterKuChanged();
        }

        private void SlaveKuChanged(object sender, RoutedEventArgs e) {
            (DataContext as SetKeyInfoVM)?.SlaveKuChanged();
        }

        private void cbProviderName_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if ( !(DataContext is SetKeyInfoVM vm) )
                return;
            // A provider change re-runs both the master and the slave key-usage updates, in that
            // order.
            vm?.MasterKuChanged();
            vm?.SlaveKuChanged(); 
        }

        private void Tb_LostFocus(object sender, RoutedEventArgs e) {
            // Empty or whitespace-only text is left as it is, so "   " is not trimmed down to an
            // empty string.
            if ( !(sender is TextBox tb) || string.IsNullOrWhiteSpace(tb.Text) )
                return;
            tb.Text = tb.Text.Trim();
            // Setting Text can reset the caret, so it is placed after the last character.
            tb.CaretIndex = tb.Text.Length;
        }
    }
}
