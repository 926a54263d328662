namespace ValnoLor.Calculate.Common
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A single key/value pair. Value may hold any type.
    /// </summary>
    [System.Serializable()]
    public class Statistic : INotifyPropertyChanged
    {
        #region Private variables
        private string _key;
        private object _value;

        #endregion

        #region Public properties
        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                NotifyPropertyChanged("Key");
            }
        }
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public T GetValue<T>()
        {
            // Convert.ChangeType needs an IConvertible value. A stored int 5 gives 5L for
            // GetValue<long>() and "5" for GetValue<string>(). A null value throws for value-type
            // targets, and nullable targets are not supported.
            return (T)Convert.ChangeType(_value, typeof(T));
        }
        #endregion

        #region Ctor
        public Statistic()
        {
        }

        public Statistic(string key, object value)
        {
            _key = key;
            _value = value;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            // Keys are ordered culture-sensitively and case-sensitively, and null keys sort first.
            // This throws InvalidCastException if either argument is not a Statistic.
            return string.Compare(((Statistic)x).Key, ((Statistic)y).Key);
        }

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public int Compare(Statistic x, Statistic y)
        {
            return string.Compare(x.Key, y.Key);
        }


        /// <summary>
        /// Gets a value indicating whether this <see cref="Statistic"/> is incrementable.
        /// </summary>
        /// <value><c>true</c> if incrementable; otherwise, <c>false</c>.</value>
        public bool Incrementable
        {
            get
            {
                // This counts long and short values too, though Increment changes only int values.
                // Decimal gives false even though Increment(decimal) adds to it.
                if (Value is int || Value is long || Value is short)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Increments this instance.
        /// </summary>
        public void Increment()
        {
            if (!(_value is int))
                return; // only handles int incrementals, client can handle long, short or any other incrementable data types itself

            // The field is written directly, so PropertyChanged is not raised. In an unchecked
            // context, int.MaxValue + 1 wraps to int.MinValue.
            _value = (int)Value + 1;
        }

        public void Increment(int count)
        {
            if (!(_value is int))
                return; // only handles int incrementals, client can handle long, short or any other incrementable data types itself

            // Negative counts subtract: a value of 7 with count -3 gives 4.
            _value = (int)Value + count;
        }

        public void Increment(decimal count)
        {
            if (!(_value is decimal))
                return; // only handles decimal incrementals

            // Decimal addition throws OverflowException past decimal.MaxValue instead of wrapping.
            _value = (decimal)Value + count;
        }
    }
}
