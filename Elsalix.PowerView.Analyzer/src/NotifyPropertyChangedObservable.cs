using System;
using System.ComponentModel;
using System.Reactive.Linq;

namespace Elsalix.PowerView.Analyzer
{
    internal static class NotifyPropertyChangedObservable
    {
        /// <summary>
        /// The source, each time it raises PropertyChanged for any of its properties.
        /// </summary>
        public static IObservable<T> OnAnyPropertyChanges<T>(this T source) where T : INotifyPropertyChanged
        {
            return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    handler => source.PropertyChanged += handler,
                    handler => source.PropertyChanged -= handler)
                .Select(_ => source);
        }
    }
}
