/*
 * Packs a list of arb bets into a compact byte payload and unpacks it again. The list constructor
 * normalizes the bets into flat entities, serializes them with protobuf-net and deflates the
 * result into WireData. The byte constructor only stores the payload, and decoding waits until
 * Bets is first read.
 */
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;
using ProtoBuf;
using ICSharpCode.SharpZipLib.Zip.Compression;
using System.IO;

namespace ValnoLor.LightWeightModel.Transport
{
    public class ArbContainer : IBetContainer
    {
        private List<IBetEntityLight> _arbs;

        public ArbContainer(List<IBetEntityLight> arbs)
        {
            _arbs = arbs;
            var normalizer = new ArbNormalizer();
            var entities = normalizer.Normalize(arbs).ToList();

            using (var msi = new MemoryStream())
            {
                // Level 1 is the fastest deflate setting, which trades payload size for speed.
                var deflater = new Deflater(1);
                // The compressing stream must be disposed before ToArray, so that its final
                // deflate block is written into msi.
                using (var compressed = new DeflaterOutputStream(msi, deflater))
                {
                    Serializer.Serialize(compressed, entities);
                }
                WireData = msi.ToArray();
            }

        }

        public ArbContainer(byte[] wireData)
        {
            if (wireData != null)
            {	
                WireData = wireData;
			}
			else
			{		
				// A null payload gives an empty Bets list and leaves WireData null.
				_arbs = new List<IBetEntityLight>();
			}
        }

        public byte[] WireData { get; private set; }
    
        public List<IBetEntityLight> Bets
        {
            get
            {	
                // Decoding happens once. Later reads return the cached list, which is the caller's
                // own list object when the list constructor was used.
                if (_arbs == null)
                {

                    using (var originalStream = new MemoryStream(WireData))
                    {		
                        using (var decompressed = new InflaterInputStream(originalStream))
                        {
                            var entities = Serializer.Deserialize<List<EntityLightBase>>(decompressed);
                            _arbs = new List<IBetEntityLight>();
                            var denormalizer = new ArbDenormalizer();
                            denormalizer.Denormalize(entities).ToList().ForEach(a => _arbs.Add(a));
                        }
                                            
                    }
                }
                return _arbs;

            }

        }
    }
}
