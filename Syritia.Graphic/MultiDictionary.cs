/*
 * Sorted multimap in which each key holds a List of values, stored under the base IEnumerable
 * value type. GetOrAdd creates the list on first use, Remove drops a key once its last value goes,
 * and SingleValues flattens every value in ascending key order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A SortedDictionary only accepting values of type <see cref="IEnumerable{TValue}"/> that allows an unknown number of elements of type <typeparamref name="TKey"/>.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class MultiDictionary<TKey, TValue> : SortedDictionary<TKey, IEnumerable<TValue>>
    {
        
        /// <summary>
        /// The cast requires each stored value to be a List; an entry added with another
        /// IEnumerable through the base Add(key, IEnumerable) makes it throw InvalidCastException.
        /// </summary>
        public List<TValue> GetOrAdd(TKey key)
        {
            if (!ContainsKey(key))
            {
                Add(key, new List<TValue>());
            }

            return (List<TValue>)this[key];
        }

        /// <summary>
        /// Hides the base Add only for calls that pass a single TValue; duplicate values under one
        /// key are kept.
        /// </summary>
        public new void Add(TKey key, TValue value)
        {
            GetOrAdd(key).Add(value);
        }

        public bool Remove(TKey key, TValue value)
        {
            if (!ContainsKey(key))
            {
                return false;
            }

            List<TValue> list = ((List<TValue>)this[key]);
            bool succeeded = list.Remove(value);
            // Dropping an empty key keeps empty lists out of GetOrAdd and SingleValues; removing
            // the only value under key 3 also removes key 3.
            if (list.Count == 0)
            {
                this.Remove(key);
            }
            return succeeded;
        }

        /// <summary>
        /// Lazily yields values by ascending key, and within a key in the order they were added.
        /// </summary>
        public IEnumerable<TValue> SingleValues
        {
            get
            {
                return from l in Values
                       from v in l
                       select v;
            }
        }
    }
}
