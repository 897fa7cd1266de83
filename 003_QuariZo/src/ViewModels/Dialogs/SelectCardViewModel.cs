/*
 * Backs a card selection dialog. It holds the localized header, column and button texts, the list
 * of DisplayCardProvider rows and the current selection. The SelectedItem setter keeps each row's
 * IsSelected flag in step with the single selection. It also notifies CanSelectCard, which is true
 * only while a row is chosen.
 */
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using System.Collections.ObjectModel;

namespace QuariZo.ViewModels.Dialogs;

public class SelectCardViewModel : ObservableObject
{
    private string _headerText;

    public string HeaderText
    {
        get { return _headerText; }
        set { SetProperty(ref _headerText, value); }
    }
    private string _subHeaderText;

    public string SubHeaderText
    {
        get { return _subHeaderText; }
        set { SetProperty(ref _subHeaderText, value); }
    }
    private string _readerColumnHeader;

    public string ReaderColumnHeader
    {
        get { return _readerColumnHeader; }
        set { SetProperty(ref _readerColumnHeader, value); }
    }
    private string _cardNameColumnHeader;

    public string CardNameColumnHeader
    {
        get { return _cardNameColumnHeader; }
        set { SetProperty(ref _cardNameColumnHeader, value); }
    }
    private string _cardNumberColumnHeader;

    public string CardNumberColumnHeader
    {
        get { return _cardNumberColumnHeader; }
        set { SetProperty(ref _cardNumberColumnHeader, value); }
    }
    private string _selectButtonText;

    public string SelectButtonText
    {
        get { return _selectButtonText; }
        set { SetProperty(ref _selectButtonText, value); }
    }
    private string _cancelButtonText;

    public string CancelButtonText
    {
        get { return _cancelButtonText; }
        set { SetProperty(ref _cancelButtonText, value); }
    }

    private DisplayCardProvider _selectedItem;
    public DisplayCardProvider SelectedItem
    {
        get { return _selectedItem; }
        set {

            // Clearing the old row's flag before marking the new one means at most one row is
            // flagged through this setter. Setting null just clears the previous row.
            if (_selectedItem != null)
            {
                _selectedItem.IsSelected = false;
            }

            if (value != null)
            {
                value.IsSelected = true;
            }
            // The flags are updated before the notification, so bindings that react to
            // SelectedItem already see the row states.
            SetProperty(ref _selectedItem, value);
            // CanSelectCard is computed and has no backing field, so its change must be raised
            // here by hand.
            OnPropertyChanged("CanSelectCard");   
        }
    }
    private ObservableCollection<DisplayCardProvider> _cardsToSelectFrom;

    /// <summary>
    /// Replacing the collection does not reset SelectedItem, which can still point at a row from
    /// the previous list.
    /// </summary>
    public ObservableCollection<DisplayCardProvider> CardsToSelectFrom
    {
        get { return _cardsToSelectFrom; }
        set { SetProperty(ref _cardsToSelectFrom, value); }
    }

    /// <summary>
    /// Returns true only while SelectedItem is not null.
    /// </summary>
    public bool CanSelectCard { get => SelectedItem != null; }
}
