/*
 * Tests the controller against a real database instead of mocks. Each test gets a new class
 * instance, and its constructor rebuilds the pizza_service database, seeds one customer and logs
 * in, so every test starts from the same rows. All tests share that database, so parallel runs are
 * turned off. Windows opened with ShowDialog are avoided by setting the controller's view models
 * directly. Stored results are checked through freshLogin, which loads everything again in a
 * second controller, and failures are checked through the messages gathered from ExceptionEv.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using PizzaService.Controller;
using PizzaService.Entities;
using PizzaService.Model;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PizzaService.Tests
{
		/// <summary>
		/// Runs the controller against the local MariaDB, with db/pizza_service.sql loaded afresh
		/// and one customer added before each test. .ci/run creates the database user.
		/// </summary>
		public class PizzaControllerTests
		{
				private readonly PizzaController m_Controller = new PizzaController ();
				private readonly List<string> m_Messages = new List<string> ();

				public PizzaControllerTests ()
				{
						// No database is named in this connection, because the script run next
						// drops and recreates pizza_service.
						using (MySqlConnection connection = new MySqlConnection (connectionString ("pizza_test", null))) {
								connection.Open ();
								MySqlCommand command = connection.CreateCommand ();
								// Dropping first lets the script run against an empty schema, so
								// rows left by an earlier test cannot leak in.
								command.CommandText = "DROP DATABASE IF EXISTS pizza_service;" + File.ReadAllText ("pizza_service.sql");
								command.ExecuteNonQuery ();
								// The ID is NULL so the database assigns it; on the fresh tables
								// this customer gets ID 1, which is why a second customer expects
								// ID 2.
								command.CommandText = "INSERT INTO kunden VALUES (NULL, @name, 'Mario', '0351 1234', 'mario@example.org', '01067', 'Dresden', 'Hauptstraße', '12a')";
								command.Parameters.AddWithValue ("@name", "Rossi");
								command.ExecuteNonQuery ();
						}
						// The handler is attached before login, so errors forwarded from the
						// database layer during GenerateModel are captured as well.
						m_Controller.ExceptionEv += (sender, e) => m_Messages.Add (e.ExceptionText);
						Assert.True (login (m_Controller, "pizza_test"));
				}

				/// <summary>
				/// Built like LoginWindow builds it.
				/// </summary>
				private static string connectionString (string password, string database)
				{
						DbConnectionStringBuilder connectionBuilder = new DbConnectionStringBuilder ();
						connectionBuilder ["server"] = "localhost";
						connectionBuilder ["User Id"] = "pizza_test";
						// A null database leaves the key out entirely, so the server is reached
						// without selecting a schema.
						if (database != null) {
								connectionBuilder ["database"] = database;
						}
						connectionBuilder ["password"] = password;
						return connectionBuilder.ConnectionString;
				}

				private static bool login (PizzaController controller, string password)
				{
						controller.SetConnectionString (connectionString (password, "pizza_service"));
						return controller.GenerateModel ();
				}

				/// <summary>
				/// A separate controller reloads from the database, so its lists show what was
				/// actually stored, not the edited in-memory objects.
				/// </summary>
				private static PizzaViewModel freshLogin ()
				{
						PizzaController controller = new PizzaController ();
						Assert.True (login (controller, "pizza_test"));
						return controller.MainViewModel;
				}

				/// <summary>
				/// Sets the topping window's view model as OpenEditFood does for a large dish.
				/// </summary>
				private void openEditFood (Speise menuItem)
				{
						// OpenEditFood would block on a modal window, so this builds the same kind
						// of detached large item with no toppings and sets it directly.
						m_Controller.EditFViewModel = new EditFoodViewModel () {
								Food = new Speise () {
										ID = menuItem.ID,
										Name = menuItem.Name,
										Size = Speise.SizeEnum.Groß,
										AktuellerPizzaPreis = menuItem.Preis_groß,
										GesamtPreis = menuItem.Preis_groß,
										ExtraZutaten = new ObservableCollection<ExtraZutat> ()
								},
								GesamtZutatenPreis = 0
						};
				}

				private Speise orderMargherita ()
				{
						// Pizza[0] is Margherita, and its large price is 8.50, so one item plus
						// the 2.50 fee gives a sum of 11.00.
						openEditFood (m_Controller.MainViewModel.Pizza [0]);
						m_Controller.AddFood ();
						return m_Controller.EditFViewModel.Food;
				}

				[Fact]
				public void LoginLoadsCustomersAndMenuPerType ()
				{
						PizzaViewModel model = m_Controller.MainViewModel;
						Kunde kunde = Assert.Single (model.Kunden);
						Assert.Equal ("Rossi", kunde.Name);
						Assert.Equal ("01067", kunde.PLZ);
						// Each type list keeps the order in which the menu was loaded.
						Assert.Equal (new [] { "Margherita", "Salami", "Funghi" }, model.Pizza.Select (s => s.Name));
						Assert.Equal (new [] { "Spaghetti Bolognese", "Penne Arrabbiata" }, model.Pasta.Select (s => s.Name));
						Assert.Equal (new [] { "Insalata Mista", "Caprese" }, model.Salat.Select (s => s.Name));
						Assert.Equal (new [] { "Tomatensauce", "Mozzarella", "Salami" }, model.Pizza [1].Zutaten.Select (z => z.Name));
						Assert.Equal (9.50m, model.Pizza [1].Preis_groß);
						Assert.Empty (model.Bestellungen);
						Assert.Empty (model.Bestellung.Speisen);
				}

				[Fact]
				public void LoginWithWrongPasswordFails ()
				{
						Assert.False (login (new PizzaController (), "wrong"));
				}

				[Fact]
				public void UnknownTypCodeFailsTheMenuLoadAndIsReported ()
				{
						using (MySqlConnection connection = new MySqlConnection (connectionString ("pizza_test", "pizza_service"))) {
								connection.Open ();
								MySqlCommand command = connection.CreateCommand ();
								// Typ code 7 matches no SpeiseTyp value, so building the menu
								// fails during the next login.
								command.CommandText = "INSERT INTO speisen VALUES (NULL, @typ, 'Calzone', 8, 10)";
								command.Parameters.AddWithValue ("@typ", 7);
								command.ExecuteNonQuery ();
						}
						PizzaController controller = new PizzaController ();
						List<string> messages = new List<string> ();
						controller.ExceptionEv += (sender, e) => messages.Add (e.ExceptionText);
						// A single message containing SpeiseTyp must arrive through the forwarded
						// event, while GenerateModel itself returns false.
						Assert.False (login (controller, "pizza_test"));
						Assert.Contains ("SpeiseTyp", Assert.Single (messages));
				}

				[Fact]
				public void ItemWithToppingsGoesIntoTheOrderAtItsPrice ()
				{
						ExtraZutat mozzarella = new ExtraZutat () { ID = 1, Name = "Extra Mozzarella", Preis = 1.00m };
						ExtraZutat oliven = new ExtraZutat () { ID = 2, Name = "Oliven", Preis = 0.80m };
						openEditFood (m_Controller.MainViewModel.Pizza [1]);
						m_Controller.AddExtraZutat (mozzarella);
						m_Controller.AddExtraZutat (oliven);
						// The Salami large price of 9.50 plus toppings of 1.00 and 0.80 gives
						// 11.30.
						Assert.Equal (11.30m, m_Controller.EditFViewModel.Food.GesamtPreis);
						m_Controller.RemoveExtraZutat (oliven);
						m_Controller.AddFood ();

						Speise item = Assert.Single (m_Controller.MainViewModel.Bestellung.Speisen);
						Assert.Equal (new [] { mozzarella }, item.ExtraZutaten);
						// Removing the olives recomputes the topping total from the remaining
						// list, leaving 1.00.
						Assert.Equal (1.00m, m_Controller.EditFViewModel.GesamtZutatenPreis);
						Assert.Equal (10.50m, item.GesamtPreis);
						// 10.50 for the item plus the 2.50 delivery fee gives 13.00.
						Assert.Equal (13.00m, m_Controller.MainViewModel.Bestellung.Summe);
				}

				[Fact]
				public void RemoveFoodTakesTheItemOutAndUpdatesTheSum ()
				{
						Speise first = orderMargherita ();
						orderMargherita ();
						// Each call builds a new Speise, so Remove takes out exactly the first
						// item by reference even though both look alike.
						m_Controller.RemoveFood (first);
						Assert.Single (m_Controller.MainViewModel.Bestellung.Speisen);
						// The one remaining Margherita at 8.50 plus the 2.50 fee gives 11.00.
						Assert.Equal (11.00m, m_Controller.MainViewModel.Bestellung.Summe);
				}

				[Fact]
				public void AssignUnassignAndResetOrder ()
				{
						// The reference is kept because ResetOrder clears this same order object
						// instead of replacing it.
						Bestellung bestellung = m_Controller.MainViewModel.Bestellung;
						Kunde kunde = m_Controller.MainViewModel.Kunden [0];
						m_Controller.AssignCustomerToOrder (kunde);
						Assert.Same (kunde, bestellung.Kunde);
						m_Controller.UnassignCustomerFromOrder ();
						Assert.Null (bestellung.Kunde);

						m_Controller.AssignCustomerToOrder (kunde);
						orderMargherita ();
						m_Controller.ResetOrder ();
						Assert.Empty (bestellung.Speisen);
						Assert.Null (bestellung.Kunde);
						Assert.Equal (0m, bestellung.Summe);
				}

				[Fact]
				public void CompleteOrderMovesItIntoTheHistory ()
				{
						Kunde kunde = m_Controller.MainViewModel.Kunden [0];
						m_Controller.AssignCustomerToOrder (kunde);
						orderMargherita ();
						m_Controller.CompleteOrder ();

						Bestellung bestellung = Assert.Single (m_Controller.MainViewModel.Bestellungen);
						Assert.Same (kunde, bestellung.Kunde);
						Assert.True ((DateTime.Now - bestellung.Date).TotalMinutes < 1);
						Assert.Equal (2.50m, bestellung.Lieferpauschale);
						Assert.Equal (11.00m, bestellung.Summe);
						// Completing the order starts a new, empty order object and leaves the
						// stored one in the history.
						Assert.NotSame (bestellung, m_Controller.MainViewModel.Bestellung);
						Assert.Empty (m_Controller.MainViewModel.Bestellung.Speisen);
						Assert.Empty (m_Messages);
				}

				[Fact]
				public void OrderWithoutCustomerOrItemsIsNotCompleted ()
				{
						// The first CompleteOrder fails for lack of a customer. After the reset,
						// the second one fails for lack of items, which gives two messages.
						orderMargherita ();
						m_Controller.CompleteOrder ();
						m_Controller.ResetOrder ();
						m_Controller.AssignCustomerToOrder (m_Controller.MainViewModel.Kunden [0]);
						m_Controller.CompleteOrder ();

						Assert.Equal (2, m_Messages.Count);
						Assert.Empty (m_Controller.MainViewModel.Bestellungen);
						// A refused completion leaves the current order untouched, so the assigned
						// customer stays.
						Assert.NotNull (m_Controller.MainViewModel.Bestellung.Kunde);
				}

				[Fact]
				public void NewCustomerIsStoredAndListedWithItsId ()
				{
						m_Controller.EditKundeViewModel = new Kunde () {
								Name = "Weber", Vorname = "Anna", Telefonnummer = "030 555", Mail = "anna@example.org",
								PLZ = "10115", Ort = "Berlin", Straße = "Torstraße", Hausnummer = "3"
						};
						m_Controller.SaveNewCustomer ();

						Kunde kunde = m_Controller.MainViewModel.Kunden.Single (k => k.Name == "Weber");
						// ID 2 shows the list was reloaded from the database after the insert.
						Assert.Equal (2, kunde.ID);
						Assert.Equal ("Torstraße", freshLogin ().Kunden.Single (k => k.ID == 2).Straße);
				}

				[Fact]
				public void NewCustomerWithAnEmptyFieldIsRefused ()
				{
						ObservableCollection<Kunde> kunden = m_Controller.MainViewModel.Kunden;
						// Only Name is set. SaveNewCustomer raises nothing on its own, so the one
						// expected message must come from the database layer.
						m_Controller.EditKundeViewModel = new Kunde () { Name = "Weber" };
						m_Controller.SaveNewCustomer ();

						Assert.Single (m_Messages);
						// The list is reloaded only after a successful insert, so the same
						// collection object must remain.
						Assert.Same (kunden, m_Controller.MainViewModel.Kunden);
						Assert.Single (kunden);
						Assert.Single (freshLogin ().Kunden);
				}

				[Fact]
				public void EditedCustomerReachesTheDatabase ()
				{
						Kunde kunde = m_Controller.MainViewModel.Kunden [0];
						// The window would edit a copy, so the test does too and changes only two
						// fields.
						m_Controller.EditKundeViewModel = new Kunde (kunde);
						m_Controller.EditKundeViewModel.Straße = "Neumarkt";
						m_Controller.EditKundeViewModel.PLZ = "01069";
						m_Controller.SaveCustomer ();

						Assert.Equal ("Neumarkt", m_Controller.MainViewModel.Kunden [0].Straße);
						Kunde stored = freshLogin ().Kunden [0];
						Assert.Equal ("Neumarkt", stored.Straße);
						Assert.Equal ("01069", stored.PLZ);
						// Fields left unchanged must survive the update.
						Assert.Equal ("Rossi", stored.Name);
				}

				[Fact]
				public void FailedCustomerUpdateLeavesTheListAsItWas ()
				{
						Kunde kunde = m_Controller.MainViewModel.Kunden [0];
						m_Controller.EditKundeViewModel = new Kunde (kunde);
						m_Controller.EditKundeViewModel.Ort = "Leipzig";
						// Clearing Name makes the update fail, so the change to Ort must not reach
						// either the list or the database.
						m_Controller.EditKundeViewModel.Name = null;
						m_Controller.SaveCustomer ();

						Assert.NotEmpty (m_Messages);
						// The list slot is replaced only on success, so it still holds the
						// original object.
						Assert.Same (kunde, m_Controller.MainViewModel.Kunden [0]);
						Assert.Equal ("Dresden", freshLogin ().Kunden [0].Ort);
				}

				[Fact]
				public void DeleteCustomerRemovesItFromListAndDatabase ()
				{
						m_Controller.DeleteCustomer (m_Controller.MainViewModel.Kunden [0]);
						Assert.Empty (m_Controller.MainViewModel.Kunden);
						Assert.Empty (freshLogin ().Kunden);
				}

				[Fact]
				public void LogoutEmptiesTheLists ()
				{
						orderMargherita ();
						m_Controller.Logout ();
						PizzaViewModel model = m_Controller.MainViewModel;
						Assert.Null (model.Kunden);
						Assert.Null (model.Pizza);
						Assert.Null (model.Bestellungen);
						// Logout still starts a new order, so the current order is empty but not
						// null.
						Assert.Empty (model.Bestellung.Speisen);
				}
		}
}
