/*
 * Does for value bets what the arb container does for arbs. The list constructor flattens the bets
 * with ValuebetNormalizer, protobuf-serializes the entities and deflates them into WireData. The
 * byte constructor keeps the payload, and Bets decodes it lazily through ValueBetDenormalizer on
 * first access.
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
    public class ValueBetContainer : IBetContainer
    {
        private List<IBetEntityLight> _bets;

        public ValueBetContainer(List<IBetEntityLight> bets)
        {
            _bets = bets;
            var normalizer = new ValuebetNormalizer();
            // ToList materializes the normalized entities before serialization. The list holds
            // each distinct entity once, plus link records.
            var entities = normalizer.Normalize(bets).ToList();

            using (var msi = new MemoryStream())
            {
                // Level 1 picks the fastest compression over the smallest output.
                var deflater = new Deflater(1);
                // Disposing the compressing stream finishes the deflate data, so msi is complete
                // when ToArray runs.
                using (var compressed = new DeflaterOutputStream(msi, deflater))
                {
                    Serializer.Serialize(compressed, entities);
                }
                WireData = msi.ToArray();
            }

        }

        public ValueBetContainer(byte[] wireData)
        {
            if (wireData != null)
            {
                WireData = wireData;
            }
            else
            {
                // With no payload, WireData stays null and Bets returns this empty list without
                // decoding anything.
                _bets = new List<IBetEntityLight>();
            }
        }

        public byte[] WireData { get; private set; }
    
        public List<IBetEntityLight> Bets
        {
            get
            {
                // _bets is null only after the byte constructor received data. The first read
                // inflates and deserializes, and later reads reuse the cached list.
                if (_bets == null)
                {

                    using (var originalStream = new MemoryStream(WireData))
                    {
                        using (var decompressed = new InflaterInputStream(originalStream))
                        {
                            var entities = Serializer.Deserialize<List<EntityLightBase>>(decompressed);
                            _bets = new List<IBetEntityLight>();
                            var denormalizer = new ValueBetDenormalizer();
                            denormalizer.Denormalize(entities).ToList().ForEach(b => _bets.Add(b));
                        }
                                            
                    }
                }
                return _bets;

            }

        }
    }
}
