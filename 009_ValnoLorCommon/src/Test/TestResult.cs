/*
 * Pins down, through NUnit assertions, how Result.ParseResult settles a bet. It takes a market
 * key, a decimal line, the chosen outcome and the two scores, and returns a Result.ResultEnum.
 * Each test covers one market key and walks scores around the point where the answer flips. The
 * over/under and handicap tests use whole, half and quarter lines, so they cover Void, HalfWin and
 * HalfLose as well as plain Win and Lose. The fixture forces the en-US culture so the expected
 * values do not depend on the machine's settings.
 */
using System;
using System.Globalization;
using System.Threading;
using NUnit.Framework;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Utils;
using ValnoLor.Common.ArrayExtensions;

namespace ValnoLor.Common.Test
{
    /// <summary>
    /// SetCulture applies en-US to the tests, and SetUp below sets both the culture and the UI
    /// culture again on the current thread.
    /// </summary>
    [TestFixture]
    [SetCulture("en-US")]
    public class TestResult
    {
        /// <summary>
        /// Runs before every test, so each test starts with en-US on the thread that runs it,
        /// whatever an earlier test left behind.
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// A 1X2 market: exactly one of Home, Draw and Away wins for any score, and the line
        /// argument is passed as 0.
        /// </summary>
        [Test]
        public void TestThreeway()
        {
            // A new Result for each test, so nothing set on one instance can carry into another
            // test.
            Result result = new Result();
            string key = "Threeway";

            // The scores 2-0, 1-1 and 2-3 give a home win, a draw and an away win, so each outcome
            // is tried against all three results.
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Home, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 3));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 0));
            // Only the draw pick wins on the level 1-1 score.
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Draw, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 3));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Away, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 3));
        }

        /// <summary>
        /// A Home or Away pick where a draw gives back the stake, so a level score yields Void
        /// instead of Lose.
        /// </summary>
        [Test]
        public void TestWin()
        {
            Result result = new Result();
            string key = "Win";

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 0));
            // 1-1 is level, so the home pick is voided rather than lost.
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 0m, OutcomeEnum.Home, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 3));

            // Draw is not a valid pick for this key, and every score yields Unknown instead of Win
            // or Lose.
            Assert.AreEqual(Result.ResultEnum.Unknown, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Unknown, result.ParseResult(key, 0m, OutcomeEnum.Draw, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Unknown, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 3));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 0));
            // The same void on a level score applies to the away pick.
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 0m, OutcomeEnum.Away, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 3));
        }

        /// <summary>
        /// Each pick covers two of the three results: Home wins on a home win or a draw, Draw wins
        /// when either side wins, and Away wins on a draw or an away win.
        /// </summary>
        [Test]
        public void TestDoubleChance()
        {
            Result result = new Result();
            string key = "DoubleChance";

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Home, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Home, 2, 3));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 0));
            // The Draw pick here loses only on the level score, the reverse of the Threeway draw
            // pick.
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Draw, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Draw, 2, 3));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Away, 1, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 0m, OutcomeEnum.Away, 2, 3));
        }

        /// <summary>
        /// The first score runs over a range while the second stays 0. Home is the over side and
        /// Away the under side, each judged against the line.
        /// </summary>
        [Test]
        public void TestOverUnder()
        {
            Result result = new Result();
            string key = "OverUnder";

            OutcomeEnum outcome = OutcomeEnum.Home;
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 5, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 3m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 5, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, 2.75m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, 2.25m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 1, 0));
            // A 0-0 score is still a plain loss for the over side.
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 0, 0));

            // The under side mirrors every case above: each Win turns to Lose, each HalfWin to
            // HalfLose, and Void stays Void.
            outcome = OutcomeEnum.Away;
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 5, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 3m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 5, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 4, 0));
            // 3 against 2.75 for the under: the 2.5 half loses and the 3 half voids.
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, 2.75m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 3, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 1, 0));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 4, 0));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 3, 0));
            // 2 against 2.25 for the under: the 2 half voids and the 2.5 half wins.
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, 2.25m, outcome, 2, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 1, 0));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 0, 0));
        }

        /// <summary>
        /// In the expected values, the line is added to the score of the picked side before it is
        /// compared with the other side's score. A negative line gives goals away.
        /// </summary>
        [Test]
        public void TestAsianHandicap()
        {
            Result result = new Result();
            string key = "AsianHandicap";

            OutcomeEnum outcome = OutcomeEnum.Home;
            // Home +3 at 1-2 is 4 against 2, a win. At 1-4 it is 4 against 4, void. At 1-5 it is 4
            // against 5, lost.
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 1, 3));
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 3m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 1, 3));
            // +2.75 at 1-4: the +2.5 half gives 3.5 against 4 and loses, and the +3 half ties and
            // voids, so HalfLose.
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, 2.75m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 1, 3));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 1, 2));
            // +2.25 at 1-3: the +2 half gives 3 against 3 and voids, and the +2.5 half gives 3.5
            // against 3 and wins, so HalfWin.
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, 2.25m, outcome, 1, 3));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 1, 5));

            // Home -3 at 4-1 gives 1 against 1, void, so the home side must win by four or more to
            // win outright.
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -3m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, -3m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -3m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -3m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.75m, outcome, 5, 1));
            // -2.75 at 4-1: the -2.5 half gives 1.5 against 1 and wins, and the -3 half ties, so
            // HalfWin.
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, -2.75m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.75m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.75m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.5m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.5m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.5m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.5m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.25m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.25m, outcome, 4, 1));
            // -2.25 at 3-1: the -2 half gives 1 against 1 and voids, and the -2.5 half gives 0.5
            // against 1 and loses, so HalfLose.
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, -2.25m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.25m, outcome, 2, 1));

            // For Away the line applies to the away score, so these cases are the home cases with
            // the scores swapped.
            outcome = OutcomeEnum.Away;
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -3m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -3m, outcome, 1, 3));
            // Away -3 at 1-4: 4 minus 3 is 1 against 1, void.
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, -3m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -3m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.75m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.75m, outcome, 1, 3));
            // Away -2.75 at 1-4: the -2.5 half wins and the -3 half voids.
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, -2.75m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.75m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.5m, outcome, 1, 2));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.5m, outcome, 1, 3));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.5m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.5m, outcome, 1, 5));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, -2.25m, outcome, 1, 2));
            // Away -2.25 at 1-3: the -2 half voids and the -2.5 half loses.
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, -2.25m, outcome, 1, 3));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.25m, outcome, 1, 4));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, -2.25m, outcome, 1, 5));

            // Positive lines for Away: +3 at 5-1 gives 4 against 5 and loses, and at 4-1 it gives
            // 4 against 4 and voids.
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 3m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Void, result.ParseResult(key, 3m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 3m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.75m, outcome, 5, 1));
            // Away +2.75 at 4-1: the +2.5 half gives 3.5 against 4 and loses, and the +3 half
            // voids.
            Assert.AreEqual(Result.ResultEnum.HalfLose, result.ParseResult(key, 2.75m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.75m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.5m, outcome, 4, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.5m, outcome, 2, 1));

            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 5, 1));
            Assert.AreEqual(Result.ResultEnum.Lose, result.ParseResult(key, 2.25m, outcome, 4, 1));
            // Away +2.25 at 3-1: the +2 half gives 3 against 3 and voids, and the +2.5 half gives
            // 3.5 against 3 and wins.
            Assert.AreEqual(Result.ResultEnum.HalfWin, result.ParseResult(key, 2.25m, outcome, 3, 1));
            Assert.AreEqual(Result.ResultEnum.Win, result.ParseResult(key, 2.25m, outcome, 2, 1));
        }
    }
}
