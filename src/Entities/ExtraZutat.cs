/*
 * Extra ingredient record with an ID, name and price, filled by PizzaDAL from extra_zutaten.
 */
namespace PizzaService.Entities
{
    public class ExtraZutat
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public decimal Preis { get; set; }
    }
}
