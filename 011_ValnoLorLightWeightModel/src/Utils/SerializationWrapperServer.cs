/*
 * Holds server-side light entities in one typed list per kind, so XmlSerializer can write them,
 * and saves or loads that snapshot as a single-entry zip archive. The list constructor partitions
 * a flat entity list by type, and Entities flattens it back. Save writes through either a plain
 * file or a DiskSpaceWatcher stream, and Load reads the first entry back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using ValnoLor.Calculate.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.LightWeightModel.Utils
{
    public class SerializationWrapperServer
    {
        public List<ArbEntityLight> Arbs { get; set; }
        public List<MatchEntityLight> Matches { get; set; }
        public List<MatchParticipantEntityLight> MatchParticipants { get; set; }
        public List<ParticipantEntityLight> Participants { get; set; }
        public List<BetOddsEntityLight> BetOdds { get; set; }
        public List<ServerOddsEntityLight> Odds { get; set; }

        /// <summary>
        /// Excluded from the XML because it only re-reads the typed lists. It yields them in a
        /// fixed order, arbs first and odds last, and throws if any list has been set to null.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<EntityLightBase> Entities
        {
            get
            {
                foreach (var arbEntityLight in Arbs)
                    yield return arbEntityLight;
                foreach (var matchEntityLight in Matches)
                    yield return matchEntityLight;
                foreach (var matchParticipantEntityLight in MatchParticipants)
                    yield return matchParticipantEntityLight;
                foreach (var participantEntityLight in Participants)
                    yield return participantEntityLight;
                foreach (var betEntityLight in BetOdds)
                    yield return betEntityLight;
                foreach (var oddsEntityLight in Odds)
                    yield return oddsEntityLight;
            }
        }

        /// <summary>
        /// The parameterless constructor, which XmlSerializer needs, starts every list empty.
        /// </summary>
        public SerializationWrapperServer()
        {
            Arbs = new List<ArbEntityLight>();
            Matches = new List<MatchEntityLight>();
            MatchParticipants = new List<MatchParticipantEntityLight>();
            Participants = new List<ParticipantEntityLight>();
            BetOdds = new List<BetOddsEntityLight>();
            Odds = new List<ServerOddsEntityLight>();
        }

        public SerializationWrapperServer(List<EntityLightBase> entities)
        {
            // OfType keeps only entities of these six types and their subtypes, so anything else
            // in the input is dropped.
            Arbs = entities.OfType<ArbEntityLight>().ToList();
            Matches = entities.OfType<MatchEntityLight>().ToList();
            MatchParticipants = entities.OfType<MatchParticipantEntityLight>().ToList();
            Participants = entities.OfType<ParticipantEntityLight>().ToList();
            BetOdds = entities.OfType<BetOddsEntityLight>().ToList();
            Odds = entities.OfType<ServerOddsEntityLight>().ToList();	
        }

        public void Save(string fileName)
        {

            using (var fs = File.Create(fileName))
            {
                Save(fileName, fs);
            }
        }

        public void Save(string fileName, DiskSpaceWatcher diskSpaceWatcher)
        {

            using (var fs = diskSpaceWatcher.CreateStream(fileName))
            {
                Save(fileName, fs);
            }
        }

        private void Save(string fileName, Stream fs)
        {
            using (var zipStream = new ZipOutputStream(fs))
            {
                // Level -1 selects the library's default deflate compression level.
                zipStream.SetLevel(-1);
                // The entry is named after the file without its extension, so saving to data.zip
                // gives an entry named data.
                var entry = new ZipEntry(Path.GetFileNameWithoutExtension(fileName));
                zipStream.PutNextEntry(entry);
                var serializer = new XmlSerializer(typeof(SerializationWrapperServer));
                serializer.Serialize(zipStream, this);
            }
        }


        public static SerializationWrapperServer Load(string fileName)
        {
            SerializationWrapperServer wrapper = null;
            using (var fs = File.OpenRead(fileName))
            {
                using (var zipStream = new ZipInputStream(fs))
                {
                    // Moves to the first entry and deserializes from it; any further entries are
                    // ignored.
                    zipStream.GetNextEntry();
                    var serializer = new XmlSerializer(typeof(SerializationWrapperServer));
                    wrapper = serializer.Deserialize(zipStream) as SerializationWrapperServer;
                }
            }
            return wrapper;
        }
        /// <summary>
        /// Each Sort uses the element type's default comparison, so it throws if that type is not
        /// comparable.
        /// </summary>
        public void SortLists()
        {
            Arbs.Sort();
            BetOdds.Sort();
            Matches.Sort();
            MatchParticipants.Sort();
            Participants.Sort();
            Odds.Sort();
        }


    }
}
