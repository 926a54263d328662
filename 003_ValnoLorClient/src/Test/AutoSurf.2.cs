/*
 * Drives an automated end-to-end test of the betting form's auto-surf feature against rows from
 * the "SampleMatches" event table. A test entry point sets the scope, InitTest builds the table,
 * the list of row indices to visit and the form, and RunOnce starts the first surf. Each time the
 * form raises AutoSurfCompleteEvent, the handler records the result in the shared
 * AutoSurfTestResult and picks the next outcome or row. It then calls RunOnce again, so the static
 * fields carry state from one run to the next. The loop ends when no rows remain or a step throws,
 * and TestComplete then prints the detailed report.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Model;
using ValnoLor.Bookmaker;
using System.Diagnostics;
using ValnoLor.Common.Controls;
using System.Diagnostics.SymbolStore;
using System.Runtime.Remoting.Messaging;
using ValnoLor.Schema;
using System.Threading;
using ValnoLor.AutoSurf;

namespace ValnoLor.Client.Test
{
    [TestFixture]
    class AutoSurf
    {
        /// <summary>
        /// Shared form under test; it is created once per test in InitTest and reused for every row
        /// and outcome.
        /// </summary>
        static BettingForm bettingForm;

        /// <summary>
        /// Source of test rows; indices in rowIdxList point into its DefaultView.
        /// </summary>
        static EventTable arbTable = null;

        /// <summary>
        /// View indices still to be tested; GetNextRow removes each one it hands out, so its count
        /// is what the handler prints as rows or bookies left.
        /// </summary>
        static List<int> rowIdxList = null;
        static Random random;
        /// <summary>
        /// Row currently on the form; it is replaced only when a new row is requested, so all
        /// outcomes of one row share it.
        /// </summary>
        static DataRowView arbView = null;
        /// <summary>
        /// Collects every run's result; it is created after InitTest and read by TestComplete.
        /// </summary>
        static AutoSurfTestResult testResult = null;
        enum TestScopeEnum
        {
            Everything,
            OnePerBookie
        }
        /// <summary>
        /// Must be set before InitTest, because InitRowIdxList reads it to decide which indices to
        /// queue.
        /// </summary>
        static TestScopeEnum testScope;

        [SetUp]
        public void SetUp()
        {
            TestRunner.SetUpNUnit();
        }

        [TearDown]
        public void TearDown()
        {
            TestRunner.TearDown();
        }

        static void InitTest()
        {

            arbTable = new EventTable("SampleMatches");
            // Later code indexes DefaultView[0] and draws random indices, so an empty table must
            // stop the test here.
            Assert.AreNotEqual(arbTable.Rows.Count, 0, "No test data available");

            // Seeded from the clock's millisecond, so the order of rows and the per-bookie picks
            // differ between runs.
            random = new Random(DateTime.Now.Millisecond);
            // Needs arbTable and random already assigned, because the OnePerBookie branch reads
            // both.
            InitRowIdxList(arbTable.Rows.Count);


            bettingForm = new BettingForm();
            // This handler is what continues the test after each surf, since RunOnce itself never
            // loops.
            bettingForm.AutoSurfCompleteEvent += new EventHandler(bettingForm_AutoSurfComplete);
            bettingForm.Show();

        }

        public static void TestAutoSurfComplete()
        {
            testScope = TestScopeEnum.Everything;
            InitTest();

            testResult = new AutoSurfTestResult();
            testResult.TestMessage = String.Format("Starting complete test at {0} with {1} rows{2}", DateTime.Now.ToString(), arbTable.Rows.Count, Environment.NewLine);

            // Outcome One with newRow true makes RunOnce take a fresh row before surfing.
            RunOnce(Constants.OutcomeEnum.One, true);

        }

        [TestButton]
        public static void TestAutoSurfSimple()
        {
            testScope = TestScopeEnum.OnePerBookie;
            InitTest();
            testResult = new AutoSurfTestResult();
            testResult.TestMessage = String.Format("Starting simple test at {0} with {1} rows to choose from{2}", DateTime.Now.ToString(), arbTable.Rows.Count, Environment.NewLine);

            RunOnce(Constants.OutcomeEnum.One, true);

        }

        /// <summary>
        /// Runs one step on a named background thread with an STA apartment, which Windows Forms
        /// requires, and with cultures set from the configured language.
        /// </summary>
        static void StartTestAsync(Constants.OutcomeEnum outcome, bool newRow)
        {
            ThreadStart start = delegate
            {
                StartTest(outcome, newRow);
            };
            Thread testThread = new Thread(start);
            testThread.SetApartmentState(ApartmentState.STA);
            testThread.Name = "AutoSurf test";
            Localization.SetCurrentCultures(testThread, Settings.Current.Language);
            testThread.IsBackground = true;
            testThread.Start();
        }

        static void StartTest(Constants.OutcomeEnum outcome, bool newRow)
        {
            RunOnce(outcome, newRow);
        }

        /// <summary>
        /// Fills rowIdxList according to testScope: every index in Everything mode, or one random
        /// index per run of equal Bookie1 values in OnePerBookie mode.
        /// </summary>
        static void InitRowIdxList(int count)
        {
            rowIdxList = new List<int>(count);
            if (testScope == TestScopeEnum.Everything)
            {
                for (int i = 0; i < count; i++)
                {
                    rowIdxList.Add(i);
                }
            }
            else if (testScope == TestScopeEnum.OnePerBookie)
            {
                // Bookie1 text must parse as a BookmakerEnum name. Groups are found only among
                // adjacent rows, so a bookie whose rows are not contiguous in the view forms more
                // than one group.
                Constants.BookmakerEnum prevBookie = (Constants.BookmakerEnum)Enum.Parse(typeof(Constants.BookmakerEnum), arbTable.DefaultView[0].Row["Bookie1"].ToString());
                int startIdx = 0;
                Constants.BookmakerEnum bookie;
                for (int i = 0; i < arbTable.DefaultView.Count; i++)
                {
                    bookie = (Constants.BookmakerEnum)Enum.Parse(typeof(Constants.BookmakerEnum), arbTable.DefaultView[i].Row["Bookie1"].ToString());
                    // On a change of bookie, a random index is chosen inside the group that just
                    // ended, starting at startIdx. For view bookies A,A,A,B,B: at i = 3 an index
                    // from 0 up to 1 is drawn, then startIdx becomes 3.
                    if (bookie != prevBookie)
                    {
                        // We have a new bookie
                        int ix = random.Next(startIdx, i - 1);
                        rowIdxList.Add(ix);
                        startIdx = i;
                        prevBookie = bookie;
                    }
                }

                // The final group never meets a change, so it is handled after the loop. In the
                // A,A,A,B,B case, Next(3, 4) adds 3.
                if (arbTable.DefaultView.Count > startIdx)
                {
                    rowIdxList.Add(random.Next(startIdx, arbTable.DefaultView.Count - 1));
                }

            }

        }

        /// <summary>
        /// Records one surf result, logs progress, then chooses the next outcome for the same row
        /// or moves to a new row.
        /// </summary>
        static void bettingForm_AutoSurfComplete(object sender, EventArgs e)
        {
            AutoSurfStatus status = ((AutoSurfCompleteEventArgs)e).AutoSurfStatus;
            AutoSurfInfo info = ((AutoSurfCompleteEventArgs)e).AutoSurfInfo;

            // Assume status = ok
            AutoSurfStatus.SurfStatus testStatus = AutoSurfStatus.SurfStatus.OK;
            // Stays Complete unless a stage below reports Error, so it doubles as the flag for a
            // failed run.
            AutoSurfType phase = AutoSurfType.Complete; // Phase where error occured

            // Only the first failing stage counts, checked in order: Login, Sport (reported as
            // Market), Event, Participant (reported as Outcome), then Odds (reported as Price).
            if (status.StatusLogin == AutoSurfStatus.SurfStatus.Error) phase = AutoSurfType.Login;
            else if (status.StatusSport == AutoSurfStatus.SurfStatus.Error) phase = AutoSurfType.Market;
            else if (status.StatusEvent == AutoSurfStatus.SurfStatus.Error) phase = AutoSurfType.Event;
            else if (status.StatusParticipant == AutoSurfStatus.SurfStatus.Error) phase = AutoSurfType.Outcome;
            else if (status.StatusOdds == AutoSurfStatus.SurfStatus.Error) phase = AutoSurfType.Price;

            if (phase != AutoSurfType.Complete) testStatus = AutoSurfStatus.SurfStatus.Error; // Indicate error in test status

            testResult.AddResult(status.Bookmaker, info.Sport, info.OddsType, info.Outcome, testStatus, phase, status.ErrorMessage);
            Console.WriteLine(testResult.ToString());



            // arbView is null only if no row was ever set, so this line is skipped in that case.
            if (arbView != null)
            {
                Console.WriteLine(String.Format("Status for {0}.\tLogin: {1}\tSport: {2}\tEvent: {3}\tParticipant: {4}\tOdds: {5}\tMessage: {6}",
                    arbView["Bookie1"].ToString() + "|" + arbView["Sport"].ToString(),
                    status.StatusLogin, status.StatusSport, status.StatusEvent, status.StatusParticipant, status.StatusOdds, status.ErrorMessage));
            }

            if (testScope == TestScopeEnum.Everything)
            {
                Console.WriteLine(String.Format("{0} rows left to test", rowIdxList.Count));
            }
            else if (testScope == TestScopeEnum.OnePerBookie)
            {
                Console.WriteLine(String.Format("{0} bookies left to test", rowIdxList.Count));
            }

            // Prepare for next run
            Constants.OutcomeEnum outcome = Constants.OutcomeEnum.One;
            bool newRow = false;

            // Outcomes advance per row: a "Threeway" row tests One, Two, then Unknown, and any
            // other row tests One, then Unknown. After Unknown the next step takes a new row with
            // outcome One.
            if (info.Outcome == Constants.OutcomeEnum.One)
            {
                if (info.OddsType == "Threeway") outcome = Constants.OutcomeEnum.Two;
                else outcome = Constants.OutcomeEnum.Unknown;
            }
            else if (info.Outcome == Constants.OutcomeEnum.Two) outcome = Constants.OutcomeEnum.Unknown;
            else if (info.Outcome == Constants.OutcomeEnum.Unknown)
            {
                outcome = Constants.OutcomeEnum.One; // Start all over, all outcomes for the row have been tested
                newRow = true;
            }

            // The test ends only when a new row is needed and none remain, so the last row still
            // gets all its outcomes.
            if (newRow && rowIdxList.Count == 0)
            {
                TestComplete();
            }
            else if (bettingForm.InvokeRequired)
            {
                // The event may come from another thread. BeginInvoke queues the next step on the
                // form's thread and returns at once, so this handler finishes before the next surf
                // starts.
                bettingForm.BeginInvoke(new RunDelegate(RunOnce), outcome, newRow);
            }
            else
            {
                RunOnce(outcome, newRow);
            }



        }


        /// <summary>
        /// Signature RunOnce must match for BeginInvoke.
        /// </summary>
        private delegate void RunDelegate(Constants.OutcomeEnum outcome, bool newRow);

        /// <summary>
        /// Appends the end time to the header message and prints the detailed per-bookie and
        /// per-sport report.
        /// </summary>
        private static void TestComplete()
        {
            testResult.TestMessage += String.Format("Test ended at {0}", DateTime.Now.ToString());
            Console.WriteLine("Ending test");
            Console.WriteLine(testResult.ToString(true));

        }

        /// <summary>
        /// Takes a random entry out of rowIdxList and returns its view row. Removing the entry
        /// means no row is visited twice. Any exception is swallowed and null is returned, which
        /// RunOnce treats as the end of the test.
        /// </summary>
        static DataRowView GetNextRow(TestScopeEnum scope)
        {
            DataRowView drv = null;
            int idx = random.Next(0, rowIdxList.Count - 1);
            try
            {
                Debug.Assert(idx < arbTable.DefaultView.Count);
                drv = arbTable.DefaultView[rowIdxList[idx]];
                rowIdxList.RemoveAt(idx);
            }
            catch
            {
                if (Debugger.IsAttached) Debugger.Break();
            }

            return drv;

        }

        /// <summary>
        /// Performs one test step: for a new row it shows the row on the form with the given
        /// outcome, otherwise it restarts auto-surf on the current row. Any exception ends the test
        /// and breaks into an attached debugger.
        /// </summary>
        static void RunOnce(Constants.OutcomeEnum outcome, bool newRow)
        {
            try
            {
                if (newRow)
                {
                    arbView = GetNextRow(testScope);
                    if (arbView == null)
                    {
                        TestComplete();
                        return;
                    }
                    try
                    {
                        // The next step comes only when the form raises AutoSurfCompleteEvent,
                        // which the handler answers.
                        bettingForm.DisplayArb(arbView.Row, true, true, outcome, true, true);
                    }
                    catch (Exception)
                    {
                        if (Debugger.IsAttached) Debugger.Break();
                        TestComplete();
                        return;

                    }
                }
                else
                {
                    // Reuses the row already displayed and only changes the outcome being surfed.
                    bettingForm.StartAutoSurf(outcome, true, true);
                }
            }
            catch (Exception)
            {
                if (Debugger.IsAttached) Debugger.Break();
                TestComplete();
            }
        }

        [Test]
        public void Doit()
        {
            Settings.Current.Reload();
            Settings.Current.Init();
            Settings.Current.BookmakerSettings = new BookmakerSettingCollection();

            ValnoLor.Client.Forms.Options.OptionsBookmakerSetup omb = new ValnoLor.Client.Forms.Options.OptionsBookmakerSetup();
            omb.OptionsForm_Load(null, null);

        }
    
    }
}
