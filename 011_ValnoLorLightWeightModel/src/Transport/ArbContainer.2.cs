/*
 * Carries a list of ArbEntityLight either as objects or as a compressed protobuf byte array,
 * converting between the two. Building from objects normalizes, serializes and deflates at once.
 * Building from bytes defers inflating, deserializing and denormalizing until Arbs is first read,
 * then caches the result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ValnoLor.LightWeightModel.Utils;
namespace ValnoLor.LightWeightModel.Transport
{
	public class ArbContainer
	{
		private List<ArbEntityLight> _arbs;
		private byte[] _wireData;
		public ArbContainer(List<ArbEntityLight> arbs)
		{
			_arbs = arbs;
			List<EntityLightBase> arbitrageBetsWire = Normalizer.NormalizeArbs(arbs).ToList<EntityLightBase>();
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// Level 1 favours speed over compression ratio.
				Deflater deflater = new Deflater(1);
				using (DeflaterOutputStream deflaterOutputStream = new DeflaterOutputStream(memoryStream, deflater))
				{
					// The deflate stream must be disposed before ToArray so its final compressed
					// block is flushed into memoryStream.
					Serializer.Serialize<List<EntityLightBase>>(deflaterOutputStream, arbitrageBetsWire);
				}
				this.WireData = memoryStream.ToArray();
			}
		}
		public ArbContainer(byte[] wireData)
		{
			if (wireData != null)
			{
				this.WireData = wireData;
				return;
			}
			// A null array gives an empty list and leaves WireData null.
			this._arbs = new List<ArbEntityLight>();
		}
		public byte[] WireData
		{
			get
			{
				return this._wireData;
			}
			private set
			{
				this._wireData = value;
			}
		}
		public List<ArbEntityLight> Arbs
		{
			get
			{
				// A null _arbs means the bytes have not been decoded yet.
				if (this._arbs == null)
				{
					using (MemoryStream memoryStream = new MemoryStream(this.WireData))
					{
						using (InflaterInputStream inflaterInputStream = new InflaterInputStream(memoryStream))
						{
							List<EntityLightBase> list = Serializer.Deserialize<List<EntityLightBase>>(inflaterInputStream);
							this._arbs = Denormalizer.Default.DenormalizeArbs(list).ToList<ArbEntityLight>();
						}
					}
				}
				return this._arbs;
			}
		}
	}
}
