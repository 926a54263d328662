/*
 * Wraps another IArbData and forwards the entity list, arb count and cloning to it. Delta
 * generation, delta application and the hash are left to subclasses, so each subclass decides
 * whether to pass these on or to rewrap the result.
 */
using System;
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.Client.Common
{
  public abstract class ArbDataDecorator : IArbData
  {
    protected readonly IArbData decoratedArbData;

    protected ArbDataDecorator(IArbData decoratedArbData)
    {
      this.decoratedArbData = decoratedArbData;
    }

    public abstract ArbDataDelta GenerateDelta(IArbData arbData);

    public abstract IArbData ApplyDelta(ArbDataDelta delta);

    public abstract IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas);

    #region IArbData Members

    public IEnumerable<EntityLightBase> EntityList
    {
      get { return decoratedArbData.EntityList; }
    }

    public int ArbCount
    {
      get { return decoratedArbData.ArbCount; }
    }

    /// <summary>
    /// Returns the wrapped object's clone, so the copy is not wrapped by this decorator.
    /// </summary>
    public IArbData Clone()
    {
      return decoratedArbData.Clone();
    }

    #endregion

    #region IHash Members

    public abstract String Hash { get; }

    #endregion
  }
}
