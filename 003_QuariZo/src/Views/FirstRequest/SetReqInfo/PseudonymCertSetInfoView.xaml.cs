/*
 * Code-behind for a WPF page that collects the fields of a pseudonym certificate request. Text box
 * and combo box edits are passed to the view model's TryApplyRules under the binding path of the
 * changed control, so the view model rechecks that one field. Loading the page focuses the
 * common-name box and switches validation on. Country and first serial-type selections also make
 * the view model rebuild the dependent lists. Keyboard and mouse-wheel handlers treat a leading
 * item with a blank ShortName as an empty placeholder entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuariZo.Resources;
using QuariZo.ViewModels.FirstRequest.SetReqInfo;

namespace QuariZo.Views.FirstRequest.SetReqInfo;

/// <summary>
///     Interaction logic for PseudonymCertSetInfoView.xaml
/// </summary>
public partial class PseudonymCertSetInfoView : BasePage
{
    public PseudonymCertSetInfoView()
    {
        InitializeComponent();
    }

    private void tb_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (DataContext is not PseudonymCertSetInfoVM vm)
        {
            return;
        }

        TextBox? tb = sender as TextBox;
        if (tb != null)
        {
            // The rule key is the Text binding's path, so a box bound to "CommonName" sends
            // "CommonName" to the view model.
            string propertyName = (tb.GetBindingExpression(TextBox.TextProperty)
                    .ParentBinding.Path.Path);

            vm.TryApplyRules(propertyName);
        }
    }

    private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (DataContext is not PseudonymCertSetInfoVM vm)
        {
            return;
        }

        ComboBox? cb = sender as ComboBox;

        if (cb != null)
        {
            // An empty-string value while the box shows non-blank text counts as no selection, so
            // the index is reset to -1 before the rules run.
            if (cb.SelectedValue is string sVal && sVal == "" && !string.IsNullOrWhiteSpace(cb.Text))
            {
                cb.SelectedIndex = -1;
            }

            string propertyName = (cb.GetBindingExpression(ComboBox.SelectedValueProperty)
                    .ParentBinding.Path.Path);

            vm.TryApplyRules(propertyName);
        }
    }

    private void BasePage_Loaded(object sender, RoutedEventArgs e)
    {
        TbCommonName?.Focus();

        if (DataContext is PseudonymCertSetInfoVM vm)
        {
            // Validation is enabled here, after the page has loaded and the first field has focus.
            vm.EnableValidation();
        }
    }

    #region LoadingModels

    #region CbSkCountry

    private void cbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The shared handling runs first, so the country rules apply before the serial types are
        // rebuilt from the new country.
        cb_SelectionChanged(sender, e);

        if (DataContext is PseudonymCertSetInfoVM vm)
        {
            vm.InitSkSnTypes();
        }
    }

    #endregion

    #region CbSkSnValueType

    private void cbSnType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        cb_SelectionChanged(sender, e);

        if (DataContext is PseudonymCertSetInfoVM vm)
        {
            // The second serial-type list depends on the first, so it is rebuilt on every change
            // of the first.
            vm.InitSKSn2Type();
        }
    }

    #endregion

    #endregion

    #region OpenMenuCueBanner fix

    private void cbKeyDown(object sender, KeyEventArgs e)
    {
        try
        {
            if (sender is not ComboBox cb)
            {
                return;
            }

            if (e.Key != Key.Down)
            {
                return;
            }

            // Down on an empty combo box picks the first real entry: with items "", "A", "B" it
            // selects index 1 ("A"). Marking the key handled stops the default move from stepping
            // one item further.
            if (cb.SelectedIndex == -1 && string.IsNullOrWhiteSpace(cb.Text))
            {
                if (cb.ItemsSource is ICollection<QuariZo.Shared.Models.Other.CbItemSource> src)
                {
                    // If list first value has no name, select second value
                    if (string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                    {
                        cb.SelectedIndex = 1;
                        e.Handled = true;
                        return;
                    }
                }

                // Else, select first value
                cb.SelectedIndex = 0;

                e.Handled = true;
            }
        }
        catch (Exception ex)
        {
            // ignored
        }
    }

    /// <summary>
    ///     Ignore mouse wheel events for a cueBanner empty combobox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cbPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        try
        {
            if (sender is not ComboBox cb)
            {
                return;
            }

            // Scroll up
            if (e.Delta > 0 && cb.SelectedIndex == 0)
            {
                if (cb.ItemsSource is ICollection<QuariZo.Shared.Models.Other.CbItemSource> src)
                {
                    // If list first value has no name, clear the selection
                    if (string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                    {
                        cb.SelectedIndex = -1;
                    }
                }

                e.Handled = true;
            }
            // Scroll down
            else if (e.Delta < 0 && cb.SelectedIndex == -1)
            {
                if (cb.ItemsSource is ICollection<QuariZo.Shared.Models.Other.CbItemSource> src)
                {
                    // If list first value has no name, skip it
                    if (string.IsNullOrWhiteSpace(src?.First()?.ShortName))
                    {
                        cb.SelectedIndex = 1;
                    }
                }

                e.Handled = true;
            }
        }
        catch (Exception ex)
        {
            // ignored
        }
    }

    #endregion

    private void Tb_LostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox tb)
        {
            return;
        }

        // Blank text is left unchanged.
        if (string.IsNullOrWhiteSpace(tb.Text))
        {
            return;
        }

        tb.Text = tb.Text.Trim();
        // After trimming, the caret is put after the last character so typing continues at the
        // end.
        tb.CaretIndex = tb.Text.Length;
    }
}
