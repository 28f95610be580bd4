/*
 * Main window code-behind that passes menu and button clicks to the shared App.Controller and
 * filters its customer and order lists. On load it hides itself, binds to the controller's main
 * view model and shows a login window, and it reappears only when that window closes. The
 * controller does the work; this window only switches tabs and sets list filters.
 */
using PizzaService.Controller;
using PizzaService.Entities;
using PizzaService.Events;
using PizzaService.View;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PizzaService
{
		/// <summary>
		/// Interaction logic for MainWindow.xaml
		/// </summary>
		public partial class MainWindow : Window
		{
				public MainWindow ()
				{
						InitializeComponent ();
						Loaded += MainWindow_Loaded;
				}

				private void MainWindow_Loaded (object sender, RoutedEventArgs e)
				{
						this.Hide ();
						// Errors the controller reports through ExceptionEv are shown to the user
						// as a plain message box.
						App.Controller.ExceptionEv += Controller_ExceptionEv;
						DataContext = App.Controller.MainViewModel;
						LoginWindow loginWindow = new LoginWindow ();
						loginWindow.Show ();
						// Show returns at once, so the handler is attached while the login window
						// is still open and still catches its closing.
						loginWindow.Closed += loginWindow_Closed;
				}

				private void loginWindow_Closed (object sender, EventArgs e)
				{
						this.Show ();
						this.Activate ();
				}

				private void Controller_ExceptionEv (object sender, ExceptionEvent e)
				{
						MessageBox.Show (e.ExceptionText);
				}

				private void MenuItemLogin_Click (object sender, RoutedEventArgs e)
				{
						// Unlike the login at startup, this one is not tied to showing the main
						// window, which stays visible.
						Window loginWindow = new LoginWindow ();
						loginWindow.Show ();
				}

				private void MenuItemExit_Click (object sender, RoutedEventArgs e)
				{
						this.Close ();
				}

				private void MenuItemLogout_Click (object sender, RoutedEventArgs e)
				{
						App.Controller.Logout ();
				}

				private void customers_MouseDoubleClick_1 (object sender, MouseButtonEventArgs e)
				{
						if (customers.SelectedItem != null) {
								Kunde kunde = (Kunde)customers.SelectedItem;
								// The customer is looked up in MainViewModel.Kunden by ID rather
								// than passed as the selected object; First throws
								// InvalidOperationException if no customer has that ID.
								App.Controller.OpenEditCustomers (App.Controller.MainViewModel.Kunden.First (p => p.ID == kunde.ID));
						}
				}

				private void Window_Closed_1 (object sender, EventArgs e)
				{
						// Shutdown ends the application even while other windows, such as an edit
						// window, are still open.
						Application.Current.Shutdown ();
				}

				private void BtnNewCustomer_Click (object sender, RoutedEventArgs e)
				{
						App.Controller.CreateNewCustomer ();
				}

				private void BtnDeleteCustomer_Click (object sender, RoutedEventArgs e)
				{
						if (customers.SelectedItem != null) {
								App.Controller.DeleteCustomer ((Kunde)customers.SelectedItem);
						}
				}

				private void ListViewBtnClicked (object sender, RoutedEventArgs e)
				{
						// Clicks arrive as routed events from anywhere inside the list; only those
						// that started on a Button act, and the button's DataContext is the entry
						// of its row.
						if (e.OriginalSource is Button) {
								Button btn = (e.OriginalSource as Button);
								App.Controller.OpenEditFood (btn.DataContext, btn.Name);
						}
				}

				private void RemoveFood_Click (object sender, RoutedEventArgs e)
				{
						if (e.OriginalSource is Button) {
								Button btn = (e.OriginalSource as Button);
								App.Controller.RemoveFood (btn.DataContext);
						}
				}

				private void BtnAssignToOrder_Click_1 (object sender, RoutedEventArgs e)
				{
						if (customers.SelectedItem != null) {
								App.Controller.AssignCustomerToOrder ((Kunde)customers.SelectedItem);
								// Index 0 is the order tab and 1 the customer tab, so these
								// numbers must follow the tab order in the XAML.
								MainTabControl.SelectedIndex = 0;
						}
				}

				private void BtnChooseCustomer_Click_1 (object sender, RoutedEventArgs e)
				{
						MainTabControl.SelectedIndex = 1;
				}

				private void BtnResetOrder_Click_1 (object sender, RoutedEventArgs e)
				{
						App.Controller.ResetOrder ();
				}

				private void BtnCompleteOrder_Click_1 (object sender, RoutedEventArgs e)
				{
						App.Controller.CompleteOrder ();
				}

				private void BtnUnChooseCustomer_Click_1 (object sender, RoutedEventArgs e)
				{
						App.Controller.UnassignCustomerFromOrder ();
				}

				private void orders_MouseDoubleClick_1 (object sender, MouseButtonEventArgs e)
				{
						if (orders.SelectedItem != null) {
								// The as cast yields null for an item that is not a Bestellung,
								// and that null is passed on.
								App.Controller.OpenShowOrder (orders.SelectedItem as Bestellung);
						}
				}

				/// <summary>
				/// Narrows the customer list to the customers whose Name or Vorname holds the text.
				/// </summary>
				private void TxtCustomerSearchBox_TextChanged (object sender, TextChangedEventArgs e)
				{
						string text = TxtCustomerSearchBox.Text;
						// Assigning a new predicate makes the view run it again over every
						// customer; with the text ann, a customer whose Name is Hermann stays
						// listed.
						customers.Items.Filter = kunde => matchesCustomer ((Kunde)kunde, text);
				}

				/// <summary>
				/// Narrows the order history to the orders whose customer's Name or Vorname holds the text.
				/// </summary>
				private void TxtOrderHistorySearch_TextChanged (object sender, TextChangedEventArgs e)
				{
						string text = TxtOrderHistorySearch.Text;
						orders.Items.Filter = bestellung => matchesCustomer (((Bestellung)bestellung).Kunde, text);
				}

				/// <summary>
				/// Ignores case; an empty text matches every customer.
				/// </summary>
				private static bool matchesCustomer (Kunde kunde, string text)
				{
						// Ordinal match that ignores case, so the text MEI matches the Vorname
						// Meike; Vorname is tested only when Name does not match.
						return kunde.Name.IndexOf (text, StringComparison.OrdinalIgnoreCase) >= 0
								|| kunde.Vorname.IndexOf (text, StringComparison.OrdinalIgnoreCase) >= 0;
				}
		}
}
