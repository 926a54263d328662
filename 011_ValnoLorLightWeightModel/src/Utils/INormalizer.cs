/*
 * Declares a single operation mapping a sequence of IBetEntityLight items to EntityLightBase
 * items.
 */
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
  public interface INormalizer
  {
    IEnumerable<EntityLightBase> Normalize(IEnumerable<IBetEntityLight> bets);
  }
}
