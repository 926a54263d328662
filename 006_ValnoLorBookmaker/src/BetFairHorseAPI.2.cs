/*
 * Reuses everything from BetFair, including domains, commission settings, time zone and rule
 * lookups. It overrides only the identity, display name and sport list, so this variant covers
 * horse racing alone.
 */
using System.Collections.Generic;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    /*
     * Betfair API for horses
     */
    public class BetFairHorseAPI : BetFair
    {
        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetfairHorseAPI; }
        }

        public override string DisplayName
        {
            get { return "BetfairHorse"; }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Horse,
                       };
            }
        }
        #endregion Properties
    }
}
