/*
 * Holds a value and raises StateChangeEvent with the new value whenever State is set to something
 * not equal to the current one.
 */
using System;
using Assets.Telriren.UnityTools.UnityExtensions;

namespace Externals.Telriren.UnityUtils.States
{
    public class StateDispatcher<T>
    {
        private T _state;
        public event Action<T> StateChangeEvent;

        public StateDispatcher(T state)
        {
            _state = state;
        }

        /// <summary>
        /// Leaves the state at default(T).
        /// </summary>
        public StateDispatcher()
        {
        }

        public T State
        {
            get { return _state; }
            set
            {
                // object.Equals accepts null on either side; setting an equal value raises
                // nothing.
                if (Equals(_state, value))
                    return;
                _state = value;
                StateChangeEvent.Dispatch(value);
            }
        }
    }
}
