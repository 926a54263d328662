using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Named decimal; like the entities' decimals it travels as a DecimalDto.
    /// </summary>
    [ProtoContract]
    public class NamedDecimal : NamedValue
    {
        public NamedDecimal(string key, decimal value)
            : base(key, value)
        {
        }

        private NamedDecimal()
        {
        }

        [ProtoMember(1)]
        private DecimalDto ValueDto
        {
            get { return (decimal?)Value; }
            set { Value = (decimal)value; }
        }
    }
}
