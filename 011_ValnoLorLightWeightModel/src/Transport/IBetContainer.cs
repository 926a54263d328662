/*
 * Exposes a byte array and a list of bets through getter-only properties.
 */
using System.Collections.Generic;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Transport
{
	public interface IBetContainer
	{
		byte[] WireData { get; }
		List<IBetEntityLight> Bets { get; }
	}
}
