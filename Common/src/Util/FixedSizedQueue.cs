using System.Collections.Concurrent;

namespace Common.Util
{
    /// <summary>A queue that drops its oldest items once it holds more than its limit.</summary>
    public class FixedSizedQueue<T> : ConcurrentQueue<T>
    {
        private readonly int limit;

        public FixedSizedQueue(int limit)
        {
            this.limit = limit;
        }

        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            T dropped;
            while (Count > limit && TryDequeue(out dropped)) { }
        }
    }
}
