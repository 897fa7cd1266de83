/*
 * Page for creating a renewal request that runs its view model's async load when the page loads
 * and disposes that view model when the page unloads.
 */
using QuariZo.ViewModels;
using QuariZo.ViewModels.Renewal;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuariZo.Views.Renewal
{
   public partial class CreateRequestView : BasePage
   {
      public CreateRequestView()
      {
         InitializeComponent();
         Loaded += CreateRequestView_Loaded;
      }

      /// <summary>
      /// Because this handler is async void, any exception from OnLoadedAsync is not returned to a
      /// caller.
      /// </summary>
      private async void CreateRequestView_Loaded(object sender, RoutedEventArgs e)
      {
         if (DataContext is not CreateRequestVM vm)
         {
            return;
         }
         await vm.OnLoadedAsync();
      }

      /// <summary>
      /// Disposes the view model on unload, so the page should not be reused with the same view
      /// model afterward.
      /// </summary>
      private void BasePage_Unloaded(object sender, RoutedEventArgs e)
      {
         if (DataContext is not CreateRequestVM vm)
         {
            return;
         }
         vm.Dispose();
      }
   }
}
