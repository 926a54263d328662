/*
 * Exercises Outcomes.Parse for speed, for use from many threads at once, and for a round trip of
 * an enum name.
 */
using System;
using System.Linq;

using NUnit.Framework;

using ValnoLor.Common.Constants;
using System.Threading.Tasks;

namespace ValnoLor.Common.Test
{
    [TestFixture, SetCulture("en-US")]
    public class TestOutcomes
    {
        /// <summary>
        /// MaxTime fails the test if 100000 parses of an unknown name take longer than 50
        /// milliseconds.
        /// </summary>
        [Test, MaxTime(50)]
        public void ParseOutcomesPerformance()
        {
            for (int i = 0; i < 100000; i++)
            {
                var res = Outcomes.Parse("non-existing");
            }
        }

        [Test]
        public void ParseOutcomesThreadSafe()
        {
            var values = Enumerable.Range(1, 100000);
            // Has no assertions: it passes unless a parse throws, because Parallel.ForEach
            // rethrows worker exceptions.
            Parallel.ForEach(values, run =>
            {
                var res = Outcomes.Parse("non-existing" + run);
            });
        }

        [Test]
        public void ParseOutcomes()
        {
            var target = OutcomeEnum.Home.ToString();
            // The checked call is the second parse of the same name, so a repeated parse must
            // still give Home.
            Outcomes.Parse(target);
            OutcomeEnum res = Outcomes.Parse(target);
            Assert.That(res.ToString(), Is.EqualTo(target));
        }
    }
}
