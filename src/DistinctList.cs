/*
 * Keeps a list that admits each value once, checking a parallel HashSet before appending and
 * counting rejected duplicates in dupl.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OOWordGenerator3
{
    class DistinctList<T> : List<T>
    {
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
                Add(item);
        }

        /// <summary>
        /// This hides List&lt;T&gt;.Add rather than overriding it, so the filtering holds only
        /// through a DistinctList&lt;T&gt; reference.
        /// </summary>
        public void Add(T item)
        {
            if (!this.keys.Contains(item))
            {
                base.Add(item);
                this.keys.Add(item);
            }
            else
            {
                dupl++;
            }
        }

        HashSet<T> keys = new HashSet<T>();

        int dupl = 0;
    }
}
