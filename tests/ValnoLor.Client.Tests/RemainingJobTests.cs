// The remaining jobs from the program's start (Program.Main under Xvfb), with the feed and
// update server stand-ins (stubs/FeedService, stubs/UpdateServer) in-process on localhost.
extern alias feed;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using DevExpress.XtraBars;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Forms.Options;
using Settings = ValnoLor.Client.Properties.Settings;
using BookmakerEnum = ValnoLor.Common.Constants.BookmakerEnum;
using FeedServer = feed::FeedService.FeedServer;
using static ValnoLor.Client.Tests.ProgramInProcess;

namespace ValnoLor.Client.Tests
{
    [TestFixture, NonParallelizable]
    public class RemainingJobTests
    {
        const string User = "remaining@example.com", Pw = "Remaining2030";
        string dir;
        Thread ui;
        MainForm main;
        FeedServer feedServer;
        UpdateServer.UpdateServer updateServer;

        [OneTimeSetUp]
        public void StartProgram()
        {
            dir = Path.Combine(Path.GetTempPath(), "remaining-jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "user")); // fresh settings and user folder
            File.WriteAllLines(Path.Combine(dir, "odds.csv"), new[] {
                "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Bet365;Home;2.30",
                "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Pinnacle;Draw;3.60",
                "Soccer;Premier League;2030-06-15 16:00;Arsenal;Chelsea;Threeway;;Unibet;Away;3.90",
                "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Unibet;Home;1.85",
                "Tennis;ATP Halle;2030-06-16 13:30;Alcaraz;Sinner;Win;;Pinnacle;Away;2.25" });
            // The web site setting (app.config's SiteUrl): set as the program reads it, since Mono's test
            // host loses the appSettings once settings have been saved in it.
            ValnoLor.Common.Constants.URLs.Site = "http://localhost:8445/";
            feedServer = new FeedServer("https://localhost:8443/FeedService.svc", Path.Combine(dir, "odds.csv"));
            Directory.CreateDirectory(Path.Combine(dir, "site", "update"));
            updateServer = new UpdateServer.UpdateServer("http://localhost:8445/", Path.Combine(dir, "site"));
            Assert.AreEqual(Service.RegisterStatus.Ok, RebelService.RegisterNewUser(new Service.SessionInfo(), User, Pw, "").Status);
            var s = Settings.Current;
            s.Reset();

            s.CallUpgrade = false;
            s.LoginUsername = User;
            s.SecurityLevel = 1;
            s.SessionMasterPW = Pw;
            s.Save();
            ui = ProgramInProcess.Start();
            CloseUpdateForm();
            main = Wait(() => OpenForms().OfType<MainForm>().FirstOrDefault(f => f.Visible));
            Wait(() => On(() => main.ArbForm.Arbs != null && main.ArbForm.Arbs.Count > 0));
        }

        [OneTimeTearDown]
        public void Stop()
        {
            if (main != null && !main.IsDisposed) main.BeginInvoke(new Action(() => { foreach (var f in OpenForms().Where(f => f != main)) f.Close(); Call(main, "Exit", true); }));
            ui?.Join(10000);
            feedServer?.Dispose();
            updateServer?.Dispose();
        }

        /// <summary>What a failed test left open does not stand in the next one's way.</summary>
        [TearDown]
        public void CloseDialogs()
        {
            foreach (var f in OpenForms().Where(f => f != main && f.Visible)) f.BeginInvoke((Action)f.Close);
            for (var end = DateTime.Now.AddSeconds(10); OpenForms().Any(f => f != main && f.Visible) && DateTime.Now < end; ) Thread.Sleep(100);
        }

        [Test, Order(1)]
        public void Options()
        {
            var s = Settings.Current;
            var filter = s.UserSettings.CurrentProfile.FilterSettings;
            int arbs = On(() => main.ArbForm.Arbs.Count);
            Assert.AreEqual(2, arbs);
            // Alt+O: every page opens with the current settings.
            On(() => Call(main, "MainForm_KeyDown", main, new KeyEventArgs(Keys.Alt | Keys.O)), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            Func<OptionsFormNew.OptionPageEnum, Control> page = p => On(() => { options.ShowOptionPage(p); return Get<Control>(options, "panel1").Controls[0]; });
            var arbPage = page(OptionsFormNew.OptionPageEnum.ArbitragesFilters);
            Func<string, DevExpress.XtraEditors.BaseEdit> arbEditor = name => On(() => Get<Dictionary<PropertyInfo, DevExpress.XtraEditors.BaseEdit>>(arbPage, "editors").Single(e => e.Key.Name == name).Value);
            DevExpress.XtraEditors.BaseEdit minArb = arbEditor("MinValue"), maxArb = arbEditor("MaxValue");
            Assert.AreEqual(filter.MinValue, On(() => Convert.ToDecimal(minArb.EditValue)));
            var bookies = page(OptionsFormNew.OptionPageEnum.BookmakerFilters);
            Assert.IsTrue(On(() => Find<Controls.BookmakerFiltersControl>(bookies, c => c.Bookmaker == BookmakerEnum.Bet365).Enabled));
            var sports = page(OptionsFormNew.OptionPageEnum.SportsMarketsFilters);
            Assert.AreEqual(Settings.SettingsHelper.GetEnabledSport("Soccer"), On(() => Find<DevExpress.XtraEditors.CheckEdit>(sports, c => "Soccer".Equals(c.Tag)).Checked));
            var alerts = page(OptionsFormNew.OptionPageEnum.AlertsOptions);
            Assert.AreEqual((s.UserSettings.CurrentProfile.AlertSettings.AlertBalloonLevel / 10m).ToString("0.0"), On(() => Get<Control>(alerts, "txtBalloonLevel").Text));
            On(() => Get<Control>(alerts, "btnTestBalloon").PerformClickOn());
            Assert.IsTrue(On(() => main.notifyIcon1.Visible));
            var app = page(OptionsFormNew.OptionPageEnum.ApplicationOptions);
            Assert.AreEqual(s.ConfirmExit, On(() => Get<DevExpress.XtraEditors.CheckEdit>(app, "chkConfirmExit").Checked));
            Assert.AreEqual(s.Skin, On(() => Get<DevExpress.XtraEditors.ComboBoxEdit>(app, "comboSkin").SelectedItem));
            var setup = page(OptionsFormNew.OptionPageEnum.BookmakerSetup);
            Assert.IsTrue(On(() => Get<Control>(setup, "bookmakerSetupControl1").Visible));
            var user = page(OptionsFormNew.OptionPageEnum.UserOptions);
            On(() =>
            {
                Assert.AreEqual(User, Get<Control>(user, "txtUsername").Text);
                Assert.AreEqual(s.Language, Get<Controls.LanguagePicker>(user, "cmbLanguage").Language);
                Assert.AreEqual(s.TimeZone, Get<Controls.TimeZonePicker>(user, "timeZonePicker1").ZoneName);
                Assert.AreEqual(s.Currency, ((Calculate.Common.Currency.CurrencyConverter.CurrencyItem)Get<DevExpress.XtraEditors.ComboBoxEdit>(user, "cmbCurrency").SelectedItem).Code);
                Assert.AreEqual("100", Get<Control>(user, "txtTotalStake").Text);
            });
            // The proxy form refuses a port that is no number; its test downloads the update address
            // (the update server here) through the proxy.
            On(() => Get<Control>(app, "btnProxy").PerformClickOn(), false);
            var proxy = Wait(() => OpenForm<ProxyForm>());
            Func<string, string, string> proxyTest = (port, button) => On(() => { Get<Control>(proxy, "txtProxyPort").Text = port; Get<Control>(proxy, button).PerformClickOn(); return Get<Control>(proxy, "lblStatus").Text; });
            On(() => { Get<DevExpress.XtraEditors.RadioGroup>(proxy, "radioGroup1").SelectedIndex = 1; Get<Control>(proxy, "txtProxyHost").Text = "localhost"; });
            Assert.AreEqual(Properties.strings.ProxyForm_The_proxy_port_must_be_a_valid_number, proxyTest("80a", "btnOk"));
            Assert.AreEqual(Properties.strings.ProxyForm_Success__Your_can_proxy_settings_are_correct, proxyTest("8445", "btnTest"));
            // No caption of the pages, the page list or the proxy form is a control's name spelled out.
            Func<Control, IEnumerable<string>> texts = null;
            texts = c => new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(texts));
            CollectionAssert.IsEmpty(On(() => new[] { options, bookies, alerts, app, user, proxy }.SelectMany(texts)
                .Where(t => System.Text.RegularExpressions.Regex.IsMatch(t, @"^(Label( control)?|Control|Box|Bar group) \d|^(Lnk|Grp) ")).ToArray()));
            On(() => Get<Control>(proxy, "btnCancel").PerformClickOn());
            // A value a page validates is refused with its message: OK keeps the form open.
            Func<Control, string, string> refused = (field, text) =>
            {
                On(() => { field.Text = text; Get<Control>(options, "btnOk").PerformClickOn(); });
                Assert.IsTrue(On(() => options.Visible));
                return On(() => Get<ErrorProvider>(Get<object>(FindPage(field), "dxValidationProvider1"), "errors").GetError(field));
            };
            Assert.AreEqual("Default total stake cannot be zero", refused(Get<Control>(user, "txtTotalStake"), "-5"));
            // A max arb below the min arb marks the max's box until it is above the min again.
            On(() => minArb.EditValue = 5m);
            Assert.AreEqual("Max Value is below Min Value", refused(maxArb, "3"));
            On(() => maxArb.EditValue = 100m);
            // OK saves (to disk) and the arb list refilters: a min ROI of 2% leaves the 3.2% arb only.
            On(() => { Get<Control>(user, "txtTotalStake").Text = "250"; minArb.EditValue = 2m; Get<Control>(options, "btnOk").PerformClickOn(); });
            Wait(() => OpenForm<OptionsFormNew>() == null);
            Assert.AreEqual("", On(() => Get<ErrorProvider>(Get<object>(arbPage, "dxValidationProvider1"), "errors").GetError(maxArb)));
            Wait(() => On(() => main.ArbForm.Arbs.Count) == 1);
            On(() => { s.Reload(); s.Init(); });
            Assert.AreEqual(250, s.TotalStake);
            Assert.AreEqual(2m, s.UserSettings.CurrentProfile.FilterSettings.MinValue);
            // Cancel keeps the old settings.
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            options = Wait(() => OpenForm<OptionsFormNew>());
            user = page(OptionsFormNew.OptionPageEnum.UserOptions);
            On(() => { Get<Control>(user, "txtTotalStake").Text = "999"; Get<Control>(options, "btnCancel").PerformClickOn(); });
            Wait(() => OpenForm<OptionsFormNew>() == null);
            Assert.AreEqual(250, s.TotalStake);
        }

        [Test, Order(2)]
        public void Calculator()
        {
            // The calculator button shows the selected arb (soccer: Bet365 2.30, Pinnacle 3.60,
            // Unibet 3.90) in the ArbInfo panel's calculator.
            var soccer = On(() => main.ArbForm.Arbs.Single(a => a.Match.Sport == "Soccer")).ID;
            bool shown = On(() => main.ArbForm.IsArbInfoPanelVisible);
            On(() => { main.ArbForm.SelectRow(soccer); Call(main, "btnCalculator_ItemClick", null, null); });
            Assert.AreNotEqual(shown, On(() => main.ArbForm.IsArbInfoPanelVisible));
            if (shown) On(() => Call(main, "btnCalculator_ItemClick", null, null));
            var calc = On(() => main.ArbForm.arbInfo1.Calculator);
            Func<BetBase> arb = () => calc.BetWrapper.Arb;
            CollectionAssert.AreEqual(new[] { 2.30m, 3.60m, 3.90m }, arb().Odds);
            var outcome = Enumerable.Range(1, 3).Select(i => Get<Controls.Calculator.SingleOutcomeControl>(calc, "singleOutcomeControl" + i)).ToArray();
            // A new total stake, a rounding and odds: stakes, liabilities and profits follow.
            var total = Get<DevExpress.XtraEditors.SpinEdit>(calc, "spinStakeTotal");
            On(() => { total.Value = 500; Call(calc, "spinStakeTotal_Leave", total, EventArgs.Empty); });
            Assert.AreEqual(500, (double)On(() => calc.DisplayStakes.Sum()), 1);
            Assert.AreEqual(On(() => calc.DisplayStakes[1]), On(() => calc.DisplayLiabilities[1]));
            On(() => Get<DevExpress.XtraEditors.ComboBoxEdit>(outcome[0], "comboRound").SelectedItem = "5");
            Assert.AreEqual(0m, On(() => calc.DisplayStakes[0] % 5));
            decimal profit = arb().ProfitRounded.Min();
            On(() => { var odds = Get<DevExpress.XtraEditors.TextEdit>(outcome[0], "txtOdds"); odds.Text = "2.50"; Call(odds, "OnLeave", EventArgs.Empty); });
            Assert.AreEqual(2.50m, arb().Odds[0]);
            Assert.Greater(arb().ProfitRounded.Min(), profit);
            // A deposit bonus at Pinnacle (Options › Bookmaker filters) reaches the next arb shown.
            var oddsOperator = Get<object>(main.ArbForm, "_oddsOperator");
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            On(() =>
            {
                options.ShowOptionPage(OptionsFormNew.OptionPageEnum.BookmakerFilters);
                Find<Controls.BookmakerFiltersControl>(Get<Control>(options, "panel1"), c => c.Bookmaker == BookmakerEnum.Pinnacle).SelectedBonusType = "Deposit";
                options.ShowOptionPage(OptionsFormNew.OptionPageEnum.ArbitragesFilters);
                Get<Dictionary<PropertyInfo, DevExpress.XtraEditors.BaseEdit>>(Get<Control>(options, "panel1").Controls[0], "editors").Single(e => e.Key.Name == "MinValue").Value.EditValue = 0m;
                Get<Control>(options, "btnOk").PerformClickOn();
            });
            Wait(() => Get<object>(main.ArbForm, "_oddsOperator") != oddsOperator && On(() => main.ArbForm.Arbs.Count == 2)); // refiltered
            On(() => main.ArbForm.SelectRow(main.ArbForm.Arbs.Single(a => a.ID != soccer).ID));
            Wait(() => calc.CurrentArbID != soccer);
            On(() => main.ArbForm.SelectRow(soccer));
            Wait(() => calc.CurrentArbID == soccer);
            Assert.IsTrue(calc.BetWrapper.Outcomes[1].Operations.Single().IsBonusOperation);
            Assert.Greater(arb().ProfitRounded.Min(), arb().TotalStake * 0.2m); // the bonus stake comes back: 3.2% becomes over 20%
            // The external calculator form: its sample sure bets, two-way (checked against a recalculation) and three-way.
            On(() => Call(main, "btnExternalCalculator_ItemClick", null, null));
            var form = Wait(() => OpenForm<CalculatorForm>());
            Func<string> info = () => On(() => Get<Control>(form, "txtInfo").Text);
            StringAssert.StartsWith("ROI 2.50%\nROI 2.50% for real\nCorrect", info().Replace("\r", ""));
            On(() => { Get<CheckBox>(form, "chkThreeway").Checked = true; Get<Control>(form, "btnUpdate").PerformClickOn(); });
            StringAssert.StartsWith("ROI 1.67%", info());
            On(() => form.Close());
        }

        [Test, Order(2)]
        public void CalculatorFormChecksThreeWayBetAsThreeWay()
        {
            // The external calculator form's three-way sample sure bet agrees with its recalculation.
            On(() => Call(main, "btnExternalCalculator_ItemClick", null, null));
            var form = Wait(() => OpenForm<CalculatorForm>());
            On(() => { Get<CheckBox>(form, "chkThreeway").Checked = true; Get<Control>(form, "btnUpdate").PerformClickOn(); });
            StringAssert.StartsWith("ROI 1.67%\nROI 1.67% for real\nCorrect", On(() => Get<Control>(form, "txtInfo").Text).Replace("\r", ""));
            On(() => form.Close());
        }

        [Test, Order(3)]
        public void ArbLogDiary()
        {
            // The diary keeps its bets in its XML file: add, edit and apply, delete, reload.
            string file = (string)typeof(Program).Assembly.GetType("ValnoLor.Client.Core.ArbLog").GetField("path", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            File.Delete(file);
            On(() => typeof(Program).Assembly.GetType("ValnoLor.Client.Core.ArbLog").GetMethod("ShowForm", BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null).Invoke(null, null));
            var log = Wait(() => OpenForm<ArbLogForm>());
            var grid = Get<DevExpress.XtraGrid.Views.Grid.GridView>(log, "gridView1");
            Func<Control, string> click = b => On(() => { b.PerformClickOn(); return File.Exists(file) ? File.ReadAllText(file) : ""; });
            StringAssert.Contains("<Status>New</Status>", click(Get<Control>(log, "btnNewRow")));
            On(() => Call(grid, "SetRowCellValue", grid.FocusedRowHandle, Get<DevExpress.XtraGrid.Columns.GridColumn>(log, "colNote"), "first bet")); // as typed into the cell
            Assert.IsTrue(log.UnsavedChanges);
            StringAssert.Contains("<Note>first bet</Note>", click(Get<Control>(log, "btnApply")));
            click(Get<Control>(log, "btnNewRow"));
            Assert.AreEqual(2, On(() => grid.RowCount));
            click(Get<Control>(log, "btnDeleteRow"));
            Assert.AreEqual(1, On(() => grid.RowCount));
            StringAssert.DoesNotContain("first bet", click(Get<Control>(log, "btnApply")));
            // Reload drops edits not applied (after the form's question).
            On(() => Call(grid, "SetRowCellValue", grid.FocusedRowHandle, Get<DevExpress.XtraGrid.Columns.GridColumn>(log, "colNote"), "not applied"));
            On(() => Get<Control>(log, "btnLoad").PerformClickOn(), false);
            Answer(DialogResult.OK);
            Wait(() => On(() => grid.GetRowCellValue(0, "Note") == null));
            On(() => log.Close());
            File.Delete(file);
        }

        [Test, Order(3)]
        public void ArbLogThatCannotBeReadKeepsItsBackup()
        {
            // A diary file cut short (its backup whole) at the program's first use of the diary: a new bet
            // overwrites neither.
            var arbLog = typeof(Program).Assembly.GetType("ValnoLor.Client.Core.ArbLog");
            string file = (string)arbLog.GetField("path", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string backup = (string)arbLog.GetField("pathBackup", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var data = arbLog.GetField("data", BindingFlags.NonPublic | BindingFlags.Static);
            data.SetValue(null, null);
            using (var w = new StreamWriter(backup))
                new System.Xml.Serialization.XmlSerializer(typeof(Core.ArbLogCollection)).Serialize(w, new Core.ArbLogCollection { new Core.ArbLogRow { Note = "kept bet" } });
            File.WriteAllText(file, File.ReadAllText(backup).Substring(0, 200));
            On(() => Core.ArbLog.ShowForm(), false);
            Answer(DialogResult.OK);
            Answer(DialogResult.OK);
            var log = Wait(() => OpenForm<ArbLogForm>());
            On(() => Get<Control>(log, "btnNewRow").PerformClickOn());
            StringAssert.Contains("kept bet", File.ReadAllText(backup));
            On(() => log.Close());
            File.Copy(backup, file, true);
            Core.ArbLog.Load();
            data.SetValue(null, null);
            File.Delete(file);
            File.Delete(backup);
        }

        [Test, Order(4)]
        public void NewVersionCheck()
        {
            // The update server (at the UpdateURL setting) knows only an older version: up to date.
            string folder = Path.Combine(dir, "site", "update");
            File.WriteAllText(Path.Combine(folder, "RBVersion.txt"), "0.0.0.1");
            On(() => Call(main, "btnUpdate_ItemClick", null, null), false);
            var form = Wait(() => OpenForm<AutoUpdate.AutoUpdateForm>());
            Wait(() => On(() => Get<Control>(form, "lblAutoUpdate").Text == "You have the latest version"));
            On(() => Get<Control>(form, "btnClose").PerformClickOn());
            Wait(() => OpenForm<AutoUpdate.AutoUpdateForm>() == null);
            // A newer version: the check (debug menu) downloads its installer and shows the update form, offering the restart.
            File.WriteAllText(Path.Combine(folder, "RBVersion.txt"), "99.0.0.0");
            File.WriteAllBytes(Path.Combine(folder, "ValnoLor-99.0.0.0.exe"), new byte[4096]);
            On(() => Call(main, "btnUpdateDebug_ItemClick", null, null));
            form = Wait(() => OpenForm<AutoUpdate.AutoUpdateForm>());
            Wait(() => On(() => Get<Control>(form, "lblAutoUpdate").Text == "A new version is available!" && Get<Control>(form, "btnInstall").Visible));
            Assert.AreEqual(4096, new FileInfo(Path.Combine(Calculate.Common.AutoUpdate.UpdateDirectory, "ValnoLor-99.0.0.0.exe")).Length);
            Assert.IsTrue(On(() => Get<BarItem>(main, "btnUpdate").Visibility == BarItemVisibility.Always));
            On(() => Get<Control>(form, "btnClose").PerformClickOn());
            Wait(() => OpenForm<AutoUpdate.AutoUpdateForm>() == null);
            File.Delete(Path.Combine(folder, "RBVersion.txt"));
        }

        [Test, Order(5)]
        public void WebPages()
        {
            // The pages open through the system's browser command (Process.Start of the address). Mono's
            // shell open starts no browser here, so the program tells the address instead: in a message
            // box, or (pages opened without one) in its log.
            string site = ValnoLor.Common.Constants.URLs.Site;
            Func<string> logText = LogText;
            Func<Action, string> told = open => { On(open, false); var text = Wait(() => MessageBoxText()); Answer(DialogResult.OK); return text; };
            StringAssert.Contains(site + "subscribe?app=RB&utm_campaign=toolbar_upgrade&utm_source=RB", told(() => Call(main, "btnBuyFullVersion_ItemClick", null, null)));
            On(() => Call(main, "btnBonusInformation_ItemClick", null, null));
            Wait(() => logText().Contains("Could not open " + site + "bonus?app=RB:"));
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            var user = On(() => { options.ShowOptionPage(OptionsFormNew.OptionPageEnum.UserOptions); return Get<Control>(options, "panel1").Controls[0]; });
            On(() => Get<Control>(user, "btnManageAccount").PerformClickOn());
            Wait(() => logText().Contains("Could not open " + site + "user?app=RB:"));
            // A bookmaker's page (Options › Bookmaker setup › Visit): its login address.
            var setup = On(() => { options.ShowOptionPage(OptionsFormNew.OptionPageEnum.BookmakerSetup); var p = (OptionsBookmakerSetup)Get<Control>(options, "panel1").Controls[0]; p.SelectBookmaker(BookmakerEnum.Pinnacle); return Get<Control>(p, "bookmakerSetupControl1"); });
            StringAssert.Contains(Bookmaker.BookmakerFactory.Get(BookmakerEnum.Pinnacle).LoginURL, told(() => Get<Control>(setup, "btnVisitBookie").PerformClickOn()));
            On(() => Get<Control>(options, "btnCancel").PerformClickOn());
            // Help shows the readme; the manual opens the online manual in the program's browser.
            On(() => Call(main, "btnHelp_ItemClick", null, null));
            On(() => Wait(() => OpenForm<HelpForm>()).Close());
            On(() => Call(main, "btnManual_ItemClick", null, null));
            var manual = Wait(() => OpenForm<Education.EducationForm>());
            StringAssert.StartsWith("https://www.oddsvendor.example/manual?", Wait(() => On(() => Get<Gecko.GeckoWebBrowser>(manual, "browser1").Url?.ToString())));
            On(() => manual.Close());
            // The bonus information table (site/bonus/table) is read and its new entries counted.
            Directory.CreateDirectory(Path.Combine(dir, "site", "bonus"));
            File.WriteAllText(Path.Combine(dir, "site", "bonus", "table"), "[{\"updated\": \"2030-01-02 10:00\"}, {\"updated\": \"2030-01-03 11:30\"}]");
            Call(main, "_bonusInformationTimer_Elapsed", null, null); // on the timer's thread
            Assert.AreEqual(Properties.strings.MainForm_MB_Bonuses + " (2 " + Properties.strings.MainForm_MB_New + ")", On(() => Get<BarItem>(main, "btnBonusInformation").Caption));
        }

        [Test, Order(6)]
        public void DebugMenuAndAutoSurfTest()
        {
            // The debug menu's login and get-arbs act at once, not at the next poll.
            // Paused (toolbar), the debug menu's login still logs in.
            On(() => Call(main, "btnPause_ItemClick", null, null));
            var session = On(() => main.SessionState);
            On(() => Call(main, "btnLoginDebug_ItemClick", null, null));
            Wait(() => On(() => main.ClientLoopMode == MainForm.LoopMode.GetArbs && main.SessionState != session));
            Assert.IsTrue(On(() => main.Paused));
            On(() => Call(main, "btnStart_ItemClick", null, null));
            // Its get-arbs fetches the feed: a new arb in the odds file shows.
            int count = On(() => main.ArbForm.Arbs.Count);
            File.WriteAllLines(Path.Combine(dir, "odds.new"), File.ReadAllLines(Path.Combine(dir, "odds.csv")).Concat(new[] {
                "Basketball;NBA;2030-06-17 02:00;Lakers;Celtics;Win;;Unibet;Home;2.10",
                "Basketball;NBA;2030-06-17 02:00;Lakers;Celtics;Win;;Pinnacle;Away;2.10" }));
            File.Copy(Path.Combine(dir, "odds.new"), Path.Combine(dir, "odds.csv"), true);
            On(() => Call(main, "menuDebugGetArbs_ItemClick", null, null));
            Wait(() => On(() => main.ArbForm.Arbs.Count == count + 1));
            // The autosurf test of src/Test runs in the program: it first looks for its sample matches
            // (an EventTable "SampleMatches"), which nothing in the project fills, and stops there; the
            // surfing itself is switched off in it (RunOnce: "inaktiveras").
            var error = Assert.Throws<TargetInvocationException>(() => On(() => { Test.AutoSurf.TestAutoSurfSimple(); return 0; })).InnerException;
            StringAssert.StartsWith("  No test data available", error.Message);
        }

        [Test, Order(7)]
        public void CalculatorTotalStake()
        {
            // The calculator's total stake shows the arb's total (its mask is a regular expression, no
            // number format), and Enter in it applies a typed total without leaving the box.
            var calc = On(() => main.ArbForm.arbInfo1.Calculator);
            var total = Get<DevExpress.XtraEditors.SpinEdit>(calc, "spinStakeTotal");
            Assert.AreEqual(On(() => calc.BetWrapper.Arb.DisplayTotalStake), decimal.Parse(On(() => total.Text), System.Globalization.CultureInfo.InvariantCulture));
            On(() => { total.MaskBox.Text = "300"; Call(total.MaskBox, "OnKeyPress", new KeyPressEventArgs('\r')); });
            Assert.AreEqual(300, (double)On(() => calc.DisplayStakes.Sum()), 5);
        }

        [Test, Order(8)]
        public void CalculatorUsAndFractionalOdds()
        {
            // In US and fractional odds an odds typed into the calculator is read as one; a half-typed one is reset to 0.
            var calc = On(() => main.ArbForm.arbInfo1.Calculator);
            var odds = Get<DevExpress.XtraEditors.TextEdit>(Get<Controls.Calculator.SingleOutcomeControl>(calc, "singleOutcomeControl1"), "txtOdds");
            Func<string, string> leave = text => On(() => { odds.Text = text; Call(odds, "OnLeave", EventArgs.Empty); return odds.Text; });
            Settings.Current.OddsFormat = (int)ValnoLor.Common.Constants.EOddsFormat.AMERICAN;
            try
            {
                Assert.AreEqual("0", leave("-"));
                var stakes = On(() => calc.DisplayStakes.ToArray());
                leave("+200");
                Assert.AreEqual(3m, On(() => calc.BetWrapper.Arb.Odds[0]));
                CollectionAssert.AreNotEqual(stakes, On(() => calc.DisplayStakes));
                Settings.Current.OddsFormat = (int)ValnoLor.Common.Constants.EOddsFormat.EXTENDED;
                Assert.AreEqual("0", leave("abc"));
                leave("6/5");
                Assert.AreEqual(2.2m, On(() => calc.BetWrapper.Arb.Odds[0]));
            }
            finally { Settings.Current.OddsFormat = (int)ValnoLor.Common.Constants.EOddsFormat.DECIMAL; }
        }

        [Test, Order(9)]
        public void DetailsOfAnArbWithoutAutoSurf()
        {
            // Betway has a bookmaker class (006) but no autosurf one (004): the details of its arb show its
            // odds and that a bookmaker is not supported.
            File.WriteAllLines(Path.Combine(dir, "odds.new"), File.ReadAllLines(Path.Combine(dir, "odds.csv")).Concat(new[] {
                "Tennis;ATP Halle;2030-06-18 13:30;Zverev;Rune;Win;;Betway;Home;2.15",
                "Tennis;ATP Halle;2030-06-18 13:30;Zverev;Rune;Win;;Pinnacle;Away;2.10" }));
            File.Copy(Path.Combine(dir, "odds.new"), Path.Combine(dir, "odds.csv"), true);
            var arb = Wait(() => On(() => main.ArbForm.Arbs.FirstOrDefault(a => a.TopOutcomes.Any(o => o.Bookmaker == "Betway"))));
            On(() => main.ArbForm.SelectRow(arb.ID));
            var info = main.ArbForm.arbInfo1;
            var important = Get<DevExpress.XtraLayout.SimpleLabelItem>(info, "lblImportant");
            Wait(() => On(() => important.Text == Properties.strings.ArbInfo_One_of_the_selected_bookmakers_is_not_supported));
            Assert.AreEqual(DevExpress.XtraLayout.Utils.LayoutVisibility.Always, On(() => important.Visibility));
            Assert.AreEqual(2.15m, decimal.Parse(On(() => Get<List<DevExpress.XtraLayout.SimpleLabelItem>>(info, "_lblOdds")[0].Text), System.Globalization.CultureInfo.InvariantCulture));
        }

        [Test, Order(10)]
        public void WindowTrayAndExit()
        {
            var s = Settings.Current;
            // Mini/max mode follows the window's width.
            On(() => main.Width = 700);
            Assert.IsFalse(On(() => main.ArbForm.IsMaxMode));
            On(() => main.Width = 1400);
            Assert.IsTrue(On(() => main.ArbForm.IsMaxMode));
            // Minimizing goes to the tray: the tray icon shows and (HideWhenMinimized) the window leaves
            // the taskbar; restoring brings it back. Xvfb has no window manager to minimize a window,
            // so Resize's minimized branch and the tray's restore are called as they would be.
            s.HideWhenMinimized = true;
            On(() => Call(main, "Minimize"));
            Assert.IsTrue(On(() => main.notifyIcon1.Visible && !main.Visible));
            On(() => main.Normalize());
            Assert.IsTrue(On(() => main.Visible && main.WindowState == FormWindowState.Normal));
            // Ctrl+Alt+L opens the log's folder (here the program tells it).
            On(() => Call(main, "MainForm_KeyDown", main, new KeyEventArgs(Keys.Control | Keys.Alt | Keys.L)), false);
            StringAssert.Contains(Path.Combine(dir, "user", "ValnoLor"), Wait(() => MessageBoxText()));
            Answer(DialogResult.OK);
            // The debug log switch: debug messages reach the log.
            Func<string> logText = LogText;
            StringAssert.DoesNotContain(" DEBUG ", logText());
            On(() => Get<BarCheckItem>(main, "btnDebugLog").Checked = true);
            Wait(() => logText().Contains(" DEBUG "));
            // Closing asks first (ConfirmExit): No keeps the program. The tray menu's Exit ends it
            // without asking.
            Assert.IsTrue(s.ConfirmExit);
            On(() => main.Close(), false);
            Assert.AreEqual(Properties.strings.MainForm_Quit_ValnoLor_, Wait(() => MessageBoxText()));
            Answer(DialogResult.No);
            Assert.IsTrue(On(() => main.Visible));
            On(() => Call(main, "menuExit_Click", null, EventArgs.Empty), false);
            Assert.IsTrue(ui.Join(30000), "the program ends");
            Assert.IsTrue(main.IsDisposed);
        }

        [Test, Order(6)]
        public void OptionsSavedOnThreePages()
        {
            // Values changed on three pages and saved with OK: the list follows them, and Options opened
            // again shows them. Each control is clicked where the mouse reaches it: 10 px in, halfway
            // down, with no other control on top.
            Func<Control, bool> reachable = c => On(() =>
            {
                Control hit = c.FindForm();
                var p = hit.PointToClient(c.PointToScreen(new System.Drawing.Point(10, c.Height / 2)));
                for (Control next; (next = hit.GetChildAtPoint(p, GetChildAtPointSkip.Invisible)) != null; hit = next) p = next.PointToClient(hit.PointToScreen(p));
                return hit == c || c.Contains(hit);
            });
            Func<string[]> list = () => On(() => { var v = Get<DevExpress.XtraGrid.Views.Grid.GridView>(main.ArbForm, "gridViewMain"); return Enumerable.Range(0, v.RowCount).Select(h => v.GetRowCellValue(h, "EventName") + " " + v.GetRowCellValue(h, "Bet1Grouped")).ToArray(); });
            var pages = new[] { OptionsFormNew.OptionPageEnum.SportsMarketsFilters, OptionsFormNew.OptionPageEnum.ApplicationOptions, OptionsFormNew.OptionPageEnum.UserOptions };
            Func<OptionsFormNew, int, Control> field = (o, i) => On(() =>
            {
                o.ShowOptionPage(pages[i]);
                var p = Get<Control>(o, "panel1").Controls[0];
                return i == 0 ? Find<DevExpress.XtraEditors.CheckEdit>(p, c => "Tennis".Equals(c.Tag)) : Get<Control>(p, i == 1 ? "chkShowSport" : "cmbOddsFormat");
            });
            // Tennis and the sport column on or off, and the odds format; then OK.
            Action<bool, int> set = (on, format) =>
            {
                var o = Wait(() => OpenForm<OptionsFormNew>());
                for (int i = 0; i < pages.Length; i++)
                {
                    var c = field(o, i);
                    Assert.IsTrue(reachable(c), c.Name);
                    On(() => { if (c is DevExpress.XtraEditors.CheckEdit) ((DevExpress.XtraEditors.CheckEdit)c).Checked = on; else ((DevExpress.XtraEditors.ComboBoxEdit)c).SelectedIndex = format; });
                }
                var ok = Get<Control>(o, "btnOk");
                Assert.IsTrue(reachable(ok));
                On(() => ok.PerformClickOn());
                Wait(() => OpenForm<OptionsFormNew>() == null);
            };
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            set(false, 2);
            Wait(() => list().Length > 0 && list().All(r => r.StartsWith("Premier League +130 @ ") || r.StartsWith("NBA +110 @ ")));
            // Opened again, Options shows the saved values; set back, they apply again.
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            CollectionAssert.AreEqual(new[] { "False", "False", "American (US)" }, Enumerable.Range(0, pages.Length).Select(i => field(options, i)).Select(c => On(() => (c as DevExpress.XtraEditors.CheckEdit)?.Checked.ToString() ?? c.Text)).ToArray());
            set(true, 0);
            Wait(() => list().Any(r => r.StartsWith("ATP Halle 1.85 @ ")));
        }

        [Test, Order(6)]
        public void CheckBoxCaptionsShowWhole()
        {
            // Options › Application: every check box is wider than its caption and the 13 px box, so its
            // caption shows on one line ("Show last bet date", not "Show last bet").
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            Func<Control, IEnumerable<Control>> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
            var cut = On(() =>
            {
                options.ShowOptionPage(OptionsFormNew.OptionPageEnum.ApplicationOptions);
                return all(Get<Control>(options, "panel1").Controls[0]).OfType<DevExpress.XtraEditors.CheckEdit>()
                    .Where(c => c.Width < TextRenderer.MeasureText(c.Text, c.Font).Width + 13).Select(c => c.Text).ToArray();
            });
            On(() => Get<Control>(options, "btnCancel").PerformClickOn());
            CollectionAssert.IsEmpty(cut);
        }

        [Test, Order(6)]
        public void ShortcutKeyRunsOnce()
        {
            // One F1 pressed in the main window opens one manual window. The key goes as a pressed key
            // goes: a key-down message in the window's queue, read by the program's message loop.
            Func<int> manuals = () => OpenForms().OfType<Education.EducationForm>().Count(f => f.Visible);
            var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            On(() => xplat.GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { main.Handle, Enum.ToObject(msg, 0x100), (IntPtr)(int)Keys.F1, IntPtr.Zero }));
            Wait(() => manuals() > 0);
            Thread.Sleep(2000);
            Assert.AreEqual(1, manuals());
            On(() => { foreach (var f in OpenForms().OfType<Education.EducationForm>()) f.Close(); });
        }

        [Test, Order(6)]
        public void UserPageSecurityLevel()
        {
            // Options › User: choosing "Remember password" enables the password box; "Password at startup"
            // clears and disables it.
            On(() => Call(main, "btnOptions_ItemClick", null, null), false);
            var options = Wait(() => OpenForm<OptionsFormNew>());
            var user = On(() => { options.ShowOptionPage(OptionsFormNew.OptionPageEnum.UserOptions); return Get<Control>(options, "panel1").Controls[0]; });
            var choices = On(() => Get<Control>(user, "radioGroup1").Controls[0].Controls.Cast<RadioButton>().ToArray());
            var password = Get<Control>(user, "txtPassword");
            Assert.IsFalse(On(() => password.Enabled));
            On(() => choices[0].PerformClick());
            Assert.IsTrue(On(() => password.Enabled));
            On(() => { password.Text = Pw; choices[1].PerformClick(); });
            Assert.AreEqual("False ", On(() => password.Enabled + " " + password.Text));
            On(() => Get<Control>(options, "btnCancel").PerformClickOn());
            Wait(() => OpenForm<OptionsFormNew>() == null);
        }

        [Test]
        public void CaptionsAndMessagesAreWordsNotNames()
        {
            // No caption of the arb list, details panel or main menu is its control's name spelled out, and
            // no message whose key names its kind (…_title, …_description) is that key spelled out.
            Func<object, string> letters = t => new string(t.ToString().Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
            foreach (var type in new[] { typeof(ArbForm), typeof(MainForm), typeof(Controls.ArbInfo), typeof(Controls.HelpButton), typeof(Controls.CalculatorControl) })
                foreach (System.Collections.DictionaryEntry e in new System.ComponentModel.ComponentResourceManager(type).GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true))
                    if (e.Value is string && System.Text.RegularExpressions.Regex.IsMatch((string)e.Value, @"(?i)\b(btn|sub item|grouped|formated|caption|control item|label control|image button|button (user|admin)|empty (left|right)|tool tip)\b"))
                        Assert.Fail(type.Name + " " + e.Key + ": " + e.Value);
            foreach (System.Collections.DictionaryEntry e in Properties.strings.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true))
                if (System.Text.RegularExpressions.Regex.IsMatch((string)e.Key, "(?i)(caption|description|title|tooltip|button|questionmark)$"))
                    Assert.IsFalse(letters(e.Key).EndsWith(letters(e.Value)), e.Key + ": " + e.Value);
        }

        [Test, Order(10)]
        public void CalculatorClearedFromAnotherThreadOnTheProgramsThread()
        {
            // The calculator is cleared (no arb) by a call from another thread: it is disabled on the
            // program's own thread, not on the caller's.
            var calc = On(() => main.ArbForm.arbInfo1.Calculator);
            var total = Get<DevExpress.XtraEditors.SpinEdit>(calc, "spinStakeTotal");
            On(() => Call(main.ArbForm, "UpdateArbInfoPanel", "test"));
            Wait(() => On(() => total.Enabled));
            var program = On(() => Thread.CurrentThread);
            var threads = new List<Thread>();
            Exception error = null;
            EventHandler seen = (s, e) => { lock (threads) threads.Add(Thread.CurrentThread); };
            On(() => total.EnabledChanged += seen);
            try
            {
                var caller = new Thread(() => { try { calc.SetArb(null, new Common.OddsOperator()); } catch (Exception e) { error = e; } });
                caller.Start();
                caller.Join();
                Wait(() => On(() => !total.Enabled));
                Assert.IsNull(error);
                lock (threads) Assert.That(threads, Is.Not.Empty.And.All.SameAs(program), "disabled on the calling thread");
            }
            finally { On(() => { total.EnabledChanged -= seen; Call(main.ArbForm, "UpdateArbInfoPanel", "test"); }); }
        }

        #region helpers

        static T Wait<T>(Func<T> probe, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            for (; ; Thread.Sleep(100))
            {
                var v = probe();
                if (!EqualityComparer<T>.Default.Equals(v, default(T))) return v;
                var box = MessageBoxText();
                if (box != null) Assert.Fail("message box: " + box);
                if (DateTime.Now > end) Assert.Fail("timed out waiting for " + probe.Method.Name);
            }
        }

        static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c as T }.Concat(new[] { Find(c, match) })).FirstOrDefault(c => c != null && match(c));
        }

        static Control FindPage(Control c) { while (!(c is OptionsPage)) c = c.Parent; return c; }

        /// <summary>Answers the message box that is open.</summary>
        static void Answer(DialogResult answer)
        {
            // The answer is given again until the box closes: one given before its modal loop starts is lost.
            var box = Wait(() => MessageBoxForm());
            for (var end = DateTime.Now.AddSeconds(10); MessageBoxForm() == box && DateTime.Now < end; Thread.Sleep(100))
                box.BeginInvoke((Action)(() => box.DialogResult = answer));
        }

        /// <summary>Runs on the program's thread and waits (failing on a message box or after 30 s).</summary>
        T On<T>(Func<T> f) { var r = main.BeginInvoke(f); Wait(() => r.IsCompleted); return (T)main.EndInvoke(r); }

        /// <summary>Runs on the program's thread; without waiting when the action opens a modal window.</summary>
        void On(Action a, bool wait = true) { if (wait) On(() => { a(); return 0; }); else main.BeginInvoke(a); }

        #endregion
    }
}
