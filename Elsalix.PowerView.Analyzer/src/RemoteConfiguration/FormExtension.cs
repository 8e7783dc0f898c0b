using System;
using System.Linq;
using System.Windows.Forms;

using System;
using System.Windows.Forms;


namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public static class FormExtension
    {
        /// <summary>
        /// This method helps for UI access from inside a thread.
        /// It will detect if we need an invoke, otherwise it will just run the method
        /// This is very useful when using threading, and new forms appear :)
        /// </summary>
        /// <param name="me">The control we want to run the logic in</param>
        /// <param name="method">The method to execute</param>
        public static void InvokeOnOwnerThread(this Control me,
                                               Action method)
        {
            // Invoke blocks until the UI thread has run the method. Off that thread, any exception
            // is rethrown to the caller.
            if (me.InvokeRequired)
            {
                me.Invoke(method);
            }
            else
            {
                // On the owning thread the method runs directly, because Invoke is not needed
                // there.
                method();
            }
        }
    }
}
