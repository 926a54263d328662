/*
 * Records how an arb's ROI moved for one bookmaker and bet, tagged UP, DOWN or NO_CHANGE, together
 * with a tick count. Instances compare so that sorting puts the highest ROI first.
 */
using System;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
  public class ArbMarker : IComparable<ArbMarker>
  {
  	public readonly ArbMarkerEnum Marker;
  	public readonly decimal ROI;
  	public readonly decimal OldROI;
    public DateTime LastRoiChangeTime { get; set; }
    public readonly Int32 Tick;
    public readonly string Bookmaker;
    public readonly string Participant1;
    public readonly string Participant2;
    public readonly string BetType;
    public String BetID { get; set; }

    /// <summary>
    /// Takes the marker as given and sets OldROI to 0, so Diff equals ROI for markers built here.
    /// </summary>
    public ArbMarker(ArbMarkerEnum marker, decimal roi, Int32 ticks, String bookmaker, string participant1, string participant2, string betType) : this(marker, roi, 0, ticks, bookmaker, participant1, participant2, betType)
    {
    }

    public ArbMarker(decimal roi, decimal oldRoi, int ticks, string bookmaker, string participant1, string participant2, string betType)
    {
      ROI = roi;
      OldROI = oldRoi;
      Tick = ticks;
      Bookmaker = bookmaker;
      Participant1 = participant1;
      Participant2 = participant2;
      BetType = betType;

      // For example, roi 2.5 with oldRoi 2.1 gives UP, and equal values give NO_CHANGE.
      if (roi > oldRoi)
        Marker = ArbMarkerEnum.UP;
      else if (roi < oldRoi)
        Marker = ArbMarkerEnum.DOWN;
      else
        Marker = ArbMarkerEnum.NO_CHANGE;  
    }

    /// <summary>
    /// Copies the marker with a new tick count; BetID and LastRoiChangeTime are not passed on and
    /// keep their defaults.
    /// </summary>
    public ArbMarker(ArbMarker arbMarker, Int32 newTicks) : this(arbMarker.Marker, arbMarker.ROI, arbMarker.OldROI, newTicks, arbMarker.Bookmaker, arbMarker.Participant1, arbMarker.Participant2, arbMarker.BetType)
    {
    }

    private ArbMarker(ArbMarkerEnum marker, decimal roi, decimal oldRoi, int ticks, string bookmaker, string participant1, string participant2, string betType)
    {
      Marker = marker;
      ROI = roi;
      OldROI = oldRoi;
      Tick = ticks;
      Bookmaker = bookmaker;
      Participant1 = participant1;
      Participant2 = participant2;
      BetType = betType;
    }

    public decimal Diff()
    {
      return ROI - OldROI;
    }

    #region IComparable<ArbMarker> Members

    public int CompareTo(ArbMarker other)
    {
      // The arguments are reversed, so a marker with ROI 3 sorts before one with ROI 2.
      return other.ROI.CompareTo(ROI);
    }

    #endregion
  }
}
