/*
 * Login dialog that builds a connection string from the bound view model and the password box,
 * then asks the controller to build its model with it. On success the window closes; on failure it
 * stays open with a message so the user can try again.
 */
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PizzaService.View
{
		/// <summary>
		/// Interaction logic for LoginWindow.xaml
		/// </summary>
		public partial class LoginWindow : Window
		{
				public LoginWindow ()
				{
						InitializeComponent ();
						Loaded += LoginWindow_Loaded;
				}

				private void LoginWindow_Loaded (object sender, RoutedEventArgs e)
				{
						DataContext = App.Controller.LoginWindowViewModel;
				}

				private void LoginBoxes_KeyDown (object sender, KeyEventArgs e)
				{
						if (e.Key == Key.Return) {
								e.Handled = true;
								// Return in any of the boxes runs the same path as the Login
								// button, and Handled stops further processing of the key.
								LoginButton_Click (new object (), new RoutedEventArgs ());
						}
				}

				private void LoginButton_Click (object sender, RoutedEventArgs e)
				{
						DbConnectionStringBuilder connectionBuilder = new DbConnectionStringBuilder ();
						connectionBuilder ["server"] = App.Controller.LoginWindowViewModel.Server;
						connectionBuilder ["User Id"] = App.Controller.LoginWindowViewModel.User;
						connectionBuilder ["database"] = App.Controller.LoginWindowViewModel.Database;
						// PasswordBox.Password is not a dependency property and cannot be bound,
						// so it is read here directly rather than from the view model.
						connectionBuilder ["password"] = this.PwdBox.Password;
						App.Controller.SetConnectionString (connectionBuilder.ConnectionString);
						
						
						if (App.Controller.GenerateModel ()) {
								this.Close ();
						} else {
								MessageBox.Show ("Connection is not working");
						}
				}

				
		}
}
