/*
 * Food item entity for salads, pizzas and pasta that the views bind to directly. Every property
 * except Size raises a change notification through ViewModelBase, and only when the new value
 * differs from the stored one. No price is computed here; GesamtPreis and AktuellerPizzaPreis hold
 * whatever callers set.
 */
using System.Collections.Generic;
using PizzaService.Model;
using System.Collections.ObjectModel;
namespace PizzaService.Entities
{
		public class Speise : ViewModelBase
		{
				/* Fooditem variables */
				private int m_ID;
				private string m_Name;
				private decimal m_Preis_klein;
				private decimal m_Preis_groß;
				private List<Zutat> m_Zutaten;
				private ObservableCollection<ExtraZutat> m_ExtraZutaten;
				private SpeiseTyp m_Typ;
				private decimal m_GesamtPreis;
				private decimal m_AktuellerPizzaPreis;

				public int ID {
						get {
								return this.m_ID;
						}
						set {
								if (value != this.m_ID) {
										this.m_ID = value;
										this.RaisePropertyChanged (() => this.ID);
								}
						}
				}

				public string Name {
						get {
								return this.m_Name;
						}
						set {
								if (value != this.m_Name) {
										this.m_Name = value;
										this.RaisePropertyChanged (() => this.Name);
								}
						}
				}

				public decimal Preis_klein {
						get {
								return this.m_Preis_klein;
						}
						set {
								if (value != this.m_Preis_klein) {
										this.m_Preis_klein = value;
										this.RaisePropertyChanged (() => this.Preis_klein);
								}
						}
				}

				public decimal Preis_groß {
						get {
								return this.m_Preis_groß;
						}
						set {
								if (value != this.m_Preis_groß) {
										this.m_Preis_groß = value;
										this.RaisePropertyChanged (() => this.Preis_groß);
								}
						}
				}

				/// <summary>
				/// The check compares list references, so adding or removing items in the same List
				/// raises nothing; only assigning another list notifies bindings.
				/// </summary>
				public List<Zutat> Zutaten {
						get {
								return this.m_Zutaten;
						}
						set {
								if (value != this.m_Zutaten) {
										this.m_Zutaten = value;
										this.RaisePropertyChanged (() => this.Zutaten);
								}
						}
				}

				/// <summary>
				/// Unlike Zutaten this is an ObservableCollection, so changes to its contents reach
				/// bound views by themselves; the setter only reports a replaced collection.
				/// </summary>
				public ObservableCollection<ExtraZutat> ExtraZutaten {
						get {
								return this.m_ExtraZutaten;
						}
						set {
								if (value != this.m_ExtraZutaten) {
										this.m_ExtraZutaten = value;
										this.RaisePropertyChanged (() => this.ExtraZutaten);
								}
						}
				}

				public SpeiseTyp Typ {
						get {
								return this.m_Typ;
						}
						set {
								if (value != this.m_Typ) {
										this.m_Typ = value;
										this.RaisePropertyChanged (() => this.Typ);
								}
						}
				}

				public decimal GesamtPreis {
						get {
								return this.m_GesamtPreis;
						}
						set {
								if (value != this.m_GesamtPreis) {
										this.m_GesamtPreis = value;
										this.RaisePropertyChanged (() => this.GesamtPreis);
								}
						}
				}

				public decimal AktuellerPizzaPreis {
						get {
								return this.m_AktuellerPizzaPreis;
						}
						set {
								if (value != this.m_AktuellerPizzaPreis) {
										this.m_AktuellerPizzaPreis = value;
										this.RaisePropertyChanged (() => this.AktuellerPizzaPreis);
								}
						}
				}

				/// <summary>
				/// Auto-property without notification, so a binding does not see later changes made
				/// to Size in code.
				/// </summary>
				public SizeEnum Size { get; set; }

				/* Enums */
				public enum SizeEnum
				{
						Klein,
						Groß
				}

				/// <summary>
				/// Category of a Speise; the view model also keeps separate Pizza, Pasta and Salat
				/// lists.
				/// </summary>
				public enum SpeiseTyp
				{
						Salat,
						Pizza,
						Pasta
				}
		}
}
