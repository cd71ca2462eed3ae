/*
 * Generic publish/subscribe contracts: a publisher notifies items, a subscriber registers or
 * removes handlers, and each handler processes a message and is disposable.
 */
namespace CommunicationsClasses
{
    public interface IPublisher<T>
    {
        void Notify(T item);
    }

    public interface ISubscriber<T>
    {
        void Subscribe(IHandler<T> handler);
        void Unsubscribe(IHandler<T> handler);
    }


    public interface IHandler<T> : System.IDisposable
    {
        void Process(T msg);
    }
}
