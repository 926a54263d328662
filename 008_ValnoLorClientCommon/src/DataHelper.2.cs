/*
 * Declares a public DataHelper class whose body holds no members.
 */
#region Using

using System.Data;

#endregion

namespace ValnoLor.Client.Common
{
    public class DataHelper
    {
    }
}
