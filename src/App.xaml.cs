/*
 * Holds the one PizzaController that every window reaches through the static App.Controller, and
 * sets the WPF display language at startup. The constructor creates the controller, the getter
 * creates one only if the field is still null, and the setter replaces it for every caller at
 * once.
 */
using PizzaService.Controller;
using PizzaService.View;
using PizzaService.Entities;
using PizzaService.Model;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;

namespace PizzaService
{
		/// <summary>
		/// Interaction logic for App.xaml
		/// </summary>
		public partial class App : Application
		{
				private static PizzaController m_Controller;

				public App ()
				{
						this.initController ();
				}

				/// <summary>
				/// Returns the Controller
				/// </summary>
				public static PizzaController Controller {
						get {
								if (m_Controller == null) {
										m_Controller = new PizzaController ();
								}
								return m_Controller;
						}
						set {
								m_Controller = value;
						}
				}

				/// <summary>
				/// Instantiates the controller
				/// </summary>
				private void initController ()
				{
						m_Controller = new PizzaController ();
				}

				protected override void OnStartup (StartupEventArgs e)
				{
						// WPF elements format bound values as en-US by default. Overriding this
						// metadata on FrameworkElement makes every element use the current
						// culture, so a decimal price of 12.5 shows as 12,5 under a German
						// culture.
						FrameworkElement.LanguageProperty.OverrideMetadata (typeof(FrameworkElement), new FrameworkPropertyMetadata (XmlLanguage.GetLanguage (CultureInfo.CurrentCulture.IetfLanguageTag)));
						base.OnStartup (e);
				}
		}
}
