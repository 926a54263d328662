/*
 * Describes the change between two ArbData snapshots as an ordered list of operations plus the
 * hashes of the source and target data. ArbData.GenerateDelta fills it through AddOperation and
 * sets From and To, and ApplyDelta reads Operations in order. For transport it is serialized with
 * protobuf-net into a level-9 deflate stream and cached as WireData; FromWireData rebuilds a delta
 * from such bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using ProtoBuf;

namespace ValnoLor.LightWeightModel.Transport
{
    [ProtoContract]
    public class ArbDataDelta
    {
        /// <summary>
        /// Order matters: ApplyDelta expects operations sorted by ID, which is the order
        /// GenerateDelta adds them in.
        /// </summary>
        private List<DeltaOperation> operations;

        public ArbDataDelta()
        {
            this.operations = new List<DeltaOperation>();
        }

        public void AddOperation(DeltaOperation operation)
        {
            this.operations.Add(operation);
        }

        [ProtoMember(1)]
        public IList<DeltaOperation> Operations
        {
            get { return this.operations; }
        }

        [ProtoMember(2)]
        public string From { get; internal set; }

        [ProtoMember(3)]
        public string To { get; internal set; }

        public bool IsFullReset
        {
            get
            {
                // A From equal to this fixed hash marks a full reset, and ApplyDeltas then starts
                // from ArbData.Empty.
                return From.Equals("d41d8cd98f00b204e9800998ecf8427e");
            }
        }

        private byte[] wireDataField;

        public byte[] WireData
        {
            get
            {
                // Serialized once and cached, so operations added after the first access do not
                // appear in the bytes.
                if (this.wireDataField == null)
                {
                    using (var ms = new MemoryStream())
                    {
                        var deflateLevel = new ICSharpCode.SharpZipLib.Zip.Compression.Deflater(9);
                        using (var ds = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(ms, deflateLevel))
                        {
                            Serializer.Serialize(ds, this);
                        }
                        // The deflater stream is disposed before ToArray, so all of its compressed
                        // output has been written to the memory stream.
                        this.wireDataField = ms.ToArray();
                    }
                }
                
                return this.wireDataField;
            }
        }

        /// <summary>
        /// -1 means not yet measured; reading WireDataLength forces WireData to be built.
        /// </summary>
        private int wireDataLengthField = -1;

        public int WireDataLength
        {
            get
            {
                if (this.wireDataLengthField == -1)
                {
                    this.wireDataLengthField = WireData.Length;
                }

                return this.wireDataLengthField;
            }
        }

        /// <summary>
        /// The inverse of WireData: inflates the bytes and deserializes them with protobuf-net.
        /// </summary>
        public static ArbDataDelta FromWireData(byte[] wireData)
        {
            using (var ms = new MemoryStream(wireData))
            {
                using (var ds = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(ms))
                {
                    return Serializer.Deserialize<ArbDataDelta>(ds);
                }
            }
        }

        public IEnumerable<Removal> Removals
        {
            get { return this.operations.Removals(); }
        }

        public IEnumerable<Modification> Modifications
        {
            get { return this.operations.Modifications(); }
        }

        public IEnumerable<Addition> Additions
        {
            get { return this.operations.Additions(); }
        }

        public override bool Equals(object obj)
        {
            if (obj is ArbDataDelta)
                return this.Equals(obj as ArbDataDelta);
            else
                return false;
        }

        /// <summary>
        /// Equal only when both hashes match and the operations are pairwise equal in the same
        /// order.
        /// </summary>
        private bool Equals(ArbDataDelta other)
        {
            if (this.From != other.From
             || this.To != other.To)
            {
                return false;
            }
            else
            {
                if (this.operations.Count == other.operations.Count)
                {
                    for (int i = 0; i < this.operations.Count; i++)
                    {
                        if (!this.operations[i].Equals(other.operations[i]))
                            return false;
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
        }
        public override int GetHashCode()
        {
            // Based only on From and To, which fits Equals because equal deltas share both values.
            return (this.From + this.To).GetHashCode();
        }
    }
}
