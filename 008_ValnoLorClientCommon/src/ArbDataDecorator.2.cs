/*
 * Base for wrappers around an IArbData. The entity list, arb count and Clone are passed straight
 * to the wrapped instance, while subclasses must supply delta generation, delta application and
 * Hash themselves.
 */
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.Client.Common
{
    public abstract class ArbDataDecorator : IArbData
    {
        protected readonly IArbData decoratedArbData;

        public IEnumerable<EntityLightBase> EntityList
        {
            get { return decoratedArbData.EntityList; }
        }

        public int ArbCount
        {
            get { return decoratedArbData.ArbCount; }
        }

        protected ArbDataDecorator(IArbData decoratedArbData)
        {
            this.decoratedArbData = decoratedArbData;
        }

        /// <summary>
        /// Returns the wrapped object's clone, so the copy is not wrapped in this decorator.
        /// </summary>
        public IArbData Clone()
        {
            return decoratedArbData.Clone();
        }

        public abstract ArbDataDelta GenerateDelta(IArbData arbData);
        public abstract IArbData ApplyDelta(ArbDataDelta delta);
        public abstract IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas);

        public abstract string Hash { get; }
    }
}
