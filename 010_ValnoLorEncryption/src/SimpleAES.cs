/*
 * Checks that SimpleAES turns each of six fixed text lines into a fixed string of three-digit
 * decimal byte values under several keys, and turns that string back into the same line. TestData
 * holds each key with its input and expected-output lists as shared static instances, and
 * TestEncryptDecrypt walks every set, building one encoder per key. TestSimpleAESMultiThreaded
 * runs that same check a thousand times from each of two tests marked for parallel execution, so
 * encoders are built and used concurrently while the static sets are read from both threads. Two
 * further tests cover keys with characters inside and outside the one-byte range.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Encryption
{
    /// <summary>
    /// ParallelScope.All lets NUnit run TestThread1 and TestThread2 at the same time; each pass
    /// builds its own TestSimpleAES, so the static TestData sets are what the threads share.
    /// </summary>
    [TestFixture]
    [Parallelizable(ParallelScope.All)]
    public class TestSimpleAESMultiThreaded
    {
        [Test]
        public void TestThread1()
        {
            for (var i = 0; i < 1000; ++i)
            {
                // A fresh fixture per pass carries no test state forward, and a thousand passes
                // widen the window in which both threads construct and use encoders together.
                var tester = new TestSimpleAES();
                tester.TestEncryptDecrypt();
            }
        }

        [Test]
        public void TestThread2()
        {
            for (var i = 0; i < 1000; ++i)
            {
                var tester = new TestSimpleAES();
                tester.TestEncryptDecrypt();
            }
        }

    }
    [TestFixture]
    public class TestSimpleAES
    {
        /// <summary>
        /// Inputs and Outputs are paired by index: Outputs[j] is the expected encrypted form of
        /// Inputs[j] under Key.
        /// </summary>
        private class TestData
        {
            private readonly List<string> _inputs;

            private readonly List<string> _outputs;

            public string Key {get; private set;}

            /// <summary>
            /// Being private, this constructor limits the sets to the four static instances; ToList
            /// takes its own list from each sequence.
            /// </summary>
            private TestData(
                string key,
                IEnumerable<string> inputs,
                IEnumerable<string> outputs)
            {
                Key = key;
                _inputs = inputs.ToList();
                _outputs = outputs.ToList();
            }

            public List<string> Inputs { get { return _inputs; } }

            public List<string> Outputs { get { return _outputs; } }

            /// <summary>
            /// A new array is built on each read, but it always holds the same four static
            /// instances.
            /// </summary>
            public static IEnumerable<TestData> Tests { get { return new[] {NoKey, TestKey, ThirtyTwoByteKey, SixtyByteKey }; } }

            /// <summary>
            /// Each expected output has three digits per ciphertext byte; the first, 48 digits, is
            /// 16 bytes, one padded block for the 13-byte UTF-8 text "using System;".
            /// </summary>
            public readonly static TestData NoKey = new TestData("", new[] { "using System;", "using System.Collections.Generic;", "using System.Linq;", "using System.Text;", "using NUnit.Framework;", "using ValnoLor.Common.Encryption;" }, new[] { "124009237070171252174089053114254186188068076088", "072109247165216113215215002028170061049026250151118228086112221037246117092039085139166013198076058014179006005184080125036163192202179076005062", "183092222236130184250081136107085164018228150002198088250099242174213176100128100228063129066122", "072164030107186060196112231194057182213195104191168022026126212228161062019179067039213107052167", "050054122188151159221040200164041015055139043212117020127192064040212123163069216002190158067212", "057191146089152134177081155223205095201008182054236084251147126221239031144038095093143167245159156008200063022126090185205225146106027211051119" });

            /// <summary>
            /// A four-character key sets only the first four of SimpleAES's 32 key bytes; the rest
            /// keep their default value.
            /// </summary>
            public readonly static TestData TestKey = new TestData("Test", new[] { "using System;", "using System.Collections.Generic;", "using System.Linq;", "using System.Text;", "using NUnit.Framework;", "using ValnoLor.Common.Encryption;" }, new[] { "141190075177145113199041117057106167106209010121", "113174197077125144196092147144034246125009113039254116072196041053142023254039187076125034254012043136134079128233228005030204107050096168088118", "209003033077039020206246002177046013034052106176203192253008041070159019133244128192080207103216", "130145082175183236162168197219008002052015207024146094024112103192148122187226005082012032033209", "255050127101104035139041211012041022142221061212172061209030067084169121109194089142014228011179", "158149012245069150040253180134055242232196200073176231019021161252114141197026005236137218172202113152040047108250113124232229241095252199182177"});

            public readonly static TestData ThirtyTwoByteKey = new TestData("01234567890123456789012345678901", new[] { "using System;", "using System.Collections.Generic;", "using System.Linq;", "using System.Text;", "using NUnit.Framework;", "using ValnoLor.Common.Encryption;" }, new[] { "094246051027052190124108067188074118046244023231", "138105106032096174174193143182032081060153132205163152147200220217011169221126117020173244183101232084139046022085249063219234231200155057224011", "095101154182075187244095116195011149212137124114238027190167144050116234093126142059018034087059", "201015050206044204228051086230065078098014006036014084206021226047023096079229000212219128183001", "013091225203159123171189164232095117066170191157125184115007061191091091109031159152198201122048", "097030118064098174124014041238076140116089084065116190148031107168158077205231117168152244205224185221190238118041127101164239008204020132083025" });

            /// <summary>
            /// The expected outputs equal ThirtyTwoByteKey's because SimpleAES keeps only the first
            /// 32 characters, and the first 32 of this 60-character key are exactly that key.
            /// </summary>
            public readonly static TestData SixtyByteKey = new TestData("012345678901234567890123456789012345678901234567890123456789", new[] { "using System;", "using System.Collections.Generic;", "using System.Linq;", "using System.Text;", "using NUnit.Framework;", "using ValnoLor.Common.Encryption;" }, new[] { "094246051027052190124108067188074118046244023231", "138105106032096174174193143182032081060153132205163152147200220217011169221126117020173244183101232084139046022085249063219234231200155057224011", "095101154182075187244095116195011149212137124114238027190167144050116234093126142059018034087059", "201015050206044204228051086230065078098014006036014084206021226047023096079229000212219128183001", "013091225203159123171189164232095117066170191157125184115007061191091091109031159152198201122048", "097030118064098174124014041238076140116089084065116190148031107168158077205231117168152244205224185221190238118041127101164239008204020132083025" });
        }

        [Test]
        public void TestEncryptDecrypt()
        {
            foreach (var testCaseSet in TestData.Tests)
            {
                // One encoder serves every input in the set, so these checks also rely on repeated
                // calls on the same instance giving consistent results.
                var encoder = new SimpleAES(testCaseSet.Key);
                for (var j = 0; j < testCaseSet.Inputs.Count; ++j)
                {
                    // An exact match is possible because SimpleAES never fills its vector, so the
                    // same key and text always produce the same string.
                    Assert.AreEqual(testCaseSet.Outputs[j], encoder.EncryptToString(testCaseSet.Inputs[j]));
                    // Decrypting the stored expected string, not the fresh result, isolates
                    // parsing and decryption from encryption.
                    Assert.AreEqual(testCaseSet.Inputs[j], encoder.DecryptString(testCaseSet.Outputs[j]));
                    
                }

                // For the empty key, a second encoder is built and run over the same cases,
                // checking that a new instance reproduces the first one's results.
                if (testCaseSet.Key == "")
                {
                    encoder = new SimpleAES(testCaseSet.Key);
                    for (var j = 0; j < testCaseSet.Inputs.Count; ++j)
                    {
                        Assert.AreEqual(testCaseSet.Outputs[j],encoder.EncryptToString(testCaseSet.Inputs[j]));
                        Assert.AreEqual(testCaseSet.Inputs[j], encoder.DecryptString(testCaseSet.Outputs[j]));
                    }
                }
            }
        }

        [Test]
        public void TestAnsiKey()
        {
            // Æ is code point 198, under 256, so Convert.ToByte accepts it and the key becomes a
            // single byte.
            var encoder = new SimpleAES("Æ");
            // Characters above 255 are fine in the data, because data goes through UTF-8 while
            // only the key is limited to one byte per character.
            var data = "ϢϣϤϥϦϧϨϩϪϫϬϭϮϯ03F0ϰϱϲϳϴϵ϶ϷϸϹϺϻϼϽϾϿ";
            var encrypted = encoder.EncryptToString(data);
            var result = encoder.DecryptString(encrypted);
            // No expected ciphertext exists here, so only the round trip is checked.
            Assert.That(result, Is.EqualTo(data));
        }

        [Test]
        public void TestUnicodeKeyNotSupported()
        {
            // Cyrillic code points exceed 255, so Convert.ToByte(char) throws OverflowException
            // inside the constructor's key loop.
            Assert.Throws<OverflowException>(() => new SimpleAES("куку"));
        }
    }
}
