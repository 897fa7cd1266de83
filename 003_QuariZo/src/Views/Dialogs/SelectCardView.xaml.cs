/*
 * Code-behind for a card-selection view shown inside a ModernWpf ContentDialog. ShowAsync opens
 * the dialog, and once a button handler records a result and hides it, returns that result as a
 * cancelled flag and the chosen card provider.
 */
using QuariZo.ViewModels.Dialogs;
using ICA.NET.ICAPKI2.Models;
using ICAFluentUINet.Abstractions.Dialogs;
using ModernWpf.Controls;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QuariZo.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectCardView.xaml
    /// </summary>
    public partial class SelectCardView : UserControl, ICustomContentDialogWithOutput<(bool isCancelled, CardProvider cardRef)>
    {
        ContentDialog _cd;
        SelectCardViewModel _vm;

        (bool isCancelled, CardProvider cardRef) _result;

        public SelectCardView(ContentDialog cd, SelectCardViewModel vm)
        {
            InitializeComponent();
            _cd = cd;
            _vm = vm;
        }

        /// <summary>
        /// If the dialog closes without either button, _result keeps its default of false and null.
        /// </summary>
        public async Task<(bool isCancelled, CardProvider cardRef)> ShowAsync()
        {
            await _cd.ShowAsync();
            return _result;
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also clears the view model's selection and reports no card.
            _vm.SelectedItem = null;
            _result = (true, null);
            _cd.Hide();
        }

        private void select_Click(object sender, RoutedEventArgs e)
        {
            // An item must be selected, since SelectedItem is dereferenced. The result is stored
            // before Hide, so ShowAsync returns it.
            _result = (false, _vm.SelectedItem.CardRef);
            _cd.Hide();
        }
    }
}
