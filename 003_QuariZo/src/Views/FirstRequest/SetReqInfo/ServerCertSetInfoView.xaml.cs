/*
 * Code-behind for a WPF page that passes each text box and combo box edit to its
 * ServerCertSetInfoVM view model, naming the edited property by its binding path so the view model
 * can check the rules for it. On load, it focuses the common-name box and turns on validation.
 * Combo boxes treat a first item with a blank ShortName as a placeholder when the arrow keys or
 * mouse wheel are used. Text boxes are trimmed when they lose focus.
 */
using QuariZo.ViewModels.FirstRequest.SetReqInfo;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using QuariZo.Shared.Models.Other;
using System.Linq;
using log4net;

namespace QuariZo.Views.FirstRequest.SetReqInfo;
public partial class ServerCertSetInfoView : BasePage
{
	public ServerCertSetInfoView() : base()
	{
		InitializeComponent();
	}
	private void tb_TextChanged(object sender, TextChangedEventArgs e)
	{
		if (DataContext is not ServerCertSetInfoVM vm)
		{
			return;
		}
		if (sender is TextBox tbSender)
		{
			// The path of the Text binding names the view model property that was edited.
			var path = tbSender.GetBindingExpression(TextBox.TextProperty).ParentBinding.Path.Path;
			vm.TryApplyRules(path);
		}
	}
	private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (DataContext is not ServerCertSetInfoVM vm)
		{
			return;
		}
		if (sender is ComboBox tbSender)
		{
			// An empty-string value alongside visible text means the blank item is selected, so
			// the selection is cleared.
			if (tbSender.SelectedValue is string svStr && svStr == "" && !string.IsNullOrWhiteSpace(tbSender.Text))
			{
				tbSender.SelectedIndex = -1;
			}
			var path = tbSender.GetBindingExpression(Selector.SelectedValueProperty).ParentBinding.Path.Path;
			vm.TryApplyRules(path);
		}
	}
	private void BasePage_Loaded(object sender, System.Windows.RoutedEventArgs e)
	{
		TbCommonName.Focus();
		if (DataContext is ServerCertSetInfoVM vm)
		{
			vm.EnableValidation();
		}
	}
	private void cbKeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			if (sender is not ComboBox cb)
			{
				return;
			}
			// Vertical Arrow Down
			if (e.Key != Key.Down)
			{
				return;
			}
			// This only applies when nothing is selected and there is no text. Index 1 skips a
			// blank placeholder at index 0, and marking the key as handled stops the default move.
			if (cb.SelectedIndex == -1 && string.IsNullOrWhiteSpace(cb.Text))
			{
				if (cb.ItemsSource is ICollection<CbItemSource> items &&
						string.IsNullOrWhiteSpace(items?.First()?.ShortName))
				{
					cb.SelectedIndex = 1;
				}
				else
				{
					cb.SelectedIndex = 0;
				}
				e.Handled = true;
			}
		}
		catch(Exception) { }
	}
	private void cbPsdCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		// The shared rule check runs before the country-specific check.
		cb_SelectionChanged(sender, e);
		if (DataContext is not ServerCertSetInfoVM vm)
		{
			return;
		}
		vm?.CheckPsd2CountryValue();
	}
	private void cbPreviewMouseWheel(object sender, MouseWheelEventArgs e)
	{
		try
		{
			if (sender is not ComboBox cb)
			{
				return;
			}
			// Scrolling up from index 0 goes to -1 only when item 0 is the blank placeholder.
			// Scrolling down from -1 skips the placeholder and goes to index 1. Both cases block
			// the default wheel step.
			if (e.Delta > 0 && cb.SelectedIndex == 0)
			{
				if (cb.ItemsSource is ICollection<CbItemSource> items &&
						string.IsNullOrWhiteSpace(items?.First()?.ShortName))
				{
					cb.SelectedIndex = -1;
				}
				e.Handled = true;
			}
			else if (e.Delta < 0 && cb.SelectedIndex == -1)
			{
				if (cb.ItemsSource is ICollection<CbItemSource> items &&
						string.IsNullOrWhiteSpace(items?.First()?.ShortName))
				{
					cb.SelectedIndex = 1;
				}
				e.Handled = true;
			}
		}
		catch(Exception) { }

	}


	private void Tb_LostFocus(object sender, RoutedEventArgs e)
	{
		if (sender is not TextBox tb || string.IsNullOrWhiteSpace(tb.Text))
		{
			return;
		}
		tb.Text = tb.Text.Trim();
		// Setting Text moves the caret, so it is put back at the end.
		tb.CaretIndex = tb.Text.Length;
	}
}
