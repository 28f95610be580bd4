/*
 * Customer edit dialog bound to the controller's EditKundeViewModel. OK saves through the
 * controller and closes; Cancel closes without a save call.
 */
using PizzaService.Entities;
using System.Windows;
using System.Windows.Controls;

namespace PizzaService.View
{
		/// <summary>
		/// Interaction logic for EditCustomerWindow.xaml
		/// </summary>
		public partial class EditCustomerWindow : Window
		{
				/// <summary>
				/// Chooses SaveNewCustomer over SaveCustomer; it stays false when the parameterless
				/// constructor is used.
				/// </summary>
				private bool m_NewCustomer;

				public EditCustomerWindow ()
				{
						InitializeComponent ();
						Loaded += EditCustomerWindow_Loaded;
				}

				public EditCustomerWindow (bool newCustomer)
				{
						InitializeComponent ();
						Loaded += EditCustomerWindow_Loaded;
						m_NewCustomer = newCustomer;
				}

				private void EditCustomerWindow_Loaded (object sender, RoutedEventArgs e)
				{
						// Read at load time, so the controller must have filled EditKundeViewModel
						// before the window is shown.
						DataContext = App.Controller.EditKundeViewModel;
				}

				private void BtnOk_Click_1 (object sender, RoutedEventArgs e)
				{
						if (m_NewCustomer) {
								App.Controller.SaveNewCustomer ();
						} else {
								App.Controller.SaveCustomer ();
						}
						this.Close ();
				}

				private void BtnCancel_Click_1 (object sender, RoutedEventArgs e)
				{
						this.Close ();
				}
		}
}
