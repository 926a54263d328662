/*
 * Estimates the expected maximum drawdown of a betting run from its profit per bet, spread and
 * number of bets. It models cumulative profit as Brownian motion with drift. Degenerate spread and
 * zero drift are solved in closed form. Otherwise a scaled argument goes to MaxDDQPositive or
 * MaxDDQNegative, which read tabulated curves through LinInterp and use closed-form tails beyond
 * the tables. The result is scaled back to money units.
 */
using System;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Statistics
{
    public partial class MaxDrawdown
    {
        /// <summary>
        /// The spread per bet is stdYield times avgBetSize. For example, profitPerBet 0.5, stdYield
        /// 2, avgBetSize 10 and nrOfBets 100 call the core method with mu 0.5, sigma 20 and time
        /// 100.
        /// </summary>
        public double CalculateMaximumDrawdown(double profitPerBet, double stdYield, double avgBetSize, double nrOfBets)
        {
            //convert std to mu and sigma
            return CalculateMaximumDrawdown(profitPerBet, stdYield * avgBetSize, nrOfBets);
        }

        /// <summary>
        /// Returns a non-negative expected drawdown in the same units as mu*time. The branches are
        /// checked in order: near-zero sigma first, then near-zero time, then the sign of the
        /// drift.
        /// </summary>
        private double CalculateMaximumDrawdown(double mu, double sigma, double time)
        {
            double db = 0.0;
            double eps = 1.0E-8;
            double pi = 3.14159265;
            double value;
            // With no randomness the path is a straight line. It never draws down when the drift
            // is non-negative, and otherwise loses -mu*time, e.g. mu -2 over 50 bets gives 100.
            if (sigma < eps)
            {
                if (mu >= 0.0)
                {
                    db = 0.0;
                    return db;
                }
                else
                {
                    db = -mu * time;
                    return db;
                }
            }
            // Ruin problem solved by viewing DD as reflected Brownian motion.
            if (time < eps)
                db = 0.0;
            else if (Math.Abs(mu) <= eps)
                // For drift of zero (0), maximum drawdown has mean (expected value) of 
                // (pi/2)^1/2*sigma*sqrt(time).
                db = Math.Sqrt(pi / 2) * sigma * Math.Sqrt(time);
            else if (mu > eps)
            {
                // For the earlier example, value is 0.5/(2*400) = 0.000625 and dbqarg is 0.03125.
                // That lies halfway between table points 0.0300 and 0.0325, so the result
                // interpolates to 0.1445, and 0.1445/0.000625 gives a drawdown of 231.2.
                value = mu / (2.0 * sigma * sigma);
                double dbqarg = value * mu * time;
                db = MaxDDQPositive(dbqarg) / value;
            }
            else
            {
                // Here value is negative but value*mu*time is positive, so the negative table gets
                // a positive argument. The leading minus turns the division by a negative value
                // back into a positive drawdown.
                value = mu / (2.0 * sigma * sigma);
                db = -MaxDDQNegative(value * mu * time) / value;
            }

            return db;
        }

        /// <summary>
        /// Expects a non-negative dimensionless argument. Below the first table point it uses
        /// 0.5*sqrt(pi*x), above 5000 a logarithmic growth formula, and in between linear
        /// interpolation on the paired tables.
        /// </summary>
        public double MaxDDQPositive(double x)
        {
            double pi = 3.14159265;
            // X must stay strictly ascending and paired index-for-index with Y, because LinInterp
            // depends on both.
            var X = new List<double>(77) { 0.0005, 0.0010, 0.0015, 0.0020, 0.0025, 0.0050, 0.0075, 0.0100, 0.0125, 0.0150, 0.0175, 0.0200, 0.0225, 0.0250, 0.0275, 0.0300, 0.0325, 0.0350, 0.0375, 0.0400, 0.0425, 0.0450, 0.0475, 0.0500, 0.0550, 0.0600, 0.0650, 0.0700, 0.0750, 0.0800, 0.0850, 0.0900, 0.0950, 0.1000, 0.1500, 0.2000, 0.2500, 0.3000, 0.3500, 0.4000, 0.4500, 0.5000, 1.0000, 1.5000, 2.0000, 2.5000, 3.0000, 3.5000, 4.0000, 4.5000, 5.0000, 10.0000, 15.0000, 20.0000, 25.0000, 30.0000, 35.0000, 40.0000, 45.0000, 50.0000, 100.0000, 150.0000, 200.0000, 250.0000, 300.0000, 350.0000, 400.0000, 450.0000, 500.0000, 1000.0000, 1500.0000, 2000.0000, 2500.0000, 3000.0000, 3500.0000, 4000.0000, 4500.0000, 5000.0000 };
            var Y = new List<double>(77){ 0.019690,     0.027694,     0.033789,     0.038896,     0.043372,     0.060721,     0.073808,     0.084693,     0.094171,     0.102650,     0.110380,     0.117500,     0.124140,     0.130370,     0.136260,     0.141840,     0.147160,     0.152250,     0.157130,     0.161820,     0.166340,     0.170700,     0.174920,     0.179020,     0.186840,     0.194250,     0.201290,     0.208000,     0.214420,     0.220580,     0.226510,     0.232210,     0.237720,     0.243050,     0.288720,     0.325070,     0.355580,     0.382020,     0.405420,     0.426450,     0.445590,     0.463160,     0.588640,     0.668990,     0.728540,     0.775980,     0.815460,     0.849300,     0.878930,     0.905310,     0.929070,     1.089000,     1.184900,     1.253800,     1.307600,     1.351800,     1.389300,     1.421900,     1.450700,     1.476500,     1.647100,     1.747500,     1.818900,     1.874300,     1.919700,     1.958000,     1.991300,     2.020600,     2.046900,     2.219800,     2.321000,     2.392800,     2.448600,     2.494100,     2.532600,     2.566000,     2.595400,     2.621700 };

            // use analytic approximation for large x
            double result;
            if (x > 5000)
            {
                result = 0.25 * Math.Log(x) + 0.49088;
            }
            else if (x < 0.0005)
            {
                result = 0.5 * Math.Sqrt(pi * x);
            }
            else
            //interpolate between values in X and return Y
                result = LinInterp(x, X, Y);
            return result;
        }

        /// <summary>
        /// Same scheme as MaxDDQPositive, but the table ends at 5. Past that point the result grows
        /// linearly as x + 0.5, so losing strategies get drawdowns roughly proportional to time.
        /// </summary>
        public double MaxDDQNegative(double x)
        {
            double pi = 3.14159265;
            var X = new List<double>(59) { 0.0005, 0.0010, 0.0015, 0.0020, 0.0025, 0.0050, 0.0075, 0.0100, 0.0125, 0.0150, 0.0175, 0.0200, 0.0225, 0.0250, 0.0275, 0.0300, 0.0325, 0.0350, 0.0375, 0.0400, 0.0425, 0.0450, 0.0475, 0.0500, 0.0550, 0.0600, 0.0650, 0.0700, 0.0750, 0.0800, 0.0850, 0.0900, 0.0950, 0.1000, 0.1500, 0.2000, 0.2500, 0.3000, 0.3500, 0.4000, 0.4500, 0.5000, 0.7500, 1.0000, 1.2500, 1.5000, 1.7500, 2.0000, 2.2500, 2.5000, 2.7500, 3.0000, 3.2500, 3.5000, 3.7500, 4.0000, 4.2500, 4.5000, 4.7500, 5.0000 };
            var Y = new List<double>(59) { 0.019965, 0.028394, 0.034874, 0.040369, 0.045256, 0.064633, 0.079746, 0.092708, 0.104260, 0.114810, 0.124610, 0.133770, 0.142430, 0.150740, 0.158570, 0.166230, 0.173760, 0.180790, 0.187740, 0.194490, 0.201090, 0.207570, 0.213880, 0.220060, 0.231800, 0.243370, 0.254590, 0.265470, 0.276070, 0.286410, 0.296510, 0.306390, 0.316070, 0.325590, 0.413140, 0.491600, 0.564330, 0.633010, 0.698850, 0.762450, 0.824480, 0.884590, 1.172000, 1.445500, 1.709400, 1.970700, 2.227400, 2.484000, 2.736800, 2.990900, 3.243500, 3.492500, 3.742900, 3.995200, 4.242700, 4.492400, 4.738600, 4.990400, 5.240800, 5.498800 };
            double result;
            if (x > 5.0)
            {
                result = x + 0.5;
            }
            else if (x < 0.0005)
            {
                result = 0.5 * Math.Sqrt(pi * x);
            }
            else
                result = LinInterp(x, X, Y);
            return result;
        }

        /// <summary>
        /// Clamps to the first or last y outside the x range. Inside it, a linear scan finds the
        /// first interval with x1 &lt;= x0 &lt; x2 and interpolates along that segment. A point
        /// equal to a table entry returns that entry's y. vx must be ascending and non-empty (vx[0]
        /// throws on an empty list), and vy must be at least as long.
        /// </summary>
        public double LinInterp(double x0, List<double> vx, List<double> vy)
        {
            double x_Interp = 0;
            double x1, y1, x2, y2;
            int j = vx.Count - 1;
            if (x0 <= vx[0])
                x_Interp = vy[0];
            else if (x0 >= vx[j])
                x_Interp = vy[j];
            else
            {
                for (int i = 0; i < j; i++)
                {
                    x1 = vx[i];
                    x2 = vx[i + 1];
                    y1 = vy[i];
                    y2 = vy[i + 1];
                    if (x0 >= x1 && x0 < x2)
                    {
                        x_Interp = y1 + (y2 - y1) * (x0 - x1) / (x2 - x1);
                        break;
                    }
                }
            }
            return x_Interp;

        }
    }
}
