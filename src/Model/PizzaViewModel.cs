/*
 * Main view model shared through the controller: customers, food, ingredients, a single order and
 * a collection of orders. Each setter raises a change notification only when a different object is
 * assigned.
 */
using System.Collections.Generic;
using PizzaService.Entities;
using System.Collections.ObjectModel;
namespace PizzaService.Model
{
		public class PizzaViewModel : ViewModelBase
		{
// FIELDS ##########
				private ObservableCollection<Zutat> m_Zutaten;
				private ObservableCollection<Speise> m_Speisen;
				private ObservableCollection<Kunde> m_Kunden;

				/// <summary>
				/// Pizza, Pasta and Salat are plain Lists, so a view sees new entries only when a
				/// whole new list is assigned through the setter.
				/// </summary>
				private List<Speise> m_Pizza;
				private List<Speise> m_Pasta;
				private List<Speise> m_Salat;

				private ObservableCollection<Bestellung> m_Bestellungen;
				/// <summary>
				/// A single Bestellung kept apart from the Bestellungen collection; replacing it
				/// notifies bindings, but changes inside the order depend on Bestellung itself.
				/// </summary>
				private Bestellung m_Bestellung;

// GET /SET ##########
				public ObservableCollection<Zutat> Zutaten {
						get {
								return m_Zutaten;
						}
						set {
								if (value != m_Zutaten) {
										m_Zutaten = value;
										RaisePropertyChanged (() => this.Zutaten);
								}
						}
				}

				public Bestellung Bestellung {
						get {
								return m_Bestellung;
						}
						set {
								if (value != m_Bestellung) {
										m_Bestellung = value;
										RaisePropertyChanged (() => this.Bestellung);
								}
						}
				}

				public ObservableCollection<Speise> Speisen {
						get {
								return m_Speisen;
						}
						set {
								if (value != m_Speisen) {
										m_Speisen = value;
										RaisePropertyChanged (() => this.Speisen);
								}
						}
				}
				/// <summary>
				/// MainWindow looks customers up here by ID, so each ID should occur once; First
				/// returns the earliest match.
				/// </summary>
				public ObservableCollection<Kunde> Kunden {
						get {
								return m_Kunden;
						}
						set {
								if (value != m_Kunden) {
										m_Kunden = value;
										RaisePropertyChanged (() => this.Kunden);
								}
						}
				}
				public List<Speise> Pizza {
						get {
								return m_Pizza;
						}
						set {
								if (value != m_Pizza) {
										m_Pizza = value;
										RaisePropertyChanged (() => this.Pizza);
								}
						}
				}
				public List<Speise> Pasta {
						get {
								return m_Pasta;
						}
						set {
								if (value != m_Pasta) {
										m_Pasta = value;
										RaisePropertyChanged (() => this.Pasta);
								}
						}
				}
				public List<Speise> Salat {
						get {
								return m_Salat;
						}
						set {
								if (value != m_Salat) {
										m_Salat = value;
										RaisePropertyChanged (() => this.Salat);
								}
						}
				}

				/// <summary>
				/// The ObservableCollection reports added and removed orders by itself; the setter
				/// only covers a replaced collection.
				/// </summary>
				public ObservableCollection<Bestellung> Bestellungen {
						get {
								return m_Bestellungen;
						}
						set {
								if (value != m_Bestellungen) {
										m_Bestellungen = value;
										RaisePropertyChanged (() => this.Bestellungen);
								}
						}
				}
		}
}
