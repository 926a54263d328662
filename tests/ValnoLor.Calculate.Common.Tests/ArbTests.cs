using NUnit.Framework;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Tests
{
    // Back-only arbs built as the client builds them (odds, back flags, market rule), total stake 100,
    // stakes rounded to whole units. Stake i = 100 * (1/odds i) / sum(1/odds); ROI = (1/sum - 1) * 100.
    [TestFixture]
    public class ArbTests
    {
        [Test]
        public void TwoWay()
        {
            // sum = 1/2.2 + 1/1.95 = 4.15/4.29; ROI 3.3735; stakes 46.988 and 53.012 -> 47 and 53,
            // which return 103.40 and 103.35.
            var arb = new Arb(new[] { 2.2m, 1.95m }, new[] { true, true }, new MarketRule(ArbTypeID.A1));
            Assert.That(arb.ROI, Is.EqualTo(3.37m));
            Assert.That(arb.Stake[0], Is.EqualTo(46.988m).Within(0.001m));
            Assert.That(arb.Stake[1], Is.EqualTo(53.012m).Within(0.001m));
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 47m, 53m }));
            Assert.That(arb.DisplayProfit, Is.EqualTo(new[] { 3.40m, 3.35m }));
        }

        [Test]
        public void ThreeWay()
        {
            // sum = 1/2.6 + 1/3.6 + 1/3.4 = 0.956511; ROI 4.5466; stakes 40.210, 29.041, 30.749
            // -> 40, 29, 31, which return 104.00, 104.40 and 105.40.
            var arb = new Arb(new[] { 2.6m, 3.6m, 3.4m }, new[] { true, true, true }, new MarketRule(ArbTypeID.A2));
            Assert.That(arb.ROI, Is.EqualTo(4.55m));
            Assert.That(arb.Stake[0], Is.EqualTo(40.210m).Within(0.001m));
            Assert.That(arb.Stake[1], Is.EqualTo(29.041m).Within(0.001m));
            Assert.That(arb.Stake[2], Is.EqualTo(30.749m).Within(0.001m));
            Assert.That(arb.DisplayStake, Is.EqualTo(new[] { 40m, 29m, 31m }));
            Assert.That(arb.DisplayProfit, Is.EqualTo(new[] { 4.00m, 4.40m, 5.40m }));
        }

        [Test]
        public void ReversedA18()
        {
            // A19 is A18 with the first and third bets swapped into calculation order and back:
            // same ROI (16.40), same stakes in swapped order.
            var a18 = new Arb(new[] { 2.6m, 3.4m, 3.6m }, ArbTypeID.A18);
            var a19 = new Arb(new[] { 3.6m, 3.4m, 2.6m }, ArbTypeID.A19);
            Assert.That(a18.ROI, Is.EqualTo(16.40m));
            Assert.That(a19.ROI, Is.EqualTo(a18.ROI));
            Assert.That(a18.DisplayStake, Is.EqualTo(new[] { 45m, 23m, 32m }));
            Assert.That(a19.DisplayStake, Is.EqualTo(new[] { 32m, 23m, 45m }));
        }

        [Test]
        public void LayMaxStakeHoldsWhenRecalculated()
        {
            // A cap of 10 on the laid bet at 2.1 stakes its liability, 10 * (2.1 - 1) = 11; recalculating
            // (here by setting the rounding again) starts from the cap as entered, so neither moves.
            var arb = new Arb(new[] { 2.2m, 2.1m }, new[] { true, false }, new MarketRule(ArbTypeID.A1));
            arb.SetMaxStakeOnBet(10m, BetNumberEnum.Two);
            var stakes = arb.DisplayStake;
            arb.SetRounding(1m);
            arb.SetRounding(1m);
            Assert.That(arb.GetMaxStake((int)BetNumberEnum.Two), Is.EqualTo(11.0m));
            Assert.That(arb.DisplayStake, Is.EqualTo(stakes));
        }
    }
}
