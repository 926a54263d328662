using System;
using System.ComponentModel;

namespace ValnoLor.Calculate.Common
{
    [Serializable]
    public class StatisticsCollection : BindingList<Statistic>
    {
        /// <summary>
        /// Check if a statistic is contained in the collection already
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool Contains(Statistic s)
        {
            return IndexOf(s) != -1;
        }
        /// <summary>
        /// Find a statistic and return its index in the collection - return -1 if it does not exist
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public int IndexOf(Statistic s)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Key.Equals(s.Key))
                    return i;
            }
            return -1;
        }
    }
}
