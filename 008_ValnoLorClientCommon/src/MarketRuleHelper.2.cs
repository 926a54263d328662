/*
 * Declares a public static MarketRuleHelper class whose body holds no members.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Market;

#endregion

namespace ValnoLor.Client.Common
{
    public static class MarketRuleHelper 
    {

    }
}
