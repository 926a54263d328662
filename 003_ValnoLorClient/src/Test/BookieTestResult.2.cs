/*
 * Holds one bookmaker's auto-surf results grouped by sport, plus the class for a single outcome's
 * result. AddResult finds or creates the SportTestResult for the sport and passes the rest on. The
 * bookmaker's counts are the sums over its sports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.AutoSurf;

namespace ValnoLor.Client.Test
{
  public class BookieTestResult
  {
    public BookieTestResult()
    {
      // Debug is only a placeholder; AutoSurfTestResult sets the real bookmaker right after
      // construction.
      Bookmaker = Constants.BookmakerEnum.Debug;
      Sports = new List<SportTestResult>();
    }

    Constants.BookmakerEnum bookmaker;
    public Constants.BookmakerEnum Bookmaker
    {
      get { return bookmaker; }
      set { bookmaker = value; }
    }

    List<SportTestResult> sports;
    List<SportTestResult> Sports
    {
      get { return sports; }
      set { sports = value; }
    }

    /// <summary>
    /// Groups by sport: the first result for a sport creates its entry, and later ones are added to
    /// it.
    /// </summary>
    public void AddResult(Constants.SportEnum sport, string oddsType, Constants.OutcomeEnum outcome, AutoSurfStatus.SurfStatus status, AutoSurfType phase, string message)
    {
      SportTestResult str = null;
      if ((str = Get(sport)) == null)
      {
        str = new SportTestResult();
        str.Sport = sport;
        Sports.Add(str);
      }

      str.AddResult(oddsType, outcome, status, phase, message);
    }

    /// <summary>
    /// Linear search by sport; it returns null when the sport has not been seen yet.
    /// </summary>
    public SportTestResult Get(Constants.SportEnum sport)
    {
      foreach (SportTestResult res in Sports)
      {
        if (res.Sport.Equals(sport)) return res;
      }
      return null;
    }

    /// <summary>
    /// Recomputed on every read by summing each sport's total, so it always reflects results added
    /// so far.
    /// </summary>
    public int NumberTotalTests
    {
      get
      {
        int sum = 0;
        foreach (SportTestResult str in Sports)
        {
          sum += str.NumberTotalTests;
        }
        return sum;
      }
    }

    /// <summary>
    /// Summed the same way as NumberTotalTests; the parent uses both for its passed/total ratio.
    /// </summary>
    public int NumberPassedTests
    {
      get
      {
        int sum = 0;
        foreach (SportTestResult str in Sports)
        {
          sum += str.NumberPassedTests;
        }
        return sum;
      }
    }

    public override string ToString()
    {
      return String.Format("{0}. Sports: {1}", Bookmaker.ToString(), Sports.Count);      

    }

    /// <summary>
    /// Detailed form concatenates each sport's detailed text in insertion order with no separator
    /// of its own between sports.
    /// </summary>
    public string ToString(bool detailed)
    {
      if (detailed)
      {
        string info = String.Empty;
        foreach (SportTestResult res in Sports)
        {
          info += String.Format("{0}: {1}", res.Sport, res.ToString(true));
        }
        return info;
      }
      else return ToString();
    }

  }

  /// <summary>
  /// Plain holder for one outcome's status, the phase where it failed, and the error message.
  /// </summary>
  public class SideTestResult
  {
    Constants.OutcomeEnum outcome;
    public Constants.OutcomeEnum Outcome
    {
      get { return outcome; }
      set { outcome = value; }
    }

    AutoSurfStatus.SurfStatus status;
    public AutoSurfStatus.SurfStatus Status
    {
      get { return status; }
      set { status = value; }
    }

    AutoSurfType phase;
    public AutoSurfType Phase
    {
      get { return phase; }
      set { phase = value; }
    }

    string message;
    public string Message
    {
      get { return message; }
      set { message = value; }
    }

    /// <summary>
    /// Defaults describe a run not yet finished: outcome One, status InProgress, no phase and an
    /// empty message.
    /// </summary>
    public SideTestResult()
    {
      Outcome = Constants.OutcomeEnum.One;
      Status = AutoSurfStatus.SurfStatus.InProgress;
      Phase = AutoSurfType.None;
      Message = String.Empty;
    }

    public override string ToString()
    {
      string info = String.Format("{0}: {1} ", Outcome, Status);
      // Phase and message are shown only for Error, because for other statuses they carry no
      // failure information.
      if (Status == AutoSurfStatus.SurfStatus.Error) info += String.Format("at {0}. Message: {1} ", Phase, Message);
      return info;
    }
  }
}
