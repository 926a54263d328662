using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Named value of type T; the value travels as member 1 of the subtype message.
    /// </summary>
    [ProtoContract]
    public class NamedValue<T> : NamedValue
    {
        public NamedValue(string key, T value)
            : base(key, value)
        {
        }

        private NamedValue()
        {
            // protobuf-net writes no zero or false value, so that value is the default here.
            Value = default(T);
        }

        [ProtoMember(1)]
        private T TypedValue
        {
            get { return (T)Value; }
            set { Value = value; }
        }
    }
}
