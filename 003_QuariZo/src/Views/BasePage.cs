/*
 * Base class for pages shown in a navigation frame: when a navigation passes extra data, that
 * object becomes the page's DataContext.
 */
using QuariZo.ViewModels;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ModernWpf.Controls;
using ModernWpf.Media.Animation;
using System.Windows;
using System.Windows.Navigation;

namespace QuariZo.Views
{
    public class BasePage : Page
    {
        public virtual string PageTitle { get; private set; }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // With no extra data, the DataContext already set on the page is kept.
            if (e?.ExtraData != null)
            {
                DataContext = e.ExtraData;
            }
            base.OnNavigatedTo(e);
        }
    }
}
