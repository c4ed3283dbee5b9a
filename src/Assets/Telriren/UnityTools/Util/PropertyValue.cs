/*
 * Tracks whether a value has changed since it was last read. It starts dirty, the setter marks it
 * dirty only on a real change, and Clear returns the dirty state and resets it.
 */
using System;
using System.Collections.Generic;

namespace Assets.Telriren.UnityTools.Util {
    public class PropertyValue<T> where T : IEquatable<T> {
        private bool _isDirty = true;

        private T _value;
        public T Value {
            get { return _value;}
            set {
                if(!EqualityComparer<T>.Default.Equals(_value, value)) {
                    _value = value;
                    _isDirty = true;
                }
            }
        }

        public bool IsDirty => _isDirty;

        /// <summary>
        /// Polling Clear both reports a pending change and consumes it, so a second call returns
        /// false.
        /// </summary>
        public bool Clear() {
            var result = _isDirty;
            _isDirty = false;
            return result;
        }
    }
}
