using System.Collections.Generic;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// The arb log as saved to its XML file.
    /// </summary>
    public class ArbLogCollection : List<ArbLogRow>
    {
    }
}
