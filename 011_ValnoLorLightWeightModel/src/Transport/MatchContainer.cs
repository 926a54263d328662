/*
 * Stores matches in a dictionary by the key the Key setting selects, merging the odds of matches
 * that share a key. For transport it packs the matches into wireData: normalized,
 * protobuf-serialized and deflated. The packed bytes are cached until Add changes the content, and
 * setting WireData drops the unpacked matches. The Held property unpacks them again on first use,
 * with the denormalizer of ApplicationCode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ProtoBuf;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Utils;

namespace ValnoLor.LightWeightModel.Transport
{
    /// <summary>
    /// Matches keyed by MatchID or BookmakerMatchId; a match added under a key already held gives
    /// its odds to the held match. Serialized (binary or XML) as WireData: the normalized matches,
    /// protobuf-serialized, then deflated. A read container unpacks them on the first read of
    /// Matches, with the denormalizer of its ApplicationCode.
    /// </summary>
    [Serializable]
    public class MatchContainer
    {
        /// <summary>
        /// Null means the container holds only packed bytes not yet unpacked; the field is skipped
        /// by serialization, so only wireData travels.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, MatchEntityLight> matches;

        /// <summary>
        /// Cached packed form: cleared by Add and rebuilt on the next read of WireData.
        /// </summary>
        private byte[] wireData;

        public MatchContainer()
            : this(MatchContainerKey.BookmakerMatchId, null)
        {
        }

        public MatchContainer(MatchContainerKey key, string applicationCode)
        {
            Key = key;
            ApplicationCode = applicationCode;
            matches = new Dictionary<string, MatchEntityLight>();
        }

        public MatchContainerKey Key { get; set; }

        /// <summary>
        /// Not serialized, so a deserialized container has a null ApplicationCode unless it is set
        /// before the first read of Matches picks the denormalizer.
        /// </summary>
        [field: NonSerialized]
        public string ApplicationCode { get; set; }

        public bool NotDeserialized
        {
            get { return matches == null; }
        }

        private Func<MatchEntityLight, string> KeySelector
        {
            get { return KeySelectorFor(Key); }
        }

        private static Func<MatchEntityLight, string> KeySelectorFor(MatchContainerKey key)
        {
            // Any key other than MatchID selects BookmakerMatchId.
            if (key == MatchContainerKey.MatchID)
                return m => m.MatchID;
            return m => m.BookmakerMatchId;
        }

        [XmlIgnore]
        public IEnumerable<MatchEntityLight> Matches
        {
            get { return Held.Values; }
        }

        private Dictionary<string, MatchEntityLight> Held
        {
            get
            {
                if (matches == null)
                {
                    using (var ms = new MemoryStream(wireData))
                    using (var inflated = new InflaterInputStream(ms))
                    {
                        // Inflates the bytes and reads the normalized entity list back with
                        // protobuf; ToDictionary throws if two denormalized matches share a key.
                        var entities = Serializer.Deserialize<List<EntityLightBase>>(inflated);
                        matches = DenormalizerFactory.Get(ApplicationCode)
                            .DenormalizeMatches(entities, KeySelector).ToDictionary(KeySelector);
                    }
                }
                return matches;
            }
        }

        /// <summary>
        /// Number of odds held.
        /// </summary>
        public int Weight
        {
            // Reading this unpacks the wire data when it has not been unpacked yet.
            get { return Matches.Sum(m => m.Odds.Count); }
        }

        public byte[] WireData
        {
            get
            {
                if (wireData == null)
                {
                    using (var ms = new MemoryStream())
                    {
                        // Level 1 favours speed over size; disposing the deflater first finishes
                        // the compressed stream, and ToArray still works on the closed
                        // MemoryStream.
                        using (var deflated = new DeflaterOutputStream(ms, new Deflater(1)))
                        {
                            Serializer.Serialize(deflated, new ArbNormalizer().NormalizeMatches(matches.Values, KeySelector).ToList());
                        }
                        wireData = ms.ToArray();
                    }
                }
                return wireData;
            }
            set
            {
                wireData = value;
                // Dropping the unpacked matches makes the next read unpack the new bytes.
                matches = null;
            }
        }

        public void Add(MatchEntityLight match)
        {
            var key = KeySelector(match);
            MatchEntityLight held;
            // Going through Held unpacks first, so the dictionary exists for the add below; a held
            // key gets the new odds appended, and the passed match itself is not stored.
            if (Held.TryGetValue(key, out held))
                held.Odds.AddRange(match.Odds);
            else
                matches.Add(key, match);
            // Clears the cache so the next WireData read repacks with the added odds.
            wireData = null;
        }

        public void AddClone(MatchEntityLight match)
        {
            // A new key stores the passed object itself, and later merges append to its Odds, so
            // the copy keeps the caller's match unchanged.
            Add((MatchEntityLight)match.DeepCopyFast());
        }

        /// <summary>
        /// One container per key. Where the reference bookmaker has a match under the key, the
        /// held match records whether it is reversed towards that one.
        /// </summary>
        public static List<MatchContainer> SplitMatches(IEnumerable<MatchEntityLight> matches, MatchContainerKey key, string applicationCode, BookmakerEnum referenceBookmaker)
        {
            var containers = new List<MatchContainer>();
            // Example: matches keyed "a", "a", "b" give two containers, the first holding the
            // first "a" match with the second's odds appended.
            foreach (var group in matches.GroupBy(KeySelectorFor(key)))
            {
                var container = new MatchContainer(key, applicationCode);
                foreach (var match in group)
                    container.Add(match);
                // The reference bookmaker is matched by its enum name; since every match in the
                // group has the same key, the container holds one match, which gets the flag.
                var reference = group.FirstOrDefault(m => m.Bookmaker == referenceBookmaker.ToString());
                if (reference != null)
                    foreach (var match in container.Matches)
                        match.ReversedTowardsReferenceBookmaker = match.IsReversed(reference);
                containers.Add(container);
            }
            return containers;
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // Packs before serialization, so wireData is filled even when the container was only
            // built with Add.
            wireData = WireData;
        }

        public override bool Equals(object obj)
        {
            var other = obj as MatchContainer;
            // Compares the packed bytes, packing either side if needed; GetHashCode uses only Key,
            // so equal containers share a hash.
            return other != null && Key == other.Key && WireData.SequenceEqual(other.WireData);
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }
}
