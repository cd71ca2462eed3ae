using System;
using System.Collections.Generic;

namespace CommunicationsClasses
{
    public class Publisher<T> : IPublisher<T>
    {
        /// <summary>
        /// Weak references let handlers be collected without an explicit unsubscribe.
        /// </summary>
        private readonly List<WeakReference> handlers = new List<WeakReference>();
    }
}
