/*
 * Shows one saved order, reading its data context on load from the order that OpenShowOrder sets
 * just before opening the window.
 */
using System.Windows;

namespace PizzaService.View
{
		/// <summary>
		/// Interaction logic for ShowOrderWindow.xaml
		/// </summary>
		public partial class ShowOrderWindow : Window
		{
				public ShowOrderWindow ()
				{
						InitializeComponent ();
						Loaded += ShowOrderWindow_Loaded;
				}

				private void ShowOrderWindow_Loaded (object sender, RoutedEventArgs e)
				{
						DataContext = App.Controller.ShowOrderViewModel;
				}
		}
}
