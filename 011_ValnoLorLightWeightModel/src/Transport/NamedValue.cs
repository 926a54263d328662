using System;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Represents a generic key/value pair and can be used in arrays and in any enumerable.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(1, typeof(NamedValue<int>))]
    [ProtoInclude(2, typeof(NamedValue<decimal>))]
    [ProtoInclude(3, typeof(NamedValue<bool>))]
    [ProtoInclude(4, typeof(NamedValue<DateTime>))]
    [ProtoInclude(5, typeof(NamedValue<string>))]
    [ProtoInclude(6, typeof(NamedDecimal))]
    public abstract class NamedValue
    {
        /// <summary>
        /// Key is serialized here and the typed value by each subtype; which subtype is used is
        /// recorded by the ProtoInclude tags above.
        /// </summary>
        [ProtoMember(7)]
        public string Key { get; private set; }
        public object Value { get; protected set; }

        /// <param name="key">key</param>
        /// <param name="value">value</param>
        protected NamedValue(string key, object value)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            Key = key;
            Value = value;
        }

        /// <summary>
        /// Parameterless constructor for protobuf-net, which fills Key and Value after
        /// construction.
        /// </summary>
        protected NamedValue()
        {
        }
        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>A value indicating equality.</returns>
        public override bool Equals(object obj)
        {
            var namedValue = obj as NamedValue;
            if (namedValue == null)
                return false;

            // The runtime types must match, so NamedValue<int> 1 never equals NamedValue<decimal>
            // 1 even with the same key; values compare by object.Equals, so boxed values compare
            // by content.
            return namedValue.Key == Key && namedValue.GetType() == GetType() && object.Equals(namedValue.Value, Value);
        }
    }
}
