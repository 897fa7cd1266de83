/*
 * Code-behind for a dialog page built on BasePage; its constructor only loads the XAML layout.
 */
using QuariZo.Models;
using QuariZo.ViewModels;
using ModernWpf.Controls;
using System.Windows;
using System.Windows.Controls;

namespace QuariZo.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SendLogView.xaml
    /// </summary>
    public partial class SendLogView : BasePage
    {
        public SendLogView()
        {
            // Named XAML controls stay null until this call creates them.
            InitializeComponent();
        }
    }
}
