// The feed jobs from the program's start (Program.Main under Xvfb) against the FeedService
// stand-in, run in-process at the client's own endpoint address: log in, poll, select, filter,
// alert, save/load, hide and report an error, as a user would.
// Min arb typed and left, Start on the toolbar when paused, new/improved markers and alerts, the
// selected arb's details after a poll.
// Also: the login form shown takes keys in its user name box and Tab goes on to the password box; its labels
// beside their boxes in register mode; an arb's other odds listed under it and picked for it by a click; a
// login after a failed call; each outcome's profit and currency seen in the calculator, under its head.
extern alias feed;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using NUnit.Framework;
using ValnoLor.Client.Common.UserProfiles;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using FeedServer = feed::FeedService.FeedServer;
using static ValnoLor.Client.Tests.ProgramInProcess;

namespace ValnoLor.Client.Tests
{
    [TestFixture, NonParallelizable]
    public class FeedJobTests
    {
        const string Email = "feedjob@example.com", Pw = "Secret2030";
        const string Soccer = "3.20|Premier League|Bet365|Pinnacle|Unibet|2.30|3.60|3.90", Tennis = "1.52|ATP Halle|Betway|Pinnacle||1.85|2.25|";
        const string Tennis2 = "4.46|ATP Halle|Bet365|Pinnacle||1.95|2.25|", Liga = "6.58|La Liga|Bet365|Unibet|Pinnacle|2.20|3.90|4.40";
        const string Liga2 = "7.16|La Liga|Bet365|Unibet|Pinnacle|2.20|3.90|4.50";
        static readonly string[] Odds =
        {
            "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Bet365;Home;2.30",
            "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Pinnacle;Draw;3.60",
            "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Unibet;Away;3.90",
            "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Betway;Home;1.85",
            "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Pinnacle;Away;2.25",
        };
        static readonly string[] LaLiga =
        {
            "Soccer;La Liga;2030-06-17 21:00;Sevilla;Valencia;Threeway;;Bet365;Home;2.20",
            "Soccer;La Liga;2030-06-17 21:00;Sevilla;Valencia;Threeway;;Unibet;Draw;3.90",
            "Soccer;La Liga;2030-06-17 21:00;Sevilla;Valencia;Threeway;;Pinnacle;Away;4.40",
        };
        string dir, oddsFile;
        FeedServer server;
        Thread ui;
        MainForm main;

        [OneTimeSetUp]
        public void StartProgram()
        {
            dir = Path.Combine(Path.GetTempPath(), "feedjob-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir); // fresh settings and user folder
            Settings.Current.Reset();
            // Each earlier Program.Main in this process added the program's error handler once more.
            var handler = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), typeof(Program).GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
            for (int i = 0; i < 20; i++) Application.ThreadException -= handler;
            oddsFile = Path.Combine(dir, "odds.csv");
            File.WriteAllLines(oddsFile, Odds);
            // The feed address of the program's app.config (Mono's test host loses the config's sections
            // once an earlier fixture has saved settings).
            server = new FeedServer("https://localhost:8443/FeedService.svc", oddsFile);
            ui = ProgramInProcess.Start();
        }

        [OneTimeTearDown]
        public void Stop()
        {
            // Closes what is open, last opened first; the main window through its own Exit.
            for (int i = 0; i < 40 && ui != null && ui.IsAlive; i++)
            {
                var f = OpenForms().LastOrDefault();
                if (f is MainForm) f.BeginInvoke((Action)(() => Click(f, "btnExit")));
                else f?.BeginInvoke((Action)f.Close);
                ui.Join(500);
            }
            server?.Dispose();
        }

        [Test, Order(0)]
        public void LoginFormFocusesUserNameAndTabsToPassword()
        {
            var login = Wait(() => OpenForm<LoginForm>());
            Func<string, TextBox> box = name => Get<TextEdit>(login, name).MaskBox;
            Wait(() => (bool)login.Invoke((Func<bool>)(() => box("txtUsername").Focused)));
            Assert.IsTrue((bool)login.Invoke((Func<bool>)(() => login.SelectNextControl(box("txtUsername"), true, true, true, true) && box("txtPassword").Focused)));
        }

        [Test, Order(0)]
        public void LoginFormRegisterNeedsConfirmedPasswordOnEnter()
        {
            // Register mode with passwords that differ: Enter in a box registers nothing, like the disabled button.
            var login = Wait(() => OpenForm<LoginForm>());
            Do(login, () =>
            {
                login.ExistingUserMode = false;
                login.Username = Email;
                Get<Control>(login, "txtPassword").Text = Pw;
                Get<Control>(login, "txtConfirmPassword").Text = Pw + "x";
                Call(login, "txt_KeyPress", Get<Control>(login, "txtConfirmPassword"), new KeyPressEventArgs('\r'));
            });
            Thread.Sleep(3000);
            Assert.IsNull(OpenForm<AccountInfoForm>());
            Assert.IsNull(MessageBoxForm());
        }

        [Test, Order(1)]
        public void RegisterAndLogIn()
        {
            var login = Wait(() => OpenForm<LoginForm>());
            Action tryLogin = () => Do(login, () =>
            {
                login.ExistingUserMode = true;
                login.Username = Email;
                Get<Control>(login, "txtPassword").Text = "Wrong2030";
                Get<Button>(login, "btnLoginRegister").PerformClick();
            });
            // With the feed out of reach the call fails; once it is back, the next call reaches it.
            server.Dispose();
            tryLogin();
            StringAssert.DoesNotStartWith(strings.MainForm_Incorrect_username_or_password, Wait(() => MessageBoxText()));
            CloseMessageBox();
            server = new FeedServer("https://localhost:8443/FeedService.svc", oddsFile);
            tryLogin();
            StringAssert.StartsWith(strings.MainForm_Incorrect_username_or_password, Wait(() => MessageBoxText()));
            CloseMessageBox();
            // Register mode: each label stands on its box's row, left of it.
            var rows = new[] { "labelLanguage cmbLanguage", "lblUsername txtUsername", "lblPassword txtPassword", "lblConfirmPassword txtConfirmPassword" };
            CollectionAssert.IsEmpty((string[])login.Invoke((Func<string[]>)(() =>
            {
                login.ExistingUserMode = false;
                return rows.Where(r => { var c = r.Split(' ').Select(n => Get<Control>(login, n)).ToArray(); return !(c[0].Right <= c[1].Left && c[0].Top < c[1].Bottom && c[1].Top < c[0].Bottom); }).ToArray();
            })));
            // Cancel in register mode asks; answering Cancel leaves the login form open.
            Do(login, () => Get<Control>(login, "btnCancel").PerformClickOn());
            Assert.AreEqual(strings.LoginForm_Requires_registered_user, Wait(() => MessageBoxText()));
            AnswerMessageBox("Cancel");
            Wait(() => MessageBoxForm() == null);
            Thread.Sleep(1000);
            Assert.AreSame(login, OpenForm<LoginForm>());
            Do(login, () =>
            {
                login.ExistingUserMode = false;
                Get<Control>(login, "txtPassword").Text = Get<Control>(login, "txtConfirmPassword").Text = Pw;
                Get<Button>(login, "btnLoginRegister").PerformClick();
            });
            var created = Wait(() => OpenForm<AccountInfoForm>());
            Do(created, () => created.AcceptButton.PerformClick());
            CloseUpdateForm();
            main = Wait(() => OpenForm<MainForm>());
            Assert.AreEqual(Email, Settings.Current.LoginUsername);
            Wait(() => On(() => main.SessionState?.Status == StatusEnum.Ok && main.ClientLoopMode == MainForm.LoopMode.GetArbs));
        }

        [Test, Order(2)]
        public void PollShowsArbsPauseStopsFileChangeShows()
        {
            On(() => Click(main, "btnPause"));
            On(() => Click(main, "btnStart"));
            var rows = Wait(() => Grid().Length == 2 ? Grid() : null);
            CollectionAssert.AreEqual(new[] { Soccer, Tennis }, rows);
            On(() => Click(main, "btnPause"));
            Assert.IsTrue(main.Paused);
            File.AppendAllText(oddsFile, "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Bet365;Home;1.95\n");
            Thread.Sleep(8000);
            CollectionAssert.AreEqual(rows, Grid(), "paused: no poll");
            On(() => Click(main, "btnStart"));
            Wait(() => Grid().SequenceEqual(new[] { Tennis2, Soccer }));
            // Bet 1 shows its odds and bookmaker whole: its column is as wide as the cell's text.
            var view = Get<GridView>(main.ArbForm, "gridViewMain");
            var bet1 = On(() => view.GetRowCellValue(1, "Bet1Grouped") + "");
            Assert.AreEqual("2.30 @ Bet365", bet1);
            Assert.LessOrEqual(On(() => TextRenderer.MeasureText(bet1, Get<Control>(main.ArbForm, "gridControl1").Font).Width), On(() => view.Columns["Bet1Grouped"].Width));
        }

        [Test, Order(3)]
        public void PauseShowsStartOnTheToolbarAtOnce()
        {
            // Start's button on the main bar, laid out there (not only made available), without a resize.
            Func<bool> start = () => On(() => Get<List<ToolStripItem>>(Get<object>(main, "btnStart"), "Links")
                .Any(l => !(l.Owner is ToolStripDropDown) && l.Placement == ToolStripItemPlacement.Main && !l.Bounds.IsEmpty));
            Assert.IsFalse(start(), "polling");
            On(() => Click(main, "btnPause"));
            Assert.IsTrue(start(), "paused");
            On(() => Click(main, "btnStart"));
            Assert.IsFalse(start(), "polling again");
        }

        [Test, Order(4)]
        public void SelectedArbShowsOutcomesStakesProfit()
        {
            var info = main.ArbForm.arbInfo1;
            On(() => Get<GridView>(main.ArbForm, "gridViewMain").FocusedRowHandle = Array.IndexOf(Grid(), Soccer));
            Wait(() => On(() => info.Visible && info.Calculator.DisplayStakes.Length == 3));
            // The total stake (100) at each bookmaker's stake rounding, and the profit of each outcome.
            CollectionAssert.AreEqual(new[] { "3.2 %", "Arsenal", "Draw", "Chelsea", "1. Bet365", "2. Pinnacle", "3. Unibet", "2.300", "3.600", "3.90", "45 2.75", "28.75 2.75", "27 4.55" },
                On(() => new[] { "lblArb", "lblParticipant1", "lblParticipant2", "lblParticipant3", "lblBookie1", "lblBookie2", "lblBookie3", "lblOdds1", "lblOdds2", "lblOdds3" }
                    .Select(l => Get<string>(Get<object>(info, l), "Text"))
                    .Concat(Get<IList>(info.Calculator, "outcomeControls").Cast<Control>().Where(c => c.Visible).Select(c => Get<Control>(c, "spinStake").Text + " " + Get<Control>(c, "lblProfit").Text)).ToArray()));
            // Each profit and its currency lie within the calculator, under the Profit head, tall enough for their text.
            var calc = info.Calculator;
            Assert.IsTrue(On(() => Get<IList>(calc, "outcomeControls").Cast<Control>().Where(c => c.Visible).SelectMany(c => new[] { Get<Label>(c, "lblProfit"), Get<Label>(c, "lblCurrency") }).All(l =>
            {
                var r = calc.RectangleToClient(l.RectangleToScreen(l.ClientRectangle));
                var head = Get<Control>(calc, "lblProfit").Bounds;
                return r.Right <= calc.ClientSize.Width && r.Left >= head.Left && r.Top >= head.Bottom && r.Height >= l.PreferredHeight;
            })));
        }

        [Test, Order(5)]
        public void SelectedArbsDetailsFollowThePoll()
        {
            // The selected soccer arb (second row) gets better home odds at the next poll, which take it to the top row
            // (where the list's new data leaves the focus), then the old ones again.
            var info = main.ArbForm.arbInfo1;
            Func<string> shown = () => On(() => Get<string>(Get<object>(info, "lblArb"), "Text") + " " + Get<string>(Get<object>(info, "lblOdds1"), "Text"));
            Func<string> listed = () => On(() => { var v = Get<GridView>(main.ArbForm, "gridViewMain"); return ((decimal)v.GetRowCellValue(v.FocusedRowHandle, "Arb")).ToString("##0.0#") + " %"; });
            const string better = "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Bet365;Home;2.50";
            File.AppendAllLines(oddsFile, new[] { better });
            Wait(() => shown() == listed() + " 2.500");
            StringAssert.StartsWith("7.0", shown());
            File.WriteAllLines(oddsFile, File.ReadAllLines(oddsFile).Where(l => l != better));
            Wait(() => shown() == "3.2 % 2.300");
        }

        [Test, Order(5)]
        public void DetailsUnchangedAfterTheSelectionIsClearedAreDropped()
        {
            // The selected arb's details come back unchanged once no arb is selected any more.
            var selected = On(() => Core.SelectedArb.Row);
            try
            {
                On(() =>
                {
                    Core.SelectedArb.Clear();
                    Core.SelectedArb.EndGetArbDetails(new ArbTransportData { Status = DataStatus.NoChange });
                });
            }
            finally { On(() => Core.SelectedArb.Row = selected); }
        }

        [Test, Order(5)]
        public void ExpandedArbsOtherOddsArePicked()
        {
            // The tennis arb's home odds are Bet365's (the best) and Betway's: its "+" lists them below it, a click
            // on Betway's picks them for the arb (details panel and calculator), which a poll keeps; "−" goes back.
            var info = main.ArbForm.arbInfo1;
            var master = Get<GridView>(main.ArbForm, "gridViewMain");
            Func<string> shown = () => On(() => string.Join(" ", new[] { "lblArb", "lblBookie1", "lblOdds1" }.Select(l => Get<string>(Get<object>(info, l), "Text"))
                .Concat(new[] { Get<string>(Get<IList>(info.Calculator, "outcomeControls")[0], "Odds") })));
            int focused = On(() => master.FocusedRowHandle), tennis = Array.IndexOf(Grid(), Tennis2);
            On(() => ClickCell(master, tennis, null));
            var detail = On(() => (GridView)master.GetDetailView(tennis, 0));
            Wait(() => shown() == "4.46 % 1. Bet365 1.950 1.950");
            On(() => ClickCell(detail, 1, detail.Columns["Odds1Grouped"]));
            Wait(() => shown() == "1.52 % 1. Betway 1.85 1.85");
            // Another away odds (a third row below Pinnacle's and Rivalo's) comes and goes; the list is rebound at
            // each of these polls, and the pick is kept.
            const string unibet = "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Unibet;Away;2.10";
            File.AppendAllLines(oddsFile, new[] { unibet });
            Wait(() => On(() => detail.RowCount == 3));
            Assert.AreEqual("1.52 % 1. Betway 1.85 1.85", shown(), "after a poll");
            File.WriteAllLines(oddsFile, File.ReadAllLines(oddsFile).Where(l => l != unibet));
            Wait(() => On(() => detail.RowCount == 2));
            Assert.AreEqual("1.52 % 1. Betway 1.85 1.85", shown(), "after the next poll");
            On(() => ClickCell(master, tennis, null));
            Wait(() => shown() == "4.46 % 1. Bet365 1.950 1.950");
            On(() => master.FocusedRowHandle = focused);
        }

        [Test, Order(6)]
        public void FiltersChangeTheGrid()
        {
            Enter("txtMinArb", "4");
            Wait(() => Grid().SequenceEqual(new[] { Tennis2 }));
            Enter("txtMinArb", "0");
            Wait(() => Grid().Length == 2);

            Choose("dropRequired", "Unibet");
            Wait(() => Grid().SequenceEqual(new[] { Soccer }));
            Enter("txtMinOdds", "4");
            Wait(() => Grid().Length == 0);
            Enter("txtMinOdds", "1");
            Choose("dropRequired", strings.None);
            Wait(() => Grid().Length == 2);
            Wait(() => On(() => !Editor("txtMinOdds").Visible)); // the min-odds box goes with its caption

            // The bankroll sizes value-bet stakes only: the arb grid keeps its rows.
            Assert.IsTrue(Enter("txtBankroll", "2500"));
            Assert.AreEqual(2500, Settings.Current.Bankroll);
            Assert.IsFalse(Enter("txtBankroll", "-5"), "refused");

            var profiles = Settings.Current.UserSettings.Profiles;
            var strict = profiles[0].DeepCopy<UserProfile>();
            strict.Id = Guid.NewGuid().ToString();
            strict.Name = "Only above 4%";
            strict.FilterSettings.MinValue = 4;
            On(() => { profiles.Add(strict); Call(main, "UpdateSettingsProfileDropdown"); });
            Choose("dropActiveSettingsProfile", strict);
            Wait(() => Grid().SequenceEqual(new[] { Tennis2 }));
            Choose("dropActiveSettingsProfile", profiles[0]);
            Wait(() => Grid().Length == 2);
        }

        [Test, Order(7)]
        public void MinArbTypedAndLeftFiltersOrIsRefused()
        {
            // Typed into the box, then a click on the list (it takes the focus): the box validates as it is left.
            var box = (TextEdit)Editor("txtMinArb");
            Func<string, bool> typeAndLeave = text => On(() =>
            {
                bool taken = false;
                EventHandler validated = (s, e) => taken = true;
                box.Validated += validated;
                box.MaskBox.Focus();
                box.Text = text;
                Get<Control>(main.ArbForm, "gridControl1").Focus();
                box.Validated -= validated;
                return taken;
            });
            Assert.IsTrue(typeAndLeave("4"));
            Wait(() => Grid().SequenceEqual(new[] { Tennis2 }));
            Assert.IsFalse(typeAndLeave(""), "emptied");
            Assert.IsFalse(typeAndLeave("."), "no number");
            Assert.AreEqual(4, Settings.Current.UserSettings.CurrentProfile.FilterSettings.MinValue);
            // Above the profile's max ROI: the program's own message, and polling pauses.
            Assert.IsTrue(typeAndLeave("150"));
            StringAssert.StartsWith("Max ROI is same or lower than min ROI.", Wait(() => MessageBoxText()));
            Assert.IsTrue(main.Paused);
            CloseMessageBox();
            typeAndLeave("0");
            On(() => Click(main, "btnStart"));
            Wait(() => Grid().Length == 2);
        }

        [Test, Order(8)]
        public void NewArbAboveTheAlertLevelsAlerts()
        {
            // What Options > Alerts saves: balloon, sound 1 and flash from 6.0 % (levels in tenths).
            var a = Settings.Current.UserSettings.CurrentProfile.AlertSettings;
            a.AlertBalloon = a.AlertSound = a.AlertFlash = 1;
            a.AlertBalloonLevel = a.AlertSoundLevel = a.AlertFlashLevel = 60;
            var log = new MemoryAppender();
            ((Hierarchy)LogManager.GetRepository()).Root.AddAppender(log);
            File.AppendAllLines(oddsFile, LaLiga);
            var balloon = Wait(() => OpenForms().OfType<DevExpress.XtraBars.Alerter.AlertForm>().FirstOrDefault(f => f.AlertInfo.Text.Contains("Sevilla - Valencia")));
            StringAssert.StartsWith("6.6%", balloon.AlertInfo.Text);
            Assert.IsTrue(main.notifyIcon1.Visible);
            // Sound and flash have no trace here (no sound card, no user32): they must not fail.
            ((Hierarchy)LogManager.GetRepository()).Root.RemoveAppender(log);
            Assert.IsEmpty(log.GetEvents().Where(e => e.Level >= Level.Error).Select(e => e.RenderedMessage));
        }

        [Test, Order(9)]
        public void NewAndImprovedArbsAreMarkedImprovedAlerts()
        {
            // The new arb of the test before is marked as new; better away odds mark it improved and alert (from 6.0 %).
            Func<ArbMarkerEnum> marker = () => On(() => (ArbMarkerEnum)Get<GridView>(main.ArbForm, "gridViewMain").GetDataRow(Array.IndexOf(Grid(), Grid().First(r => r.Contains("La Liga"))))["ArbMarker"]);
            Assert.AreEqual(ArbMarkerEnum.Noteworthy, marker());
            File.AppendAllText(oddsFile, "Soccer;La Liga;2030-06-17 21:00;Sevilla;Valencia;Threeway;;Pinnacle;Away;4.50\n");
            var balloon = Wait(() => OpenForms().OfType<DevExpress.XtraBars.Alerter.AlertForm>().FirstOrDefault(f => f.AlertInfo.Text.StartsWith("7.2%")));
            StringAssert.Contains("Sevilla - Valencia", balloon.AlertInfo.Text);
            Assert.AreEqual(ArbMarkerEnum.Published, marker());
            File.WriteAllLines(oddsFile, File.ReadAllLines(oddsFile).Where(l => !l.EndsWith("Away;4.50")));
            Wait(() => marker() == ArbMarkerEnum.Unpublished);
        }

        [Test, Order(10)]
        public void SaveAndLoadTheFeedData()
        {
            var file = Path.Combine(dir, "feed.xml.zip");
            Do(main, () => Click(main, "btnSave"));
            AcceptFileDialog(file);
            Wait(() => File.Exists(file));
            File.WriteAllLines(oddsFile, File.ReadAllLines(oddsFile).Except(LaLiga));
            Wait(() => Grid().SequenceEqual(new[] { Tennis2, Soccer }));
            Do(main, () => Click(main, "btnLoad"));
            AcceptFileDialog(file);
            Wait(() => Grid().SequenceEqual(new[] { Liga, Tennis2, Soccer }));
            Assert.IsTrue(main.Paused);
        }

        [Test, Order(11)]
        public void HiddenRowsStayHidden()
        {
            On(() => Click(main, "btnStart"));
            File.AppendAllLines(oddsFile, LaLiga);
            Wait(() => Grid().SequenceEqual(new[] { Liga, Tennis2, Soccer }));
            // Odds: the tennis arb falls back to its next best home odds. Each hide says how many arbs it hides.
            Assert.AreEqual("1 hidden", Hidden(HideFromMenu(Tennis2, "colBet1Grouped", "barButtonUserHideOdds")));
            Wait(() => Grid().SequenceEqual(new[] { Liga, Soccer, Tennis }));
            Assert.AreEqual("1 hidden", Hidden(HideFromMenu(Tennis, "colEvent", "barButtonUserHideArb")));
            Wait(() => Grid().SequenceEqual(new[] { Liga, Soccer }));
            Assert.AreEqual("1 hidden", Hidden(HideFromMenu(Soccer, "colEvent", "barButtonUserHideMatch")));
            Wait(() => Grid().SequenceEqual(new[] { Liga }));
            // The next poll brings changed data; what was hidden stays hidden.
            File.AppendAllText(oddsFile, "Soccer;La Liga;2030-06-17 21:00;Sevilla;Valencia;Threeway;;Pinnacle;Away;4.50\n");
            Wait(() => Grid().SequenceEqual(new[] { Liga2 }));
        }

        [Test, Order(12)]
        public void ErrorReportReachesTheService()
        {
            // An error on the window thread, as Windows Forms hands it to the program's handler.
            Do(main, () => Application.OnThreadException(new InvalidOperationException("feed job error report")));
            StringAssert.Contains("feed job error report", Wait(() => MessageBoxText()));
            AnswerMessageBox("Yes");
            Wait(() => MessageBoxText() == strings.ExceptionHandler_Reported_errors_successfully);
            CloseMessageBox();
            var report = File.ReadAllText(Path.Combine(dir, "feedback.log"));
            StringAssert.Contains(Email + "\tException\tSystem.InvalidOperationException: feed job error report", report);
        }

        [Test, Order(13)]
        public void AdminHidesAnArbForAllUsers()
        {
            // An admin account (the stand-in's test call); the debug menu's login reads it at once.
            server.Service.SetAccountState(Email, feed::ValnoLor.Client.Service.StatusEnum.Ok, ValnoLor.Common.Constants.ServiceEnum.Demo, true);
            On(() => Call(main, "btnLoginDebug_ItemClick", null, null));
            Wait(() => On(() => main.SessionState.Admin && main.ClientLoopMode == MainForm.LoopMode.GetArbs));
            Assert.AreEqual(DevExpress.XtraBars.BarItemVisibility.Always, On(() => Get<DevExpress.XtraBars.BarItem>(main.ArbForm, "barAdminSubMenu").Visibility));
            var id = On(() => Get<GridView>(main.ArbForm, "gridViewMain").GetRowCellValue(Array.IndexOf(Grid(), Liga2), "ArbId").ToString());
            Func<bool> served = () => On(() => main.CurrentFeedArbData.EntityList.OfType<LightWeightModel.LightWeightEntityClasses.ArbEntityLight>().Any(a => a.ID == id));
            Assert.IsTrue(served());
            HideFromMenu(Liga2, "colEvent", "barButtonAdminHideArb");
            // Hidden at the server: the next poll's raw feed data lacks it (and still holds the other arbs), not only the grid.
            Wait(() => !served() && On(() => main.CurrentFeedArbData.ArbCount) > 0 && Grid().Length == 0);
            // A match of two arbs: the admin is asked first.
            File.AppendAllLines(oddsFile, new[] { "2.5", "3.5" }.SelectMany(l => new[] { "Unibet;Over;2.10", "Pinnacle;Under;2.05" }.Select(o => "Soccer;Serie A;2030-06-19 20:45;Roma;Lazio;OverUnder;" + l + ";" + o)));
            Wait(() => Grid().Length == 2);
            HideFromMenu(Grid()[0], "colEvent", "barButtonAdminHideMatch");
            Assert.AreEqual("This will hide 2 bets. Proceed?", Wait(() => MessageBoxText()));
            AnswerMessageBox("OK");
            Wait(() => Grid().Length == 0);
        }

        /// <summary>Picks a right-click menu entry of a row's cell, without waiting (it may ask first); gives what the status line says from then on.</summary>
        List<string> HideFromMenu(string row, string column, string menuItem)
        {
            var said = new List<string>();
            On(() => Get<Controls.BarStaticItemTimed>(main, "lblStatus").CaptionSet += (s, e) => said.Add(e.Message));
            Do(main, () =>
            {
                var v = Get<GridView>(main.ArbForm, "gridViewMain");
                int h = Array.IndexOf(Grid(), row);
                v.FocusedRowHandle = h;
                var c = v.Columns.First(x => x.Name == column);
                Call(main.ArbForm, "gridViewMain_RowCellClick", v, new RowCellClickEventArgs(new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0), h, c, v.GetRowCellValue(h, c)));
                Click(main.ArbForm, menuItem);
            });
            return said;
        }

        string Hidden(List<string> said)
        {
            return Wait(() => On(() => said.FirstOrDefault(m => m.EndsWith(" hidden"))));
        }

        /// <summary>Types the file name into the open file dialog and presses its Open/Save button.</summary>
        void AcceptFileDialog(string file)
        {
            var dialog = Wait(() => OpenForms().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("Dialog")));
            Do(dialog, () =>
            {
                var controls = All(dialog).ToList();
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => new[] { "Open", "Save" }.Contains(b.Text.Replace("&", ""))).PerformClick();
            });
            Wait(() => !dialog.Visible);
        }

        static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        #region Driving the program's windows

        /// <summary>The main grid's rows: ROI, event, bookmakers, odds.</summary>
        string[] Grid()
        {
            return On(() =>
            {
                var v = Get<GridView>(main.ArbForm, "gridViewMain");
                return Enumerable.Range(0, v.RowCount).Select(h => string.Join("|", new[] { "Arb", "EventName", "Bookie1", "Bookie2", "Bookie3", "ArbOdds1", "ArbOdds2", "ArbOdds3" }
                    .Select(c => v.GetRowCellValue(h, c) is decimal d ? d.ToString("0.00") : Convert.ToString(v.GetRowCellValue(h, c))))).ToArray();
            });
        }

        /// <summary>A left click on a cell of a view's grid; column null: a master row's +/− button.</summary>
        static void ClickCell(GridView view, int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
        {
            var grid = Get<DataGridView>(view, "host");
            var cell = grid.GetCellDisplayRectangle(grid.Columns.Cast<DataGridViewColumn>().First(c => c.Tag == column).Index, view.GetVisibleIndex(rowHandle), false);
            foreach (var m in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(DataGridView).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
        }

        /// <summary>Types into a toolbar box and leaves it; false when the program refuses the text.</summary>
        bool Enter(string barItem, string text)
        {
            return On(() =>
            {
                var editor = Editor(barItem);
                editor.Text = text;
                var e = new CancelEventArgs();
                typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { e });
                return !e.Cancel;
            });
        }

        /// <summary>Picks an entry of a toolbar drop-down.</summary>
        void Choose(string barItem, object item)
        {
            On(() => ((ComboBoxEdit)Editor(barItem)).SelectedItem = item);
        }

        BaseEdit Editor(string barItem)
        {
            return (BaseEdit)Get<IList>(Get<object>(main, barItem), "editors")[0];
        }

        /// <summary>Clicks a toolbar button or menu entry (BarItem.PerformClick, as its tool strip item does).</summary>
        static void Click(object owner, string barItem)
        {
            Call(Get<object>(owner, barItem), "PerformClick");
        }

        T Wait<T>(Func<T> probe, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            for (; ; Thread.Sleep(100))
            {
                var v = probe();
                if (!EqualityComparer<T>.Default.Equals(v, default(T))) return v;
                if (DateTime.Now > end) Assert.Fail("timed out; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "'")) + " " + MessageBoxText() + " " + Diag());
            }
        }

        string Diag()
        {
            return main == null ? "" : On(() => Get<DevExpress.XtraBars.BarItem>(main, "lblStatus").Caption + " / " + main.ClientLoopMode + " " + main.SessionState?.Status + " paused " + main.Paused + " grid " + string.Join(" ; ", Grid()));
        }

        /// <summary>Presses the open message box's button of that text, without waiting (the answer may open another box).</summary>
        void AnswerMessageBox(string button)
        {
            Do(MessageBoxForm(), () => Get<Button[]>(MessageBoxForm(), "buttons").Single(b => b?.Text.Replace("&", "") == button).PerformClick());
        }

        void CloseMessageBox()
        {
            var f = MessageBoxForm();
            f.BeginInvoke((Action)f.Close);
            Wait(() => MessageBoxForm() == null);
        }

        /// <summary>Runs on the form's thread without waiting (the action may open a modal window).</summary>
        static void Do(Control c, Action a)
        {
            c.BeginInvoke(a);
        }

        /// <summary>Runs on the window thread and waits for it, at most a minute.</summary>
        T On<T>(Func<T> f)
        {
            if (!main.InvokeRequired) return f();
            var r = main.BeginInvoke(f);
            if (!r.AsyncWaitHandle.WaitOne(60000)) Assert.Fail("the window thread does not answer");
            return (T)main.EndInvoke(r);
        }

        void On(Action a)
        {
            On(() => { a(); return 0; });
        }

        #endregion
    }
}
