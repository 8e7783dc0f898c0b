/*
 * A single shared view-info object with empty text. Its PropertyChanged event ignores subscribers,
 * so it never raises notifications. It is reached through Instance, because the constructor is
 * private.
 */
using System.ComponentModel;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    public class EmptyViewInfo : IViewInfo, INotifyPropertyChanged
    {
        private EmptyViewInfo()
        {
        }

        private static readonly EmptyViewInfo _inst = new EmptyViewInfo();
        public static EmptyViewInfo Instance => _inst;

        public string Text { get { return ""; } }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }
    }
}
