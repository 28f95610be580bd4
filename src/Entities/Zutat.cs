/*
 * Plain ingredient with an ID and a Name, without change notification.
 */
namespace PizzaService.Entities
{
		public class Zutat
		{

				// ########## GET / SET ########## 
				public int ID { get; set; }

				public string Name { get; set; }
		}
}
