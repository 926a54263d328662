/*
 * Bundles light-weight entities into typed lists so they can be written as one XML document inside
 * a zip archive and read back. The list constructor splits a mixed entity list by runtime type.
 * Save serializes the whole wrapper with XmlSerializer into a single zip entry, and Load unzips
 * the first entry and deserializes it. Entities flattens the lists back into one sequence, and
 * SortLists orders each list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ProtoBuf;
using ValnoLor.Calculate.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ValnoLor.LightWeightModel.Utils
{
    // You can serialize Differently, XML Serialization does not serialize all fields and also does not serialize Interface List Properties
    public class SerializationWrapper
    {
        public List<ArbEntityLight> Arbs { get; set; }
        public List<ArbEntityLight> Valuebets { get; set; }
        public List<MatchEntityLight> Matches { get; set; }
        public List<MatchParticipantEntityLight> MatchParticipants { get; set; }
        public List<ParticipantEntityLight> Participants { get; set; }
        public List<OddsEntityLight> Odds { get; set; }
        public List<ValueBetEntityLight> ValueBets { get; set; }
        public List<BetOddsEntityLight> BetOdds { get; set; }

        /// <summary>
        /// Excluded from XML because it is computed from the lists. It is enumerated lazily in a
        /// fixed order: arbs, value bets, bet odds, matches, match participants, participants, then
        /// odds.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<EntityLightBase> Entities
        {
            get
            {
                foreach (var arb in Arbs)
                {
                    yield return arb;
                }
                foreach (var vb in ValueBets)
                {
                    yield return vb;
                }
                foreach (var odd in BetOdds)
                {
                    yield return odd;
                }
                foreach (var m in Matches)
                {
                    yield return m;
                }
                foreach (var mp in MatchParticipants)
                {
                    yield return mp;
                }
                foreach (var p in Participants)
                {
                    yield return p;
                }
                foreach (var o in Odds)
                {
                    yield return o;
                }
            }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. Starting with empty lists lets
        /// Entities and SortLists work on a new wrapper, or on a deserialized one whose XML lacks
        /// some lists.
        /// </summary>
        public SerializationWrapper()
        {
            Arbs = new List<ArbEntityLight>();
            ValueBets = new List<ValueBetEntityLight>();
            Matches = new List<MatchEntityLight>();
            MatchParticipants = new List<MatchParticipantEntityLight>();
            Participants = new List<ParticipantEntityLight>();
            BetOdds = new List<BetOddsEntityLight>();
            Odds = new List<OddsEntityLight>();
            ValueBets = new List<ValueBetEntityLight>();
        }

        /// <summary>
        /// OfType filters by runtime type and skips nulls, so entities of other types are dropped.
        /// For example, a list of two matches and one participant puts both matches in Matches and
        /// the participant in Participants.
        /// </summary>
        public SerializationWrapper(List<EntityLightBase> entities)
        {
            Arbs = entities.OfType<ArbEntityLight>().ToList();
            ValueBets = entities.OfType<ValueBetEntityLight>().ToList();
            Matches = entities.OfType<MatchEntityLight>().ToList();
            MatchParticipants = entities.OfType<MatchParticipantEntityLight>().ToList();
            Participants = entities.OfType<ParticipantEntityLight>().ToList();
            BetOdds = entities.OfType<BetOddsEntityLight>().ToList();
            Odds = entities.OfType<OddsEntityLight>().ToList();
            ValueBets = entities.OfType<ValueBetEntityLight>().ToList();
        }

        /// <summary>
        /// File.Create creates the file, or truncates it if it already exists.
        /// </summary>
        public void Save(string fileName)
        {
            using (var fs = File.Create(fileName))
                Save(fileName, fs);
        }

        /// <summary>
        /// The file name is still passed on because it also names the zip entry.
        /// </summary>
        public void Save(string fileName, DiskSpaceWatcher diskSpaceWatcher)
        {
            using (var fs = diskSpaceWatcher.CreateStream(fileName))
            {
                Save(fileName, fs);
            }
        }

        private void Save(string fileName, Stream fs)
        {
            using (var zipOutputStream = new ZipOutputStream(fs))
            {
                // -1 selects the deflater's default compression level.
                zipOutputStream.SetLevel(-1);
                // The entry takes the archive's base name plus .xml, so report.zip gets an entry
                // named report.xml.
                var zipEntry = new ZipEntry(Path.GetFileNameWithoutExtension(fileName) + ".xml");
                zipOutputStream.PutNextEntry(zipEntry);
                var serializer = new XmlSerializer(typeof(SerializationWrapper));
                // Serialization must finish inside the using block, because disposing the zip
                // stream completes the entry and writes the archive directory.
                serializer.Serialize(zipOutputStream, this);
            }
        }

        public static SerializationWrapper Load(string fileName)
        {
            SerializationWrapper result;
            using (var fs = File.OpenRead(fileName))
            using (var zs = new ZipInputStream(fs))
            {
                // Only the first entry is read. GetNextEntry positions the stream at that entry's
                // data, so the XML reader consumes just that entry.
                var zipEntry = zs.GetNextEntry();
                var serializer = new XmlSerializer(typeof(SerializationWrapper));
                // DTDs are refused, no external resources are resolved while parsing, and
                // whitespace nodes are skipped.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true };
                using (var reader = XmlReader.Create(zs, settings))
                {
                    result = serializer.Deserialize(reader) as SerializationWrapper;
                }
            }
            return result;
        }

        /// <summary>
        /// List.Sort uses each element type's default comparer, so those types need IComparable or
        /// Sort throws InvalidOperationException. The sort is unstable, so equal items may change
        /// order.
        /// </summary>
        public void SortLists()
        {
            Arbs.Sort();
            BetOdds.Sort();
            Matches.Sort();
            MatchParticipants.Sort();
            Participants.Sort();
            Odds.Sort();
            ValueBets.Sort();
        }
    }
}
