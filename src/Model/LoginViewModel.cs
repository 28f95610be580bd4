/*
 * Server, database and user entered at login, without change notification.
 */
using System;
using PizzaService;
namespace PizzaService.Model
{
		public class LoginViewModel
		{
				public String User { get; set; }
				public String Server { get; set; }
				public String Database { get; set; }
		}
}
