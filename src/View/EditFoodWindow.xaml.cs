/*
 * Food edit dialog bound to the controller's EditFViewModel. Its list buttons pass the clicked
 * extra ingredient to the controller to add or remove, and OK commits with AddFood.
 */
using System.Windows;
using System.Windows.Controls;

namespace PizzaService.View
{
		/// <summary>
		/// Interaction logic for EditFoodWindow.xaml
		/// </summary>
		public partial class EditFoodWindow : Window
		{
				public EditFoodWindow ()
				{
						InitializeComponent ();
						Loaded += EditFoodWindow_Loaded;
				}

				private void EditFoodWindow_Loaded (object sender, RoutedEventArgs e)
				{
						DataContext = App.Controller.EditFViewModel;
				}

				private void AllExtraZutaten_Click (object sender, RoutedEventArgs e)
				{
						// Routed clicks from a list count only when they started on a Button,
						// whose DataContext is the ingredient of that row.
						if (e.OriginalSource is Button) {
								Button btn = (e.OriginalSource as Button);
								App.Controller.AddExtraZutat (btn.DataContext);
						}
				}

				private void AddedExtraZutaten_Click (object sender, RoutedEventArgs e)
				{
						if (e.OriginalSource is Button) {
								Button btn = (e.OriginalSource as Button);
								App.Controller.RemoveExtraZutat (btn.DataContext);
						}
				}

				private void BtnOK_Click (object sender, RoutedEventArgs e)
				{
						App.Controller.AddFood ();
						this.Close ();
				}

				private void BtnCancel_Click (object sender, RoutedEventArgs e)
				{
						// Closes without calling AddFood; extras already added or removed through
						// the controller are not undone here.
						this.Close ();
				}
		}
}
