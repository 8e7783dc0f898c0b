/*
 * Base types for messages. The sender is held through a weak reference, so Sender returns null
 * once the sender has been collected. A generic message also carries content and a required cancel
 * callback.
 */
using System;

namespace Elsalix.PowerView.Common
{
    public abstract class TinyMessageBase : ITinyMessage
    {
        // Object sending the message
        private WeakReference _Sender;
        public object Sender
        {
            get
            {
                return (_Sender == null) ? null : _Sender.Target;
            }
        }

        // Constructor
        public TinyMessageBase(object sender)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            _Sender = new WeakReference(sender);
        }
    }

    public class CancellableGenericTinyMessage<TContent> : TinyMessageBase
    {
        // Action delegate to allow cancellation of message
        public Action Cancel { get; protected set; }

        // Content.
        public TContent Content { get; protected set; }

        /// <summary>
        /// Content may be null; only sender and cancelAction are checked.
        /// </summary>
        public CancellableGenericTinyMessage(object sender, TContent content, Action cancelAction)
            : base(sender)
        {
            if (cancelAction == null)
                throw new ArgumentNullException("cancelAction");

            Content = content;
            Cancel = cancelAction;
        }
    }
}
