/*
 * Holds one value and invokes ValueChanged with the new value on every set, including a set to an
 * equal value.
 */
using System;

namespace Fenratro.Data
{
    public class EventBasedValue<T>
    {
        public Action<T> ValueChanged;
        private T _value;
        public T Value {
            get => _value;
            set {
                _value = value;
                ValueChanged?.Invoke(value);
            }
        }
    }
}
