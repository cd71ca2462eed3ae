/*
 * Delivers items to handlers that are held by weak reference, so subscribing does not keep a
 * handler alive. A handler nothing else references may be collected and then drops out silently.
 */
using System;
using System.Collections.Generic;

namespace CommunicationsClasses
{
    public class Publisher<T> : IPublisher<T>
    {
        private readonly List<WeakReference> handlers = new List<WeakReference>();

        public void Add(IHandler<T> handler)
        {
            lock (handlers)
                handlers.Add(new WeakReference(handler));
        }

        public void Remove(IHandler<T> handler)
        {
            lock (handlers)
                handlers.RemoveAll(r => !r.IsAlive || ReferenceEquals(r.Target, handler));
        }

        public void Notify(T item)
        {
            // Dead entries are pruned and live targets are copied under the lock. Process runs
            // outside the lock, so handlers can subscribe or unsubscribe without altering the list
            // being enumerated.
            List<IHandler<T>> alive = new List<IHandler<T>>();
            lock (handlers)
            {
                handlers.RemoveAll(r => !r.IsAlive);
                foreach (WeakReference r in handlers)
                    if (r.Target is IHandler<T> h)
                        alive.Add(h);
            }
            foreach (IHandler<T> h in alive)
                h.Process(item);
        }
    }
}
