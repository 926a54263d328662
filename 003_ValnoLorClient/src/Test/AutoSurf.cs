/*
 * Test fixture that walks a betting form's auto surfer through rows of the "SampleMatches" event
 * table, trying each outcome in turn for a row. An entry method sets testScope, then InitTest
 * loads the table, builds rowIdxList for that scope, opens the form and subscribes to its
 * completion event, and the entry method starts a positive-outcome pass on a new row. Each
 * completion event records the result and picks the next outcome. Only after the negative outcome
 * does it ask for a new row, and the test ends once a new row is needed and rowIdxList is empty.
 * All state is static and shared between the entry methods, the event handler and GetNextRow.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using System.Threading;
using ValnoLor.Client.Forms;
using ValnoLor.AutoSurf;
using ValnoLor.Schema;
using System.Data;
using ValnoLor.Common;
using System.Diagnostics;
using ValnoLor.Client.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Test
{
    [TestFixture]
    class AutoSurf
    {
        /// <summary>
        /// Loaded in InitTest; rowIdxList holds positions in its DefaultView, not raw row numbers.
        /// </summary>
        static EventTable arbTable;
        static BettingForm bettingForm;
        /// <summary>
        /// Positions still to be tested. GetNextRow removes each one it hands out, so a row is
        /// picked at most once per run.
        /// </summary>
        static List<int> rowIdxList;
        /// <summary>
        /// Read only by the completion handler for its status line, which is skipped while this is
        /// null.
        /// </summary>
        static DataRowView arbView;
        /// <summary>
        /// Seeded from the current millisecond, so the rows chosen differ between runs.
        /// </summary>
        static Random random;
        static AutoSurfTestResult testResult;

        /// <summary>
        /// Same signature as RunOnce, so BeginInvoke can queue RunOnce on the form's thread.
        /// </summary>
        delegate void RunDelegate(OutcomeEnum outcome, bool newRow);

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
                
        /// <summary>
        /// testScope must be set before this runs, because InitRowIdxList reads it. random must
        /// also exist first, since the OnePerBookie branch draws from it.
        /// </summary>
        static void InitTest()
        {
            arbTable = new EventTable("SampleMatches");
            
            Assert.AreNotEqual(arbTable.Rows.Count, 0, "No test data available");                        
            random = new Random(DateTime.Now.Millisecond);
            InitRowIdxList(arbTable.Rows.Count);

            bettingForm = new BettingForm();
            // Subscribed before Show, so a completion raised by the form is never missed.
            bettingForm.AutoSurfCompleteEvent += new EventHandler(bettingForm_AutoSurfComplete);
            bettingForm.Show();
        }

        /// <summary>
        /// Starts a complete betting cycle, which means going through and running the auto surfer on every row in "SampleMatches"
        /// </summary>
        static TestScopeEnum testScope;
        public static void TestAutoSurfComplete()
        {
            testScope = TestScopeEnum.Everything;
            InitTest();
            testResult = new AutoSurfTestResult();
            testResult.TestMessage = String.Format("Starting complete test at {0} with {1} rows{2}", DateTime.Now.ToString(), arbTable.Rows.Count, Environment.NewLine);                       
            // Every cycle starts with the positive outcome on a fresh row.
            RunOnce(OutcomeEnum.PositiveOutcome, true);                                                         
        }

        [TestButton()]
        public static void TestAutoSurfSimple()
        {
            testScope = TestScopeEnum.OnePerBookie;
            InitTest();
            testResult = new AutoSurfTestResult();
            testResult.TestMessage = String.Format("Starting simple test at {0} with {1} rows to choose from{2}", DateTime.Now.ToString(), arbTable.Rows.Count, Environment.NewLine);               
            
            RunOnce(OutcomeEnum.PositiveOutcome, true);                                    
        }

        static void StartTestAsync(OutcomeEnum outcome, bool newRow)
        {
            // The thread is set to STA, named, given the configured UI language, and marked as
            // background so it does not keep the process alive.
            ThreadStart starter = delegate() { StartTest(outcome, newRow); };
            Thread thread = new Thread(starter);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "AutoSurf test";
            Localization.SetCurrentCultures(thread, ValnoLor.Client.Properties.Settings.Current.Language);
            thread.IsBackground = true;
            
            thread.Start();
        }

        static void StartTest(OutcomeEnum outcome, bool newRow)
        {       
            RunOnce(outcome, newRow);
        }        

        static void InitRowIdxList(int count)
        {
            rowIdxList = new List<int>(count);
            // Every position from 0 to count-1 is queued, so each row is tried once.
            if (testScope == TestScopeEnum.Everything)
            {
                for (int i = 0; i < count; i++)
                {
                    rowIdxList.Add(i);
                }
            }
            else if (testScope == TestScopeEnum.OnePerBookie)
            {
                // Rows are treated as runs of equal Bookie1 values. Each time the value changes,
                // one random position is taken from the run that just ended. Enum.Parse throws if
                // a Bookie1 value is not a BookmakerEnum name.
                BookmakerEnum lastBookie = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbTable.DefaultView[0].Row["Bookie1"].ToString());                
                int lastIdx = 0;
                for (int i = 0; i < arbTable.DefaultView.Count; i++)
                {
                    BookmakerEnum currentBookie = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbTable.DefaultView[i].Row["Bookie1"].ToString());                    
                    if (currentBookie != lastBookie)
                    {
                        // Random.Next excludes its upper bound. For Bookie1 values A,A,A,B,B, the
                        // change at i=3 gives Next(0,2), which is 0 or 1.
                        int idx = random.Next(lastIdx, i - 1);
                        rowIdxList.Add(idx);
                        lastIdx = i;
                        lastBookie = currentBookie;
                    }
                }
                // The last run is closed here. In the example above this is Next(3,5), which is 3
                // or 4.
                rowIdxList.Add(random.Next(lastIdx, arbTable.DefaultView.Count));
                     
            }            
        }

        static void bettingForm_AutoSurfComplete(object sender, EventArgs e)
        {
            AutoSurfStatus autoSurfStatus = (e as AutoSurfCompleteEventArgs).AutoSurfStatus;
            AutoSurfInfo asi = (e as AutoSurfCompleteEventArgs).AutoSurfInfo;

            // failingType stays Error when no stage failed, so Error here means success. Stages
            // are checked in the order login, sport, event, participant, odds, and only the first
            // failure is recorded.
            AutoSurfStatus.SurfStatus testStatus = AutoSurfStatus.SurfStatus.Success;
            AutoSurfType failingType = AutoSurfType.Error;
            if (autoSurfStatus.StatusLogin == AutoSurfStatus.SurfStatus.Fail)
                failingType = AutoSurfType.Login;
            else if (autoSurfStatus.StatusSport == AutoSurfStatus.SurfStatus.Fail)
                failingType = AutoSurfType.Sport;
            else if (autoSurfStatus.StatusEvent == AutoSurfStatus.SurfStatus.Fail)
                failingType = AutoSurfType.Event;
            else if (autoSurfStatus.StatusParticipant == AutoSurfStatus.SurfStatus.Fail)
                failingType = AutoSurfType.Participant;
            else if (autoSurfStatus.StatusOdds == AutoSurfStatus.SurfStatus.Fail)
                failingType = AutoSurfType.Odds;

            if (failingType != AutoSurfType.Error)
                testStatus = AutoSurfStatus.SurfStatus.Fail;
            
            testResult.AddResult(autoSurfStatus.Bookmaker, asi.Sport, asi.OddsType, asi.Outcome, testStatus, failingType, autoSurfStatus.ErrorMessage);
            Console.WriteLine(testResult.ToString());
            if (arbView != null)
                Console.WriteLine(String.Format("Status for {0}.\tLogin: {1}\tSport: {2}\tEvent: {3}\tParticipant: {4}\tOdds: {5}\tMessage: {6}", 
                    arbView["Bookie1"].ToString() + "|" + arbView["Sport"].ToString(), 
                    autoSurfStatus.StatusLogin,
                    autoSurfStatus.StatusSport,
                    autoSurfStatus.StatusEvent,
                    autoSurfStatus.StatusParticipant,
                    autoSurfStatus.StatusOdds,
                    autoSurfStatus.ErrorMessage));                
            if (testScope == TestScopeEnum.Everything)
            {
                Console.WriteLine(String.Format("{0} rows left to test", rowIdxList.Count));
            }
            else if (testScope == TestScopeEnum.OnePerBookie)
            {
                Console.WriteLine(String.Format("{0} bookies left to test", rowIdxList.Count));
            }
                                
            // Outcomes cycle as follows. For Threeway odds: Positive, Neutral, Negative, then
            // Positive on a new row. For other odds types: Positive, Negative, then Positive on a
            // new row.
            OutcomeEnum outcome = OutcomeEnum.PositiveOutcome;
            bool newRow = false;            
            if (asi.Outcome == OutcomeEnum.PositiveOutcome)
            {
                if (asi.OddsType == "Threeway")
                    outcome = OutcomeEnum.NeutralOutcome;
                else
                    outcome = OutcomeEnum.NegativeOutcome;
            }
            else if (asi.Outcome == OutcomeEnum.NeutralOutcome)
            {
                outcome = OutcomeEnum.NegativeOutcome;
            }
            else if (asi.Outcome == OutcomeEnum.NegativeOutcome)
            {
                outcome = OutcomeEnum.PositiveOutcome;
                newRow = true;
            }                       
            
            
            // The test finishes only when the next step needs a new row. A row still in the middle
            // of its outcomes is always completed first.
            if (newRow && rowIdxList.Count == 0)
            {
                TestComplete();
            }
            else
            {
                // The event can arrive off the form's thread. BeginInvoke queues the next run on
                // that thread without blocking the handler.
                if (bettingForm.InvokeRequired)
                    bettingForm.BeginInvoke(new RunDelegate(RunOnce), new object[] { outcome, newRow });
                else
                    RunOnce(outcome, newRow);
            }
        }

        /// <summary>
        /// Appends the end time to the message set at the start and prints the full result.
        /// </summary>
        static void TestComplete()
        {
            testResult.TestMessage += String.Format("Test ended at {0}", DateTime.Now.ToString());            
            Console.WriteLine("Ending test");
            Console.WriteLine(testResult.ToString(true));            
        }

        static DataRowView GetNextRow(TestScopeEnum scope)
        {
            DataRowView dataView = null;
            // A random position in rowIdxList is mapped to its DefaultView row, and that position
            // is then removed.
            int idx = random.Next(0, rowIdxList.Count - 1);
            try
            {
                Debug.Assert(idx < arbTable.DefaultView.Count);
                dataView = arbTable.DefaultView[rowIdxList[idx]];
                
                rowIdxList.RemoveAt(idx);
            }
            catch
            {
                if (Debugger.IsAttached)
                    Debugger.Break();
            }
            return dataView;
        }

        /// <summary>
        /// Everything queues every row. OnePerBookie queues one random row per run of equal Bookie1
        /// values.
        /// </summary>
        enum TestScopeEnum
        {
            Everything,
            OnePerBookie
        };

        private static void RunOnce(OutcomeEnum outcome, bool newRow)
        {
            throw new NotImplementedException("Tills denna kod blir aktuell igen så inaktiveras den.");            
        }
    }
}
