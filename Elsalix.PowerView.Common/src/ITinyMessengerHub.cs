namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A message passed through a messenger hub; Sender is the object that sent it.
    /// </summary>
    public interface ITinyMessage
    {
        object Sender { get; }
    }

    /// <summary>
    /// A messenger hub, as far as a subscription token needs it: the token unsubscribes itself.
    /// </summary>
    public interface ITinyMessengerHub
    {
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;
    }
}
