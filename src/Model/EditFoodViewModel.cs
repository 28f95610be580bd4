/*
 * Holds a dish being edited, the list of all extra ingredients to choose from, and a total
 * ingredient price. Only GesamtZutatenPreis raises PropertyChanged, and only when its value
 * changes.
 */
using System.Collections.Generic;
using PizzaService.Entities;

namespace PizzaService.Model
{
    public class EditFoodViewModel : ViewModelBase
    {
        private decimal m_GesamtZutatenPreis;

        public Speise Food { get; set; }
        public List<ExtraZutat> AllExtraZutaten { get; set; }

        public decimal GesamtZutatenPreis
        {
            get { return m_GesamtZutatenPreis; }
            set
            {
                if (value != m_GesamtZutatenPreis)
                {
                    m_GesamtZutatenPreis = value;
                    RaisePropertyChanged(() => GesamtZutatenPreis);
                }
            }
        }
    }
}
