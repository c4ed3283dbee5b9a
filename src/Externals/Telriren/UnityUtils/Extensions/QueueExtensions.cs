/*
 * Adds the items of a sequence to the back of a queue, in the order the sequence yields them.
 */
using System.Collections.Generic;

namespace Externals.Telriren.UnityUtils.Extensions
{
    public static class QueueExtensions
    {
        public static void EnqueueAll<T>(this Queue<T> queue, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                queue.Enqueue(item);
            }
        }
    }
}
