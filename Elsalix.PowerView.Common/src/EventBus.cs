using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The program-wide messenger hub: Publish hands a message, on the publishing thread, to every
    /// subscriber of its type (or of a base type). Disposing the token of a subscription ends it.
    /// </summary>
    public sealed class EventBus : ITinyMessengerHub
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public static EventBus Instance { get; } = new EventBus();

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        {
            var token = new TinyMessageSubscriptionToken(this, typeof(TMessage));
            lock (_subscriptions)
                _subscriptions.Add(new Subscription(token, typeof(TMessage), message => deliveryAction((TMessage)message)));
            return token;
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == subscriptionToken);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            List<Subscription> receivers;
            lock (_subscriptions)
                receivers = _subscriptions.Where(s => s.MessageType.IsInstanceOfType(message)).ToList();
            foreach (var receiver in receivers)
                receiver.Deliver(message);
        }

        private sealed class Subscription
        {
            public Subscription(TinyMessageSubscriptionToken token, Type messageType, Action<ITinyMessage> deliver)
            {
                Token = token;
                MessageType = messageType;
                Deliver = deliver;
            }

            public TinyMessageSubscriptionToken Token { get; }
            public Type MessageType { get; }
            public Action<ITinyMessage> Deliver { get; }
        }
    }
}

namespace Elsalix.PowerView.Common.Event
{
    /// <summary>
    /// A harmonic was shown or hidden in the charts.
    /// </summary>
    public class HarmonicToggle : TinyMessageBase
    {
        public HarmonicToggle(object sender, int harmonicNumber, bool visible) : base(sender)
        {
            HarmonicNumber = harmonicNumber;
            Visible = visible;
        }

        public int HarmonicNumber { get; }

        public bool Visible { get; }
    }

    /// <summary>
    /// Harmonics are now shown in percent of the fundamental, or no longer.
    /// </summary>
    public class TogglePercent : TinyMessageBase
    {
        public TogglePercent(object sender, bool inPercent) : base(sender)
        {
            InPercent = inPercent;
        }

        public bool InPercent { get; }
    }
}
