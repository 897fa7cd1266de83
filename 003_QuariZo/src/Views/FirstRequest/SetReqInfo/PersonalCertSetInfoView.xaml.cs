/*
 * Code-behind for a WPF page that passes text box and combo box edits to a PersonalCertSetInfoVM
 * view model. The text and selection handlers read the bound property path from the control's
 * binding and pass it to TryApplyRules. Some combo handlers then ask the view model to refresh
 * dependent data, such as type lists or organisation ids. The keyboard and mouse-wheel handlers
 * treat a first item with a blank ShortName as an empty placeholder and step over it or back to
 * it. Validation is switched on only once the page has loaded.
 */
using QuariZo.Shared.Models.Other;
using QuariZo.ViewModels.FirstRequest.SetReqInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;


namespace QuariZo.Views.FirstRequest.SetReqInfo
{
    /// <summary>
    /// Interaction logic for PersonalCertSetInfoView.xaml
    /// </summary>
    public partial class PersonalCertSetInfoView : BasePage
    {
        public PersonalCertSetInfoView()
        {
            InitializeComponent();
        }

        private void tbFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (DataContext is not PersonalCertSetInfoVM vm) { return; }
            if (sender is TextBox tb)
            {
                // The binding path names the view-model property that changed, so the Text
                // property must be data-bound for this lookup to succeed.
                string sourceUpdated = tb.GetBindingExpression(TextBox.TextProperty).ParentBinding.Path.Path;
                vm.TryApplyRules(sourceUpdated);
            }
        }

        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is not PersonalCertSetInfoVM vm) { return; }

            if (sender is ComboBox cb)
            {
                // A cleared selection runs no rules. This also ends the nested call raised when
                // the placeholder reset below sets the index to -1.
                if (cb.SelectedIndex == -1)
                {
                    return;
                }

                if (cb.SelectedValue is string val)
                {
                    // An empty-string value marks the blank placeholder, so choosing it clears the
                    // selection. The outer call still goes on to apply the rules for that
                    // property.
                    if(val == "")
                    {
                        cb.SelectedIndex = -1;
                    }
                }

                string sourceUpdated = cb.GetBindingExpression(Selector.SelectedValueProperty).ParentBinding.Path.Path;
                vm.TryApplyRules(sourceUpdated);
            }
        }
        

        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the first-name box before validation is enabled on the view model.
            TbFirstName.Focus();
            if (DataContext is PersonalCertSetInfoVM vm)
            {
                vm.EnableValidation();
            }
        }

        private void cbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rules for the country run first, and then the view model rebuilds the type lists
            // that depend on it.
            cb_SelectionChanged(sender, e);
            (this.DataContext as PersonalCertSetInfoVM)?.InitSkSnTypes();
        }

        private void cbSnType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cb_SelectionChanged(sender, e);
            (this.DataContext as PersonalCertSetInfoVM)?.InitSKSn2Type();
        }

        private void cbOrgNameSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cb_SelectionChanged(sender, e);
            (this.DataContext as PersonalCertSetInfoVM)?.TrySetOrgIdValFromOrgNames();
        }

        private void cbMandateOrrgSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cb_SelectionChanged(sender, e);
            (this.DataContext as PersonalCertSetInfoVM)?.TrySetMandantOrgIdValFromMandantOrgNames();
        }

        private void cbKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (sender is not ComboBox cb)
                    return;

                if (e.Key != Key.Down)
                    return;
                
                // Down arrow on an empty combo box selects the first real entry. That is index 1
                // when item 0 has a blank ShortName, otherwise index 0. An empty ItemsSource makes
                // First throw, and the catch swallows it, leaving the selection unchanged.
                if (cb.SelectedIndex == -1 && string.IsNullOrWhiteSpace(cb.Text))
                {
                    if (cb.ItemsSource is ICollection<CbItemSource> src && string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                    {
                        cb.SelectedIndex = 1;
                    }

                    else
                    {
                        cb.SelectedIndex = 0;
                    }
                    // Marking the key handled stops the ComboBox's own Down-arrow handling from
                    // moving the selection a second time.
                    e.Handled = true;
                }
            }
            catch (Exception) { }

        }

        private void cbPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (sender is not ComboBox cb)
                    return;

                // Wheel up (positive Delta) at index 0 clears the selection when item 0 is the
                // placeholder. Wheel down from no selection jumps to index 1, skipping the
                // placeholder. Either way the event is handled, so the wheel does nothing there
                // even without a placeholder.
                if (e.Delta > 0 && cb.SelectedIndex == 0)
                {
                    if (cb.ItemsSource is ICollection<CbItemSource> src)
                    {
                        if (string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                        {
                            cb.SelectedIndex = -1;
                        }
                    }
                    e.Handled = true;
                }

                else if (e.Delta < 0 && cb.SelectedIndex == -1)
                {
                    if (cb.ItemsSource is ICollection<CbItemSource> src)
                    {
                        if (string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                        {
                            cb.SelectedIndex = 1;
                        }
                    }
                    e.Handled = true;
                }
            }
            catch (Exception) { }
        }

        private void Tb_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is not TextBox tb)
                return;
            if (string.IsNullOrWhiteSpace(tb.Text))
                return;
            // Only non-blank text is trimmed, and whitespace-only text is left as typed. The caret
            // is then moved to the end of the shortened text.
            tb.Text = tb.Text.Trim();
            tb.CaretIndex = tb.Text.Length;
        }

        private void CbEmailIsRequired_Checked(object sender, RoutedEventArgs e)
        {
            // Only the Checked event reaches this handler, which asks the view model to reapply
            // its email-required rules.
            if(this.DataContext is PersonalCertSetInfoVM vm)
            {
                vm?.TryApplyEmailIsRequiredRules();
            }
        }
    }
}
