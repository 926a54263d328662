using System;

namespace ValnoLor.Common.Constants
{
    public static class ArbTypes
    {
        /// <summary>
        /// The arb type of a calculation group name; Unknown when it names none.
        /// </summary>
        public static ArbTypeID ParseToEnum(string calculationGroup)
        {
            ArbTypeID id;
            return Enum.TryParse(calculationGroup, out id) ? id : ArbTypeID.Unknown;
        }

        /// <summary>
        /// Bets in an arb of the group: one for a value bet, two for two-way types, three otherwise.
        /// </summary>
        public static int NumOutcomes(string calculationGroup)
        {
            switch (ParseToEnum(calculationGroup))
            {
                case ArbTypeID.DirectArb: case ArbTypeID.DNB_1X2:
                    return 1;
                case ArbTypeID.Unknown: case ArbTypeID.Normal: case ArbTypeID.One: case ArbTypeID.A1:
                case ArbTypeID.TwoWay: case ArbTypeID.EuroFootball:
                    return 2;
                default:
                    return 3;
            }
        }
    }
}
