/*
 * Gives its base bookmaker class a second type name that adds nothing: the parameterless
 * constructor only calls the base constructor.
 */
namespace ValnoLor.AutoSurf.Bookmaker
{
    using System.Windows.Forms;

    using static BetFairAPI;
    using Gecko;
    using Gecko.DOM;
    using Gecko.ValnoLor;

    using Newtonsoft.Json;
    
    using ValnoLor.Common;
    using ValnoLor.AutoSurf;
    using ValnoLor.Logging;


    class BetFairAPI : BetFair
    {
        public BetFairAPI()
            : base()
        {}
    }
}
