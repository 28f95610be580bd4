/*
 * Holds one order: its dishes, customer, delivery charge, total and date. Every setter except Date
 * compares the new value with the stored one and raises PropertyChanged through ViewModelBase only
 * when the value changes. Summe is stored as given; nothing here recomputes it when Speisen or
 * Lieferpauschale change.
 */
using System;
using System.Collections.ObjectModel;
using PizzaService.Model;

namespace PizzaService.Entities
{
    public class Bestellung : ViewModelBase
    {
        private ObservableCollection<Speise> m_Speisen;
        private Kunde m_Kunde;
        private decimal m_Lieferpauschale;
        private decimal m_Summe;

        /// <summary>
        /// A plain auto-property, so changing Date raises no PropertyChanged.
        /// </summary>
        public DateTime Date { get; set; }

        public ObservableCollection<Speise> Speisen
        {
            get { return m_Speisen; }
            set
            {
                // This compares references: replacing the whole collection notifies, while adding
                // or removing dishes inside it raises only the collection's own change events.
                if (value != m_Speisen)
                {
                    m_Speisen = value;
                    RaisePropertyChanged(() => Speisen);
                }
            }
        }

        public Kunde Kunde
        {
            get { return m_Kunde; }
            set
            {
                if (value != m_Kunde)
                {
                    m_Kunde = value;
                    RaisePropertyChanged(() => Kunde);
                }
            }
        }

        public decimal Lieferpauschale
        {
            get { return m_Lieferpauschale; }
            set
            {
                if (value != m_Lieferpauschale)
                {
                    m_Lieferpauschale = value;
                    RaisePropertyChanged(() => Lieferpauschale);
                }
            }
        }

        public decimal Summe
        {
            get { return m_Summe; }
            set
            {
                if (value != m_Summe)
                {
                    m_Summe = value;
                    RaisePropertyChanged(() => Summe);
                }
            }
        }
    }
}
