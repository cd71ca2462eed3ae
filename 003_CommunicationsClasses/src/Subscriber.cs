/*
 * Registers and removes handlers on a publisher. Both calls cast it to Publisher<T>, so any other
 * IPublisher<T> implementation throws InvalidCastException.
 */
namespace CommunicationsClasses
{
    public class Subscriber<T> : ISubscriber<T>
    {
        private IPublisher<T> publisher;
        public Subscriber(IPublisher<T> publisher)
        {
            this.publisher = publisher;
        }

        public void Subscribe(IHandler<T> handler)
        {
            ((Publisher<T>)publisher).Add(handler);
        }

        public void Unsubscribe(IHandler<T> handler)
        {
            ((Publisher<T>)publisher).Remove(handler);
        }
    }
}
