/*
 * Link row pairing one Speise ID with one Zutat ID.
 */
namespace PizzaService.Entities
{
		public class SpeiseZutaten
		{
				public int SpeiseID { get; set; }

				public int ZutatID { get; set; }
		}
}
