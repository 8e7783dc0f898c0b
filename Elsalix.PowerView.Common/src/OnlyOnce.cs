using System;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Runs an action at most once, however often Run is called.
    /// </summary>
    public interface IOnlyOnce
    {
        void Run();
    }

    public class OnlyOnce : IOnlyOnce
    {
        private readonly object _lock = new object();
        private Action _action;

        public OnlyOnce(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            Action action;
            lock (_lock)
            {
                action = _action;
                _action = null;
            }
            action?.Invoke();
        }
    }
}
