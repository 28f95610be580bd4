using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PizzaService.Connector;
using PizzaService.Entities;
using PizzaService.Events;
using PizzaService.Model;
using PizzaService.View;

namespace PizzaService.Controller
{
		/// <summary>
		/// Joins the windows to the database: holds the view models they bind to and carries out
		/// what their buttons ask for.
		/// </summary>
		public class PizzaController
		{
				/// <summary>
				/// Fixed delivery fee added to the sum of every order.
				/// </summary>
				private const decimal Lieferpauschale = 2.50m;

				private PizzaDAL m_PizzaDAL;
				private string m_ConnectionString;

				/// <summary>
				/// Passes on the database layer's errors and the controller's own messages.
				/// </summary>
				public event EventHandler<ExceptionEvent> ExceptionEv;

				public PizzaViewModel MainViewModel { get; set; }

				public LoginViewModel LoginWindowViewModel { get; set; }

				public Kunde EditKundeViewModel { get; set; }

				public EditFoodViewModel EditFViewModel { get; set; }

				public Bestellung ShowOrderViewModel { get; set; }

				public PizzaController ()
				{
						MainViewModel = new PizzaViewModel ();
						LoginWindowViewModel = new LoginViewModel ();
						startNewOrder ();
				}

				private void RaiseExceptionEvent (string exceptionText)
				{
						if (ExceptionEv != null) {
								ExceptionEv (this, new ExceptionEvent (exceptionText));
						}
				}

				private void PizzaDAL_ExceptionEv (object sender, ExceptionEvent e)
				{
						RaiseExceptionEvent (e.ExceptionText);
				}

				public void SetConnectionString (string connectionString)
				{
						m_ConnectionString = connectionString;
				}

				/// <summary>
				/// Loads customers and menu from the database; false when anything fails.
				/// </summary>
				public bool GenerateModel ()
				{
						try {
								m_PizzaDAL = new PizzaDAL (m_ConnectionString);
								m_PizzaDAL.ExceptionEv += PizzaDAL_ExceptionEv;
								MainViewModel.Kunden = m_PizzaDAL.Kunden;
								List<Speise> speisen = m_PizzaDAL.Speisen;
								MainViewModel.Speisen = new ObservableCollection<Speise> (speisen);
								MainViewModel.Zutaten = m_PizzaDAL.Zutaten;
								MainViewModel.Pizza = speisen.Where (s => s.Typ == Speise.SpeiseTyp.Pizza).ToList ();
								MainViewModel.Pasta = speisen.Where (s => s.Typ == Speise.SpeiseTyp.Pasta).ToList ();
								MainViewModel.Salat = speisen.Where (s => s.Typ == Speise.SpeiseTyp.Salat).ToList ();
								MainViewModel.Bestellungen = new ObservableCollection<Bestellung> ();
								startNewOrder ();
								return true;
						} catch (Exception) {
								return false;
						}
				}

				public void Logout ()
				{
						m_PizzaDAL = null;
						m_ConnectionString = null;
						MainViewModel.Kunden = null;
						MainViewModel.Speisen = null;
						MainViewModel.Zutaten = null;
						MainViewModel.Pizza = null;
						MainViewModel.Pasta = null;
						MainViewModel.Salat = null;
						MainViewModel.Bestellungen = null;
						startNewOrder ();
				}

				#region Order

				private void startNewOrder ()
				{
						MainViewModel.Bestellung = new Bestellung () {
								Speisen = new ObservableCollection<Speise> (),
								Lieferpauschale = Lieferpauschale
						};
				}

				/// <summary>
				/// Opens the topping window for a new order item made from the menu item, so the menu
				/// stays as it is and one dish can be ordered twice with other toppings.
				/// </summary>
				/// <param name="size">Name of the clicked button: "Klein" or "Groß"</param>
				public void OpenEditFood (object food, string size)
				{
						Speise menuItem = (Speise)food;
						Speise item = new Speise () {
								ID = menuItem.ID,
								Name = menuItem.Name,
								Typ = menuItem.Typ,
								Preis_klein = menuItem.Preis_klein,
								Preis_groß = menuItem.Preis_groß,
								Zutaten = menuItem.Zutaten,
								Size = (Speise.SizeEnum)Enum.Parse (typeof(Speise.SizeEnum), size),
								ExtraZutaten = new ObservableCollection<ExtraZutat> ()
						};
						item.AktuellerPizzaPreis = item.Size == Speise.SizeEnum.Klein ? item.Preis_klein : item.Preis_groß;
						item.GesamtPreis = item.AktuellerPizzaPreis;
						EditFViewModel = new EditFoodViewModel () {
								Food = item,
								AllExtraZutaten = m_PizzaDAL.ExtraZutaten,
								GesamtZutatenPreis = 0
						};
						new EditFoodWindow ().ShowDialog ();
				}

				public void AddExtraZutat (object zutat)
				{
						EditFViewModel.Food.ExtraZutaten.Add ((ExtraZutat)zutat);
						updateFoodPrice ();
				}

				public void RemoveExtraZutat (object zutat)
				{
						EditFViewModel.Food.ExtraZutaten.Remove ((ExtraZutat)zutat);
						updateFoodPrice ();
				}

				private void updateFoodPrice ()
				{
						EditFViewModel.GesamtZutatenPreis = EditFViewModel.Food.ExtraZutaten.Sum (z => z.Preis);
						EditFViewModel.Food.GesamtPreis = EditFViewModel.Food.AktuellerPizzaPreis + EditFViewModel.GesamtZutatenPreis;
				}

				public void AddFood ()
				{
						MainViewModel.Bestellung.Speisen.Add (EditFViewModel.Food);
						updateSumme ();
				}

				public void RemoveFood (object food)
				{
						MainViewModel.Bestellung.Speisen.Remove ((Speise)food);
						updateSumme ();
				}

				private void updateSumme ()
				{
						Bestellung bestellung = MainViewModel.Bestellung;
						bestellung.Summe = bestellung.Speisen.Sum (s => s.GesamtPreis) + bestellung.Lieferpauschale;
				}

				public void AssignCustomerToOrder (Kunde kunde)
				{
						MainViewModel.Bestellung.Kunde = kunde;
				}

				public void UnassignCustomerFromOrder ()
				{
						MainViewModel.Bestellung.Kunde = null;
				}

				public void ResetOrder ()
				{
						MainViewModel.Bestellung.Speisen.Clear ();
						MainViewModel.Bestellung.Kunde = null;
						MainViewModel.Bestellung.Summe = 0;
				}

				/// <summary>
				/// Moves the current order into the order history and starts a new one; an order
				/// without customer or items stays as it is.
				/// </summary>
				public void CompleteOrder ()
				{
						Bestellung bestellung = MainViewModel.Bestellung;
						if (bestellung.Kunde == null) {
								RaiseExceptionEvent ("Please assign a customer to the order first");
								return;
						}
						if (bestellung.Speisen.Count == 0) {
								RaiseExceptionEvent ("The order has no items");
								return;
						}
						bestellung.Date = DateTime.Now;
						MainViewModel.Bestellungen.Add (bestellung);
						startNewOrder ();
				}

				public void OpenShowOrder (Bestellung bestellung)
				{
						ShowOrderViewModel = bestellung;
						new ShowOrderWindow ().ShowDialog ();
				}

				#endregion

				#region Customers

				/// <summary>
				/// The window edits a copy, so Cancel leaves the listed customer as it was.
				/// </summary>
				public void OpenEditCustomers (Kunde kunde)
				{
						EditKundeViewModel = new Kunde (kunde);
						new EditCustomerWindow ().ShowDialog ();
				}

				public void SaveCustomer ()
				{
						Kunde kunde = MainViewModel.Kunden.First (p => p.ID == EditKundeViewModel.ID);
						if (m_PizzaDAL.UpdateKunde (kunde, EditKundeViewModel)) {
								MainViewModel.Kunden [MainViewModel.Kunden.IndexOf (kunde)] = EditKundeViewModel;
						}
				}

				public void CreateNewCustomer ()
				{
						EditKundeViewModel = new Kunde ();
						new EditCustomerWindow (true).ShowDialog ();
				}

				/// <summary>
				/// Reloads the customers after storing, so the new one is listed with its database ID.
				/// </summary>
				public void SaveNewCustomer ()
				{
						if (m_PizzaDAL.CreateKunde (EditKundeViewModel)) {
								m_PizzaDAL.Kunden = null;
								MainViewModel.Kunden = m_PizzaDAL.Kunden;
						}
				}

				public void DeleteCustomer (Kunde kunde)
				{
						if (m_PizzaDAL.DeleteKunde (kunde)) {
								MainViewModel.Kunden.Remove (kunde);
						}
				}

				#endregion
		}
}
