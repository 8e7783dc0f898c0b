/*
 * Identifies one subscription to a messenger hub for a given message type, and disposing it
 * unsubscribes that subscription. The hub is held through a weak reference, so the token does not
 * keep the hub alive. If the hub has been collected, Dispose does nothing beyond suppressing
 * finalization.
 */
using System;

namespace Elsalix.PowerView.Common
{
    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private WeakReference _Hub;
        private Type _MessageType;

        public TinyMessageSubscriptionToken(ITinyMessengerHub hub, Type messageType)
        {
            if (hub == null)
                throw new ArgumentNullException("hub");

            if (!typeof(ITinyMessage).IsAssignableFrom(messageType))
                throw new ArgumentOutOfRangeException("messageType");

            _Hub = new WeakReference(hub);
            _MessageType = messageType;
        }

        public void Dispose()
        {
            // Unsubscribe
            if (_Hub.IsAlive)
            {
                ITinyMessengerHub hub = _Hub.Target as ITinyMessengerHub;
                if (hub != null)
                {
                    // The message type is only known at run time, so the generic Unsubscribe
                    // taking a token is found by reflection and closed over that type.
                    var unsubscribeMethod = typeof(ITinyMessengerHub)
                        .GetMethod("Unsubscribe", new Type[] { typeof(TinyMessageSubscriptionToken) })
                        .MakeGenericMethod(new Type[] { _MessageType });

                    unsubscribeMethod.Invoke(hub, new object[] { this });
                }
            }

            // Suppress finalizer
            GC.SuppressFinalize(this);
        }
    }
}
