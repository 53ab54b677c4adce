using System.Collections.Generic;

namespace Evrefen.Common
{
    /// <summary>
    /// A queue that keeps only the most recent entries: enqueuing beyond Limit drops the oldest.
    /// </summary>
    public class FixedSizedQueue<T> : Queue<T>
    {
        public FixedSizedQueue(int limit)
        {
            Limit = limit;
        }

        public int Limit { get; private set; }

        public new void Enqueue(T item)
        {
            base.Enqueue(item);
            while (Count > Limit)
            {
                Dequeue();
            }
        }
    }
}
