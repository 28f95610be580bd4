/*
 * Event data carrying an error message, plus an optional Exception object set separately.
 */
using System;

namespace PizzaService.Events
{
    public class ExceptionEvent : EventArgs
    {
        public ExceptionEvent(string exString)
        {
            ExceptionText = exString;
        }

        public object Exception { get; set; }

        public string ExceptionText { get; private set; }
    }
}
