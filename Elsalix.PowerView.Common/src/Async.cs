using System;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Runs work off the calling thread; an exception is logged, never thrown to the caller.
    /// </summary>
    public static class Async
    {
        public static void Do(Dlg action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Log.WriteException(typeof(Async), ex);
                }
            });
        }
    }

    /// <summary>
    /// Waits for a condition that another thread makes true.
    /// </summary>
    public static class Condition
    {
        /// <summary>
        /// Checks the condition until it holds or timeoutMs has passed; returns whether it holds.
        /// </summary>
        public static bool WaitForTrue(Func<bool> condition, int timeoutMs)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow >= deadline)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }
    }

    /// <summary>
    /// Several bindings of one data source applied to one component as one.
    /// </summary>
    public class CompositeBindingInfo : IBindingInfo
    {
        private readonly IBindingInfo[] _bindings;

        public CompositeBindingInfo(params IBindingInfo[] bindings)
        {
            _bindings = bindings;
        }

        public IBindingController GetController(System.Windows.Forms.IBindableComponent comp, object dataSource)
        {
            return new CompositeController(Array.ConvertAll(_bindings, b => b.GetController(comp, dataSource)));
        }

        public IBindingController GetController(IBindingTarget target, object dataSource)
        {
            return new CompositeController(Array.ConvertAll(_bindings, b => b.GetController(target, dataSource)));
        }

        private class CompositeController : IBindingController
        {
            private readonly IBindingController[] _controllers;

            public CompositeController(IBindingController[] controllers)
            {
                _controllers = controllers;
            }

            public IBindingController Bind()
            {
                foreach (var controller in _controllers) controller.Bind();
                return this;
            }

            public IBindingController RemoveBinding()
            {
                foreach (var controller in _controllers) controller.RemoveBinding();
                return this;
            }
        }
    }
}
