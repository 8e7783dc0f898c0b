/*
 * Lets code react to a single property of an INotifyPropertyChanged object as an Rx sequence.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Linq;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// The source, each time it raises PropertyChanged for the property the expression names.
        /// </summary>
        public static IObservable<T> OnPropertyChanged<T, TProperty>(this T source, Expression<Func<T, TProperty>> property)
            where T : INotifyPropertyChanged
        {
            // Only a plain member access works here: x => x.Name gives "Name". A method call, or a
            // body wrapped in a boxing conversion, makes this cast throw.
            string name = ((MemberExpression)property.Body).Member.Name;
            // The handler is attached on each subscription and detached when that subscription is
            // disposed.
            return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    handler => source.PropertyChanged += handler,
                    handler => source.PropertyChanged -= handler)
                .Where(e => e.EventArgs.PropertyName == name)
                .Select(_ => source);
        }
    }
}
