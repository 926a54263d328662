/*
 * Aggregates auto-surf outcomes per bookmaker for a whole test run and formats them as a summary
 * line or a detailed report. AddResult finds or creates the bookmaker's BookieTestResult and
 * passes the rest of the data down to it. The totals are the sums of each bookmaker's counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.AutoSurf;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Test
{
  /// <summary>
  /// Holds one BookieTestResult per bookmaker plus free text that the test driver extends at start
  /// and end.
  /// </summary>
  public class AutoSurfTestResult
  {
    public AutoSurfTestResult()
    {
      Bookmakers = new List<BookieTestResult>();
      TestMessage = String.Empty;
    }

    string testMessage;
    public string TestMessage
    {
      get { return testMessage; }
      set { testMessage = value; }
    }

    List<BookieTestResult> bookmakers;
    /// <summary>
    /// Private list in insertion order, so reports list bookmakers in the order they were first
    /// reported.
    /// </summary>
    List<BookieTestResult> Bookmakers
    {
      get { return bookmakers; }
      set { bookmakers = value; }
    }

    /// <summary>
    /// The first result for a bookmaker creates its entry, and later ones reuse it, so duplicates
    /// accumulate in one place.
    /// </summary>
    public void AddResult(Constants.BookmakerEnum bookmaker, Constants.SportEnum sport, String oddsType, Constants.OutcomeEnum outcome, AutoSurfStatus.SurfStatus status, AutoSurfType phase, string message)
    {
      BookieTestResult btr = null;
      if ((btr = Get(bookmaker)) == null)
      {
        btr = new BookieTestResult();
        btr.Bookmaker = bookmaker;
        Bookmakers.Add(btr);
      }

      btr.AddResult(sport, oddsType, outcome, status, phase, message);


    }

    /// <summary>
    /// Linear search by enum value; it returns null when the bookmaker has no entry yet.
    /// </summary>
    BookieTestResult Get(Constants.BookmakerEnum bookmaker)
    {
      foreach (BookieTestResult res in Bookmakers)
      {
        if (res.Bookmaker.Equals(bookmaker)) return res;
      }
      return null;
    }



    public override string ToString()
    {
      int nTests = 0;
      int nPassed = 0;
      foreach (BookieTestResult res in Bookmakers)
      {
        nTests += res.NumberTotalTests;
        nPassed += res.NumberPassedTests;
      }

      int percOK = 0;
      // The percentage is truncated by the int cast, so 2 passed of 3 gives 66. With no tests it
      // stays 0, avoiding a division by zero.
      if (nTests > 0) percOK = (int)(((decimal)nPassed / (decimal)nTests) * 100);

      return String.Format("Test result. Bookies: {0}. Tests: {1}. Success: {2}%", Bookmakers.Count, nTests, percOK);

    }

    /// <summary>
    /// Detailed form: header, summary, a passed/total line per bookmaker, then each bookmaker's
    /// sport-level details between separator lines.
    /// </summary>
    public string ToString(bool detailed)
    {
      if (detailed)
      {
        string info = "Result from test:" + Environment.NewLine;
        info += ToString() + Environment.NewLine;
        foreach (BookieTestResult res in Bookmakers)
        {
          info += String.Format("{0}: {1}/{2}{3}", res.Bookmaker, res.NumberPassedTests, res.NumberTotalTests, Environment.NewLine);
        }

        info += "--------------------" + Environment.NewLine;
        info += "------ Details -----" + Environment.NewLine;
        info += "--------------------" + Environment.NewLine;
        foreach (BookieTestResult res in Bookmakers)
        {
          info += String.Format("{0}: {1}", res.Bookmaker, res.ToString(true)) + Environment.NewLine;
        }
        info += "--------------------" + Environment.NewLine;

        return info;
      }
      else return ToString();
    }






  }
}
