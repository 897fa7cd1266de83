/*
 * Wraps a CardProvider for display in a card list and adds a bindable selection flag. The implicit
 * conversion from CardProvider copies reader and card names, groups the card number into blocks of
 * four characters, and keeps the source card in CardRef.
 */
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using System.Linq;
using System.Text;

namespace QuariZo.ViewModels.Dialogs;

public class DisplayCardProvider : ObservableObject
{
    private bool _isSelected;

    public DisplayCardProvider(string readerName, string cardName, string cardNumber, CardProvider cardRef) 
    { 
        ReaderName = readerName;
        CardName = cardName;
        CardNumber = cardNumber;
        CardRef= cardRef;
    }

    public string ReaderName { get; set; }
    public string CardName { get; set; }
    public string CardNumber { get; set; }

    public CardProvider CardRef { get; set; }

    public bool IsSelected
    {
        get { return _isSelected; }
        set { SetProperty(ref _isSelected, value); }
    }


    public static implicit operator DisplayCardProvider(CardProvider card)
    {
        //since cards are with 16-18 digits, 4 is average number of spaces to be used.
        var sb = new StringBuilder(card.CardNumber.Length + 4);

        // The counter starts at 1 so the space follows each fourth character. For example,
        // "1234567890123456" becomes "1234 5678 9012 3456 ", with a trailing space whenever the
        // length is a multiple of four.
        int digitsCounter = 1;

        foreach (var digit in card.CardNumber)
        {
            sb.Append(digit);

            if (digitsCounter == 4)
            {
                sb.Append(' ');
                digitsCounter = 0;
            }

            digitsCounter++;

        }

        // CardRef keeps the unformatted original, so the caller can recover the real card from a
        // selected row.
        return new DisplayCardProvider(card.ReaderName, card.CardName, sb.ToString(), card);
    }
}
