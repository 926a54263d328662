/*
 * Exposes two icons as static properties, each getter returning its entry from Resources.
 */
using System.Drawing;
namespace ValnoLor.Client.Properties
{
  class ResourcesHelper
  {
    public static Icon Icon
    {
      get
      {
        return Resources.ValnoLor;
      }
    }
    public static Icon BetfairIcon
    {
      get
      {
        return Resources.Betfair;
      }
    }
  }
}
