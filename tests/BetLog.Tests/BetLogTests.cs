// Tests of 001 BetLog for confirming and logging a placed bet: the values ConfirmBetForm hands
// back to BetLogger and the bet log CSV that Logger writes (one header, one row per bet, the log's formats).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CsvHelper;
using NUnit.Framework;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace BetLog.Tests
{
    /// <summary>
    /// The fixture's tests run one at a time; Fresh gives each its own temp directory and switches
    /// the thread culture, and Clean undoes both.
    /// </summary>
    [TestFixture, NonParallelizable]
    public class BetLogTests
    {
        /// <summary>
        /// This is the exact first line expected in every log file. Read maps columns to LogRow by
        /// header name, so these names must match LogRow's properties as they are written here.
        /// </summary>
        const string Header = "BetId,DatePlaced,Sport,EventId,EventName1,EventName2,EventName3,Bookmaker1,Bookmaker2,Bookmaker3," +
            "Commission1,Commission2,Commission3,Participant1,Participant2,Odds1,Odds2,Odds3,Stake1,Stake2,Stake3,Outcome,StartingTime," +
            "MinutesToStart,Reliablity,Value,StakePercent,SuggestedStake,Juice,X,Y,Z,FId";
        /// <summary>
        /// This directory is created new for each test and deleted with everything in it by Clean.
        /// </summary>
        string dir;
        /// <summary>
        /// Holds the thread culture from before Fresh, so Clean can put it back for whatever runs
        /// on this thread next.
        /// </summary>
        CultureInfo culture;

        [SetUp]
        public void Fresh()
        {
            // The "N" format gives 32 hex digits with no hyphens, so no two tests share a
            // directory or see each other's logs.
            dir = Path.Combine(Path.GetTempPath(), "betlog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; // "." separator: the log must still write ","
        }

        [TearDown]
        public void Clean()
        {
            // The culture is restored before the delete, so it is back even if Directory.Delete
            // throws.
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Every odds is a back price on the over/under 2.5 line in regular time, which the arb
        /// test expects to see logged as "O(2.5)". The event name ends in "@" plus the bookmaker's
        /// enum name, so each EventName column can be told apart.
        /// </summary>
        static OddsEntityLight Odds(BookmakerEnum bookie, string outcome, decimal odds, DateTime lastBet)
        {
            return new OddsEntityLight
            {
                Bookie = bookie, Bookmaker = bookie.ToString(), Outcome = outcome, Odds = odds, Back = true, OddsType = "OverUnder", Limit1 = 2.5m,
                GameLengthRule = Keyword.RegularTime, Participant1Original = "Arsenal", Participant2Original = "Chelsea",
                EventNameOriginal = "Arsenal - Chelsea @" + bookie, LastBetDate = lastBet
            };
        }

        /// <summary>
        /// Builds a two-outcome A1 arb: 2.2 in outcome slot 0 and 1.95 in slot 1, both starting at
        /// start. Reliability 0.875, EventID 4711 and FixtureId "F-9" are asserted verbatim in the
        /// row.
        /// </summary>
        static ArbEntityLight Arb(string id, DateTime start)
        {
            var arb = new ArbEntityLight("A1") { ArbID = id, Reliability = 0.875m, Match = new MatchEntityLight { Sport = "Soccer", EventID = 4711, FixtureId = "F-9" } };
            arb.Outcomes[0].Add(Odds(BookmakerEnum.Betdaq, "HomeWin", 2.2m, start));
            arb.Outcomes[1].Add(Odds(BookmakerEnum.Gamebookers, "AwayWin", 1.95m, start));
            // TopOutcomes is taken only after both outcomes hold their odds, because Calculated
            // builds the bet from TopOutcomes.
            arb.TopOutcomes = arb.GetTopOutcomes();
            return arb;
        }

        static BetBase Calculated(ArbEntityLight arb)
        {
            // Passes odds and back flags in top-outcome order. For 2.2 and 1.95, the stakes 47 and
            // 53 asserted later are in the ratio 1/2.2 : 1/1.95 (0.4545 and 0.5128 of 0.9673,
            // shared out over 100).
            return new Arb(arb.TopOutcomes.Select(o => o.Odds).ToArray(), arb.TopOutcomes.Select(o => o.Back).ToArray(), new MarketRule(ArbTypeID.A1));
        }

        List<LogRow> Read(string file)
        {
            // Every LogRow column is read as a string, so the tests compare the text as logged,
            // such as "2,200" or "0,875", and not a parsed number.
            using (var reader = new CsvReader(new StreamReader(file))) return reader.GetRecords<LogRow>().ToList();
        }

        /// <summary>
        /// The log writes decimal commas, so "0,05" becomes "0.05" and parses to 0.05m. A value
        /// with thousands separators would not parse this way.
        /// </summary>
        static decimal Number(string logged) { return decimal.Parse(logged.Replace(",", "."), CultureInfo.InvariantCulture); }

        [Test]
        public void HeaderOnceThenOneRowPerBetAppended()
        {
            // Each confirmed bet is a new Logger (as BetLogger makes it) appending to the same file; the header
            // is written only into a new or empty file, in LogRow's column order.
            var settings = new BookmakerSettingCollection();
            // The second file exists but is empty; it checks that a zero-length file still gets
            // the header.
            string file = Path.Combine(dir, SettingsHelper.DefaultFileName("RB")), empty = Path.Combine(dir, "empty.csv");
            Assert.AreEqual("BetLog_RB.csv", Path.GetFileName(file));
            foreach (var id in new[] { "arb-1", "arb-2" })
            {
                var arb = Arb(id, DateTime.Now.AddHours(2));
                new Logger(file, "RB").Log(arb, Calculated(arb), settings);
            }
            // One header plus one row for each of the two loggers gives three lines.
            var lines = File.ReadAllLines(file);
            Assert.AreEqual(3, lines.Length);
            Assert.AreEqual(Header, lines[0]);
            CollectionAssert.AreEqual(new[] { "arb-1", "arb-2" }, Read(file).Select(r => r.BetId));

            // Writes a file of zero length, so the next Logger opens an existing but empty file.
            File.WriteAllText(empty, "");
            var bet = Arb("arb-3", DateTime.Now.AddHours(2));
            new Logger(empty, "RB").Log(bet, Calculated(bet), settings);
            Assert.AreEqual(Header, File.ReadAllLines(empty)[0]);
            Assert.AreEqual("arb-3", Read(empty).Single().BetId);
        }

        [Test]
        public void ArbRowKeepsTheBetInTheLogsFormats()
        {
            // A two-way arb: decimal commas whatever the culture, odds to three decimals, commission as a fraction
            // (empty for a bookmaker without commission), whole minutes to the start, columns of a third outcome empty.
            var settings = new BookmakerSettingCollection { new BookmakerSetting(BookmakerEnum.Betdaq, true) { Commission = 5 } };
            // The asserted "90" for 90.7 minutes ahead and "-5" for 5.5 minutes ago both fit whole
            // minutes cut toward zero. Rounding would give 91, and flooring would give -6.
            var start = DateTime.Now.AddMinutes(90.7);
            var arb = Arb("arb-1", start);
            var bet = Calculated(arb);
            // Taken before Log. The one-second allowance at the check below is there because
            // DatePlaced drops fractions: a time of 12:00:00.700 is logged as 12:00:00, which is
            // earlier than before.
            var before = DateTime.Now;
            string file = Path.Combine(dir, "log.csv");
            new Logger(file, "RB").Log(arb, bet, settings);
            var past = Arb("arb-2", DateTime.Now.AddMinutes(-5.5));
            new Logger(file, "RB").Log(past, Calculated(past), settings);

            var rows = Read(file);
            var r = rows[0];
            Assert.AreEqual("Soccer", r.Sport);
            Assert.AreEqual("4711", r.EventId);
            Assert.AreEqual("F-9", r.FId);
            var placed = DateTime.ParseExact(r.DatePlaced, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.That(placed, Is.InRange(before.AddSeconds(-1), DateTime.Now));
            Assert.AreEqual(new[] { "Arsenal - Chelsea @Betdaq", "Arsenal - Chelsea @Gamebookers" }, new[] { r.EventName1, r.EventName2 });
            // The bookmaker columns hold BookmakerFactory's display names, not the enum names used
            // in the event names.
            Assert.AreEqual(new[] { BookmakerFactory.Get(BookmakerEnum.Betdaq).DisplayName, BookmakerFactory.Get(BookmakerEnum.Gamebookers).DisplayName },
                new[] { r.Bookmaker1, r.Bookmaker2 });
            // A commission of 5 in the settings is logged as the fraction 5/100 = "0,05". The
            // second bookmaker has no setting, so its column is empty.
            Assert.AreEqual("0,05", r.Commission1);
            Assert.AreEqual("", r.Commission2);
            Assert.AreEqual(new[] { "Arsenal", "Chelsea" }, new[] { r.Participant1, r.Participant2 });
            Assert.AreEqual(new[] { "2,200", "1,950" }, new[] { r.Odds1, r.Odds2 });
            // Stakes are parsed back to numbers, so the test does not depend on how many decimals
            // the log writes for them.
            Assert.AreEqual(new[] { 47m, 53m }, new[] { Number(r.Stake1), Number(r.Stake2) });
            Assert.AreEqual("O(2.5)", r.Outcome);
            Assert.AreEqual(start.ToString("HH:mm"), r.StartingTime);
            Assert.AreEqual("90", r.MinutesToStart);
            Assert.AreEqual("-5", rows[1].MinutesToStart);
            Assert.AreEqual("0,875", r.Reliablity);
            // For an arb, the third outcome's columns and the value-bet columns (Value, X) are
            // left empty.
            Assert.That(new[] { r.EventName3, r.Bookmaker3, r.Commission3, r.Odds3, r.Stake3, r.Value, r.X }, Has.All.Empty);
        }

        [Test]
        public void ValueBetRowAddsValueStakingAndReferenceOddsInOutcomeOrder()
        {
            // Code "VB": value and staking columns; the reference odds go to X, Y, Z in OutcomeEnum order
            // (home, draw, away) whatever order they arrive in.
            var start = DateTime.Now.AddHours(3);
            // The same odds object serves as both the bet's odds and its only top outcome.
            var odds = Odds(BookmakerEnum.Gamebookers, "HomeWin", 2.5m, start);
            var vb = new ValueBetEntityLight
            {
                ValueBetId = "vb-1", Match = new MatchEntityLight { Sport = "Soccer", EventID = 7, FixtureId = "F-7" }, Odds = new List<OddsEntityLight> { odds },
                TopOutcomes = new[] { odds }, Juice = 1.05m, ProbabilitySuccess = 0.45m,
                ReferenceOdds = new List<OddsEntityLight> { Odds(BookmakerEnum.Betdaq, "AwayWin", 3.1m, start), Odds(BookmakerEnum.Betdaq, "HomeWin", 2.3m, start), Odds(BookmakerEnum.Betdaq, "Draw", 3.4m, start) }
            };
            // The bet is built from the same numbers as vb, so the row can be checked against this
            // bet's own Value and DisplayStake.
            var bet = new Valuebet(2.5m, new List<List<IOddsOperation>> { new List<IOddsOperation>() }, 2.3m, new List<decimal> { 3.4m, 3.1m }, 1.05m, false, 0.45m, ValnoLor.Client.Common.MarketRuleHelper.CreateMarketRule(vb), BankrollSettings.Default);
            string file = Path.Combine(dir, SettingsHelper.DefaultFileName("VB"));
            new Logger(file, "VB").Log(vb, bet, new BookmakerSettingCollection());

            var r = Read(file).Single();
            Assert.AreEqual("vb-1", r.BetId);
            // The reference odds arrive as away 3.1, home 2.3, draw 3.4, but are logged as home
            // "2,300" in X, draw "3,400" in Y and away "3,100" in Z.
            Assert.AreEqual(new[] { "2,300", "3,400", "3,100" }, new[] { r.X, r.Y, r.Z });
            // Value is logged as a fraction: bet.Value divided by 100.
            Assert.AreEqual(bet.Value / 100, Number(r.Value));
            Assert.AreEqual(1.05m, Number(r.Juice));
            // The suggested stake has exactly four decimals after a comma, with an optional minus
            // sign.
            StringAssert.IsMatch(@"^-?\d+,\d{4}$", r.SuggestedStake);
            Assert.AreEqual(bet.DisplayStake[0], Number(r.SuggestedStake));
            Assert.IsNotEmpty(r.StakePercent);
        }

        [Test, Timeout(60000)]
        public void ConfirmFormReturnsTheConfirmedOddsAndStakesOrCancel()
        {
            // BetLogger fills the form, logs only after OK and reads back one value per bet; Cancel or closing the
            // window must give Cancel (nothing logged), and "always show" stays on unless unticked.
            decimal[] odds = null, stakes = null;
            string[] bookies = null;
            bool alwaysShow = false;
            // The first action runs on the dialog's thread once the form is shown. The second
            // reads the results after the dialog closes, while the form is not yet disposed.
            var ok = ShowModal(f =>
            {
                // Find searches nested controls, and [0] takes the first match, so only the first
                // outcome's odds change; the second stays 1.95.
                f.Controls.Find("txtOdds", true)[0].Text = "2.05"; // the user takes the changed odds
                Click(f, "btnConfirm");
            }, f => { odds = f.Odds; stakes = f.Stake; bookies = f.Bookmakers; alwaysShow = f.AlwaysShow; });
            Assert.AreEqual(DialogResult.OK, ok);
            CollectionAssert.AreEqual(new[] { 2.05m, 1.95m }, odds);
            CollectionAssert.AreEqual(new[] { 47m, 53m }, stakes);
            CollectionAssert.AreEqual(new[] { "BetDaq", "Gamebookers" }, bookies);
            Assert.IsTrue(alwaysShow);

            Assert.AreEqual(DialogResult.Cancel, ShowModal(f => Click(f, "btnCancel"), f => { }));
            // Closing the window without a button must also give Cancel.
            Assert.AreEqual(DialogResult.Cancel, ShowModal(f => f.Close(), f => { }));
        }

        /// <summary>
        /// PerformClick raises the button's Click as a user click would, so the form's own handlers
        /// set DialogResult.
        /// </summary>
        static void Click(Form f, string name) { ((IButtonControl)f.Controls.Find(name, true)[0]).PerformClick(); }

        /// <summary>Shows a two-outcome ConfirmBetForm filled as BetLogger fills it, on an STA thread with its own loop.</summary>
        static DialogResult ShowModal(Action<ConfirmBetForm> user, Action<ConfirmBetForm> after)
        {
            // This value is written on the UI thread and read after Join, which makes the write
            // visible to the test thread.
            var result = DialogResult.None;
            // An exception from the UI thread is kept here and rethrown on the test thread, so the
            // test fails with it.
            Exception error = null;
            var ui = new Thread(() =>
            {
                try
                {
                    using (var form = new ConfirmBetForm(Format.ODDSFORMAT_3DECIMALS, 2, false))
                    {
                        form.Odds = new[] { 2.2m, 1.95m };
                        form.Stake = new[] { 47m, 53m };
                        form.Bookmakers = new[] { "BetDaq", "Gamebookers" };
                        // BeginInvoke queues the user action until after the Shown handler
                        // returns, so it runs inside the dialog's running loop.
                        form.Shown += (s, e) => form.BeginInvoke(new Action(() => user(form)));
                        result = form.ShowDialog();
                        // This runs before the using block disposes the form, so the form's
                        // properties can still be read.
                        after(form);
                    }
                }
                catch (Exception ex) { error = ex; }
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment, and it must be set before Start.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The 30-second wait ends a stuck dialog with a failure instead of reaching the
            // per-test timeout.
            Assert.IsTrue(ui.Join(30000), "the confirm dialog closes");
            if (error != null) throw error;
            return result;
        }
    }
}
