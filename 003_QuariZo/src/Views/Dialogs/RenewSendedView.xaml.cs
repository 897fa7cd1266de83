/*
 * Shows a request id inside a ContentDialog supplied by the caller, lets the user copy it to the
 * clipboard, and closes the dialog from a button.
 */
using ModernWpf.Controls;
using System.Windows;
using System.Windows.Controls;

namespace QuariZo.Views.Dialogs
{
    public partial class RenewSendedView : UserControl
    {
        private readonly ContentDialog _cd;
        private readonly string _reqId;

        public RenewSendedView(ContentDialog cd, string reqId)
        {
            InitializeComponent();

            _cd = cd;
            _reqId = reqId;
            tbReqId.Text = _reqId;
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(_reqId);
            // Nothing here collapses the copied indicator again, so it stays visible after the
            // first copy.
            dpCopied.Visibility = Visibility.Visible;
        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            _cd.Hide();
        }
    }
}
