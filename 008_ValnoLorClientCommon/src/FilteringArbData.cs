/*
 * Wraps arb data to convert its CET timestamps to a local timezone once, to run an odds operator
 * over every odds entity and re-sort each bet's outcomes, and to build a map of bets by id. When
 * an entity's date cannot be converted, the reliability of the related bets or arbs is set to 0.
 * Deltas are applied through the wrapped data, and the result is wrapped again with the adjustment
 * flag carried over, so a later adjustment call on the new instance does nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LinqExtensions;
using ValnoLor.Calculate.Common;
using ValnoLor.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.LightWeightModel.Utils.OddsComparers;
using ValnoLor.Logging;

namespace ValnoLor.Client.Common
{
  public class FilteringArbData : ArbDataDecorator
  {
    private string _applicationCode;
    /// <summary>
    /// Set after the first adjustment; later calls return at once, since converting again would
    /// shift the times a second time.
    /// </summary>
    private bool timezoneAdjusted = false;

    public FilteringArbData(IArbData arbData, string applicationCode) : base(arbData)
    {
      _applicationCode = applicationCode;
    }

    public void PerformTimezoneAdjustment(string localTimezone, bool includeCreated)
    {
      if (!timezoneAdjusted)
      {
        Stopwatch stopWatch = StopWatch.StartNew();

        List<string> oddsWithBadLastBetDates = new List<string>(1000);

        foreach (EntityLightBase el in EntityList)
        {
          // With includeCreated false, bet creation times stay untouched and only the odds branch
          // is tried.
          if (el is IBetEntityLight && includeCreated)
          {
            IBetEntityLight bel = el as IBetEntityLight;

            try
            {
              bel.Created = TimeZoneHelper.ConvertCETToLocal(bel.Created, localTimezone);
            }
            catch (Exception ex)
            {
              String message = String.Format("Failed to convert {0} with timezone {1}. Message {2}", bel.Created,
                localTimezone, ex);
              LogEngine.Log(message, LogLevel.WARN);
              // A bet whose creation time cannot be converted gets reliability 0, and the pass
              // carries on.
              bel.Reliability = 0;
            }

          }
          else if (el is OddsEntityLight)
          {
            OddsEntityLight oel = el as OddsEntityLight;

            try
            {
              oel.LastBetDate = TimeZoneHelper.ConvertCETToLocal(oel.LastBetDate, localTimezone);
            }
            catch (Exception ex)
            {
              String message = String.Format("Failed to convert {0} with timezone {1}. Message {2}", oel.LastBetDate,
                localTimezone, ex);
              LogEngine.Log(message, LogLevel.WARN);
              // Failed odds are only collected here; the bets that use them are marked after the
              // loop.
              oddsWithBadLastBetDates.Add(oel.ID);
            }
          }
        }

        if (oddsWithBadLastBetDates.Count > 0)
        {
          //Get the IDs of the related Arbs / Bets
          HashSet<string> oddsHash = new HashSet<string>(oddsWithBadLastBetDates);

          // Maps each failed odds id, through the bet-odds link entities, to the ids of the bets
          // that use it.
          IEnumerable<string> arbsFromOdds =
            EntityList.Where(e => e is BetOddsEntityLight).Cast<BetOddsEntityLight>()
              .Where(aoe => oddsHash.Contains(aoe.OddsID))
              .Select(aoe => aoe.BetID);

          // Every entity whose id is among those bets is cast to ArbEntityLight and given
          // reliability 0.
          HashSet<string> arbHash = new HashSet<string>(arbsFromOdds);
          //We find all arbs with the id and then set reliability to 0
          EntityList.Where(e => arbHash.Contains(e.ID)).Cast<ArbEntityLight>().ToList().
            ForEach(ae => ae.Reliability = 0);
        }

        stopWatch.Stop();
        timezoneAdjusted = true;
      }
    }

    public void ApplyOddsOperations(OddsOperator oddsOperator)
    {
      Dictionary<string, IBetEntityLight> arbMap;
      ApplyOddsOperations(oddsOperator, out arbMap);
    }

    public void ApplyOddsOperations(OddsOperator oddsOperator, out Dictionary<String, IBetEntityLight> arbMap)
    {
      Stopwatch stopWatch = StopWatch.StartNew();

      // Bets are denormalized from the entity list before the odds operator runs, and their
      // outcomes are sorted only after every odds entity has been operated on.
      List<IBetEntityLight> denormalizedBetEntityLights =
        DenormalizerFactory.Get(_applicationCode, new BookieEnumParser()).Denormalize(EntityList).ToList();
      List<OddsEntityLight> oddsList =
        EntityList.Where(e => e is OddsEntityLight).Cast<OddsEntityLight>().ToList();

      foreach (OddsEntityLight oddsEntityLight in oddsList)
      {
        oddsOperator.Operate(oddsEntityLight);
      }

      // Each bet's outcomes are ordered by odds adjusted for commission.
      OddsAdjustedCommissionComparer oddsComparer = new OddsAdjustedCommissionComparer();

      foreach (IBetEntityLight arbEntityLight in denormalizedBetEntityLights)
      {
        arbEntityLight.SortOutcomes(oddsComparer);
      }

      try
      {
        arbMap =
          denormalizedBetEntityLights.ToDictionary(a => a.ID);
      }
      catch (ArgumentException)
      {
        // ToDictionary throws ArgumentException on a repeated id. The map is then rebuilt from one
        // bet per id and the reduction is logged; for example, 120 bets sharing 117 distinct ids
        // give a map of 117.
        int beforeCount = denormalizedBetEntityLights.Count;
        List<IBetEntityLight> distinctBets =
          denormalizedBetEntityLights.DistinctBy(aa => aa.ID).ToList();
        int afterCount = distinctBets.Count;
        arbMap =
          distinctBets.ToDictionary(a => a.ID);

        LogEngine.Log(
          string.Format("Duplicate arbs found while appyling odds operations. Reduced from {0} to {1}", beforeCount,
            afterCount), LogLevel.ERROR);
      }

      stopWatch.Stop();
    }

    public override ArbDataDelta GenerateDelta(IArbData arbData)
    {
      return decoratedArbData.GenerateDelta(arbData);
    }

    public override IArbData ApplyDelta(ArbDataDelta delta)
    {
      // The new wrapper keeps the same application code and adjustment flag, so an instance that
      // was already adjusted does not adjust again.
      FilteringArbData arbData = new FilteringArbData(decoratedArbData.ApplyDelta(delta), _applicationCode);
      arbData.timezoneAdjusted = this.timezoneAdjusted;
      return arbData;
    }

    public override IArbData ApplyDeltas(IEnumerable<ArbDataDelta> deltas)
    {
      FilteringArbData arbData = new FilteringArbData(decoratedArbData.ApplyDeltas(deltas), _applicationCode);
      arbData.timezoneAdjusted = this.timezoneAdjusted;
      return arbData;
    }

    public override String Hash
    {
      get { return decoratedArbData.Hash; }
    }
  }
}
