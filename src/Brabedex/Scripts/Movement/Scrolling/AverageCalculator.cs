/*
 * Keeps a sliding window of the latest Vector2 samples: AddValue enqueues and drops the oldest
 * beyond the window size, GetAverage returns their mean, and Clear starts over.
 */
using Assets.Telriren.UnityUtils.Extensions;

using System.Collections.Generic;

using UnityEngine;

namespace Brabedex.Scripts.Movement.Scrolling
{
    public class AverageCalculator
    {
        private readonly int _count;
        private readonly Queue<Vector2> _values = new Queue<Vector2>();

        public AverageCalculator(int count)
        {
            _count = count;
        }

        public bool IsEmpty
        {
            get
            {
                return _values.IsEmpty();
            }
        }

        public void AddValue(Vector2 value)
        {
            _values.Enqueue(value);

            // With a window of 0 or less every new sample is dropped at once, so the queue stays
            // empty and GetAverage returns zero.
            if (_values.Count > _count)
            {
                _values.Dequeue();
            }
        }

        public Vector2 GetAverage()
        {
            // An empty queue returns zero, so callers check IsEmpty to tell no samples from a zero
            // mean.
            if (_values.IsEmpty())
            {
                return Vector2.zero;
            }

            var result = new Vector2();

            foreach (var value in _values)
            {
                result += value;
            }

            return result / _values.Count;
        }

        public void Clear()
        {
            _values.Clear();
        }
    }
}
