using System.Collections.Generic;
using NUnit.Framework;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Tests
{
    // Rules of 007 that the stake calculator, bet confirmation, filters and free mode rest on.
    [TestFixture]
    public class CalculateRulesTests
    {
        private static Arb Build(decimal[] odds, bool[] backs, params IOddsOperation[][] ops)
        {
            var lists = new List<List<IOddsOperation>>();
            for (int i = 0; i < odds.Length; i++) lists.Add(new List<IOddsOperation>(i < ops.Length ? ops[i] : new IOddsOperation[0]));
            return new Arb(odds, backs, lists, new MarketRule(ArbTypeID.A1));
        }

        [Test]
        public void CommissionAndLayOddsEnterStakesAndRoi()
        {
            // Stake calculator / BetBuilder: an exchange's commission lowers its odds (2.1 at 5% -> 2.045), ROI 5.00 -> 3.61.
            var com = Build(new[] { 2.1m, 2.1m }, new[] { true, true }, new IOddsOperation[0], new IOddsOperation[] { new CommissionOperation(5m) });
            Assert.That(com.ROI, Is.EqualTo(3.61m));
            Assert.That(com.Commissions[1], Is.EqualTo(5m));
            Assert.That(com.DisplayStake, Is.EqualTo(new[] { 49m, 51m }));
            Assert.That(com.DisplayProfit, Is.EqualTo(new[] { 2.90m, 4.30m }));
            Assert.That(Arb.CalculateROI(new[] { 2.1m, 2.1m }, ArbTypeID.A1, new[] { 0m, 5m }, new[] { true, true }), Is.EqualTo(3.6067m).Within(0.0001m));

            // Back 3.2 against lay 3.0 (back-equivalent 1.5): the amount at risk is the liability, the backer's stake is liability * 0.5.
            var lay = Build(new[] { 3.2m, 3.0m }, new[] { true, false });
            lay.SetRounding(0.01m);
            lay.TotalStake = 100m;
            Assert.That(lay.ROI, Is.EqualTo(2.13m));
            Assert.That(lay.DisplayStake, Is.EqualTo(new[] { 31.91m, 34.04m }));
            Assert.That(lay.DisplayLiability[1], Is.EqualTo(68.09m));
            Assert.That(lay.DisplayTotalStake, Is.EqualTo(100m));
            Assert.That(lay.DisplayProfit, Is.EqualTo(new[] { 2.11m, 2.13m }));
        }

        [Test]
        public void MaxStakeMaximizeAndRoundingSetTheStakes()
        {
            // Betfair depth / calculator: a max stake on bet 1 fixes it and balances the other; TotalStake follows.
            var arb = new Arb(new[] { 2.2m, 1.95m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            arb.SetMaxStakeOnBet(20m, BetNumberEnum.BET_1);
            Assert.That(arb.Stake[0], Is.EqualTo(20m));
            Assert.That(arb.Stake[1] * 1.95m, Is.EqualTo(44m).Within(0.0001m));
            Assert.That(arb.TotalStake, Is.EqualTo(43m));
            Assert.That(arb.GetMaxStake(1), Is.EqualTo(0m));
            // Setting the total stake drops the cap again.
            arb.TotalStake = 100m;
            Assert.That(arb.GetMaxStake(0), Is.EqualTo(0m));
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 47m, 53m }));

            // Maximize first: the second bet just returns the total, all profit on the first.
            arb.SetRounding(0.01m);
            arb.BetType = ArbBetTypeEnum.MaximizeFirst;
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 48.72m, 51.28m }));
            Assert.That(arb.DisplayProfit, Is.EqualTo(new[] { 7.18m, 0m }));

            // A losing arb puts the loss on the other side (the maximized bet breaks even); the chosen mode stays.
            var loss = new Arb(new[] { 1.9m, 1.9m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            loss.SetRounding(0.01m);
            loss.BetType = ArbBetTypeEnum.MaximizeFirst;
            Assert.That(loss.ROI, Is.EqualTo(-5m));
            Assert.That(loss.BetType, Is.EqualTo(ArbBetTypeEnum.MaximizeFirst));
            Assert.That(loss.DisplayProfit[0], Is.EqualTo(0m).Within(0.01m));
            Assert.That(loss.DisplayProfit[1], Is.EqualTo(-10m).Within(0.01m));

            // Rounding to 5 on bet 1: the calculator fixes that bet at its rounded stake and rebalances the other.
            var round = new Arb(new[] { 2.2m, 1.95m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            round.SetRounding(new[] { 5m, 1m });
            Assert.That(round.DisplayStake, Is.EqualTo(new[] { 45m, 53m }));
            round.RecalculateStakeForRounding();
            Assert.That(round.DisplayStake, Is.EqualTo(new[] { 45m, 51m }));
            Assert.That(round.DisplayTotalStake, Is.EqualTo(96m));
        }

        [Test]
        public void ConfirmedStakesGiveProfitAndRoiPerOutcome()
        {
            // Confirm a placed bet (BetLogger): typed stakes replace the calculated ones; total, profits and ROI follow them.
            var arb = new Arb(new[] { 2.2m, 1.95m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            arb.SetRounding(0.01m);
            arb.AutoCalculate = false;
            arb.CalculateForFixedStakes(new[] { 50m, 55m }, new[] { 50m, 55m });
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 50m, 55m }));
            Assert.That(arb.DisplayTotalStake, Is.EqualTo(105m));
            Assert.That(arb.DisplayProfit, Is.EqualTo(new[] { 5m, 2.25m }));
            Assert.That(arb.DisplayROI[0], Is.EqualTo(4.76m));
            Assert.That(arb.DisplayROI[1], Is.EqualTo(2.14m));

            // A lay bet counts with its liability in the total: 30 + 2 * 35 = 100.
            var lay = Build(new[] { 3.2m, 3.0m }, new[] { true, false });
            lay.SetRounding(0.01m);
            lay.AutoCalculate = false;
            lay.CalculateForFixedStakes(new[] { 30m, 35m }, new[] { 30m, 70m });
            Assert.That(lay.DisplayTotalStake, Is.EqualTo(100m));
            Assert.That(lay.DisplayProfit, Is.EqualTo(new[] { -4m, 5m }));
        }

        [Test]
        public void FreeBetStakeIsAddedBackToProfit()
        {
            // Bonus bookmaker: a free bet (stake not returned) counts odds - 1; its stake is given back in ProfitRounded.
            var arb = Build(new[] { 3.0m, 1.5m }, new[] { true, true }, new IOddsOperation[] { new FreeBetStakeNotReturnedBonusOperation() });
            arb.SetRounding(0.01m);
            Assert.That(arb.ROI, Is.EqualTo(-14.29m));
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 42.86m, 57.14m }));
            Assert.That(arb.ProfitRounded, Is.EqualTo(new[] { 28.58m, 28.57m }).Within(0.01m));
            // Without a bonus operation nothing is added.
            var plain = Build(new[] { 2.0m, 1.5m }, new[] { true, true });
            plain.SetRounding(0.01m);
            Assert.That(plain.ProfitRounded, Is.EqualTo(plain.DisplayProfit));
            Assert.That(plain.ProfitRounded[0], Is.EqualTo(-14.28m));
        }

        [Test]
        public void StakesShowInEachBookmakersCurrency()
        {
            // Bookmaker currency (CurrencyHandler forces the feed's rates): stakes are worked out in EUR and shown in USD.
            CurrencyConverter.PreventLiveUpdate = true;
            CurrencyConverter.ForceNewestRate(1m, "EUR");
            CurrencyConverter.ForceNewestRate(1.25m, "USD");
            CurrencyConverter.ForceNewestRate(10m, "SEK");
            Assert.That(CurrencyConverter.Convert(100m, "usd", "EUR"), Is.EqualTo(80m));
            Assert.That(CurrencyConverter.Convert(100m, "USD", "SEK"), Is.EqualTo(800m));
            Assert.Throws<System.ArgumentException>(() => CurrencyConverter.Convert(1m, "XXX", "EUR"));

            var arb = new Arb(new[] { 2.2m, 1.95m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            arb.SetRounding(0.01m);
            arb.SetCurrency("EUR", new[] { "EUR", "USD" });
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 46.99m, 66.27m }));
            Assert.That(arb.DisplayTotalStake, Is.EqualTo(100.01m));
            Assert.That(arb.DisplayROI[1], Is.EqualTo(arb.DisplayROI[0]).Within(0.01m));
            // A max stake given in the bet's currency is held in the base currency.
            arb.SetMaxStakeOnBet(125m, BetNumberEnum.BET_2);
            Assert.That(arb.GetMaxStake(1), Is.EqualTo(100m));
            Assert.That(arb.DisplayStake[1], Is.EqualTo(125m));
        }

        [Test]
        public void ValuebetValueAndKellyStake()
        {
            // Value bets (VB): value = odds / (reference * (1 + juice)) - 1; stake = Kelly share of bankroll, capped; none without value.
            var bankroll = new BankrollSettings(1000, 50m, 5m);
            var ops = new List<List<IOddsOperation>> { new List<IOddsOperation>() };
            var rule = new MarketRule(ArbTypeID.A1) { Outcomes = new List<Outcome> { new Outcome { IsBack = true } } };
            var vb = new Valuebet(2.5m, ops, 2.2m, new List<decimal> { 1.8m }, 0.05m, false, 0.5m, rule, bankroll);
            Assert.That(vb.Value, Is.EqualTo(8.225m).Within(0.001m));
            Assert.That(vb.Stake[0], Is.EqualTo(50m));
            var small = new Valuebet(2.5m, ops, 2.2m, new List<decimal> { 1.8m }, 0.05m, false, 0.45m, rule, new BankrollSettings(1000, 50m, 100m));
            Assert.That(small.Stake[0], Is.EqualTo(41.67m));
            var none = new Valuebet(2.0m, ops, 2.2m, new List<decimal> { 1.8m }, 0.05m, false, 0.5m, rule, bankroll);
            Assert.That(none.Value, Is.LessThan(0m));
            Assert.That(none.Stake[0], Is.EqualTo(0m));
        }

        [Test]
        public void ServiceLevelGatesFreeAndDelayedMode()
        {
            // Free mode shows the buy button and banners; delayed service hides eSports, cross markets and exchanges.
            Assert.That(SubscriptionUtil.IsFreeMode(ServiceEnum.Demo) && SubscriptionUtil.IsFreeMode(ServiceEnum.VBDemo), Is.True);
            Assert.That(SubscriptionUtil.IsFreeMode(ServiceEnum.Paid) || SubscriptionUtil.IsFreeMode(ServiceEnum.Delayed), Is.False);
            Assert.That(SubscriptionUtil.SportEnabled(ServiceEnum.Delayed, SportEnum.eSports), Is.False);
            Assert.That(SubscriptionUtil.SportEnabled(ServiceEnum.Paid, SportEnum.eSports), Is.True);
            Assert.That(SubscriptionUtil.OddsTypeEnabled(ServiceEnum.Delayed, "CrossMarket"), Is.False);
            Assert.That(SubscriptionUtil.BookmakerEnabled(ServiceEnum.Delayed, BookmakerEnum.SMARKETS), Is.False);
            Assert.That(SubscriptionUtil.BookmakerEnabled(ServiceEnum.Delayed, BookmakerEnum.Bet365), Is.True);
            Assert.That(SubscriptionUtil.BookmakerEnabled(ServiceEnum.Paid, BookmakerEnum.SMARKETS), Is.True);
        }

        [Test]
        public void RegistrationInputIsValidated()
        {
            // Register / log in (LoginForm): user names and passwords are plain letters and digits of bounded length; emails need a domain.
            string reason;
            Assert.That(LoginHelper.ValidUsername("bob1", out reason) && reason == "", Is.True);
            Assert.That(LoginHelper.ValidUsername("bob", out reason), Is.False);
            Assert.That(reason, Is.Not.Empty);
            Assert.That(LoginHelper.ValidUsername("bob_1"), Is.False);
            Assert.That(LoginHelper.ValidUsername(null), Is.False);
            Assert.That(LoginHelper.ValidPassword("abc12"), Is.True);
            Assert.That(LoginHelper.ValidPassword("abc1"), Is.False);
            Assert.That(LoginHelper.ValidPassword(new string('a', 32)), Is.False);
            Assert.That(LoginHelper.ValidPassword("abc 12"), Is.False);
            Assert.That(LoginHelper.ValidEmail("a.b@example.com"), Is.True);
            Assert.That(LoginHelper.ValidEmail("a@localhost"), Is.False);
            Assert.That(LoginHelper.ValidEmail("a..b@example.com"), Is.False);
            Assert.That(LoginHelper.ValidEmail(""), Is.False);
        }
    }
}
