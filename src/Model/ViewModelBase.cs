using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq.Expressions;

namespace PizzaService.Model
{
    /// <summary>
    /// Base for entities and view models that need WPF binding updates.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a Property of this view model changes.
        /// Is used to notify XAML Bindings to update the UI
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise a property changed event with the member name as strings
        /// </summary>
        protected void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>   
        /// Raise a property changed event with a compile binded member name
        /// </summary>
        protected void RaisePropertyChanged<TResult>(Expression<Func<TResult>> propertyExpression)
        {
            // Works only for a simple member access such as () => Name; any other lambda body
            // makes the cast throw InvalidCastException.
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }



    }
}
