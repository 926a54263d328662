/*
 * Holds stored logins as a list of entries keyed by bookmaker name as text. Enum overloads convert
 * with ToString, so string and enum keys share the same entries. The public parameterless
 * constructor and the settable Values list suit XML serialization. Lookups scan the list in order
 * and return the first match, or null or false when nothing matches. Add never checks for an
 * existing entry, so duplicates can occur, and SetLogin and RemoveDuplicate deal with them.
 */
#region
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ValnoLor.Common.Constants;

#endregion

namespace ValnoLor.AutoSurf {
  [Serializable]
  public class BookmakerLoginInfo {
    private List<BookmakerLogin> bookies;

    public BookmakerLoginInfo() {
      bookies = new List<BookmakerLogin>();
    }

    public List<BookmakerLogin> Values {
      get { return bookies; }
      set { bookies = value; }
    }

    public BookmakerLogin GetLogin(BookmakerEnum bookie) {
      return GetLogin(bookie.ToString());
    }

    public BookmakerLogin GetLogin(string bookie) {
      foreach (BookmakerLogin blogin in bookies) {
        if (blogin.Bookmaker.Equals(bookie)) {
          return blogin;
        }
      }
      return null;
    }

    //Set's a new or exiting login for the selected bookie
    public void SetLogin(BookmakerEnum bookie, string username, string password) {
      bool isSet = false;
      // Updates every entry with this name, not just the first, and appends a new one only when
      // none matched.
      foreach (BookmakerLogin blogin in bookies) {
        if (blogin.Bookmaker.Equals(bookie.ToString())) {
          blogin.UserName = username;
          blogin.Password = password;
          isSet = true;
        }
      }
      if (!isSet) {
        Add(bookie, username, password);
      }
    }

    public void Add(BookmakerLogin bookie) { 
      bookies.Add(bookie);
    }

    public void Add(BookmakerEnum bookie, string username, string password) {
      bookies.Add(new BookmakerLogin { Bookmaker = bookie.ToString(), UserName = username, Password = password });
    }

    public void Add(string bookie, string username, string password) {
      bookies.Add(new BookmakerLogin { Bookmaker = bookie, UserName = username, Password = password });
    }

    public bool Remove(BookmakerLogin bookie) {
      return bookies.Remove(bookie);
    }

    /// <summary>
    /// Removes only the first entry with this name.
    /// </summary>
    public bool Remove(string bookie) {
      for(int i = 0; i < bookies.Count; i++) {
        if(bookies[i].Bookmaker == bookie){
          bookies.RemoveAt(i);
          return true;
        }
      }
      return false;
    }
    
    /// <summary>
    /// Removes at most one entry per call: the first later entry with the same name as the first
    /// match, keeping that first match. Call it until it returns false to clear all duplicates.
    /// </summary>
    public bool RemoveDuplicate(string bookie) {
      for (int i = 0; i < bookies.Count; i++) {
        if (bookies[i].Bookmaker == bookie) {
          for (int j = i+1; j < bookies.Count; j++) {
            if (bookies[j].Bookmaker == bookie) {
              bookies.RemoveAt(j);
              return true;
            }
          }
        }
      }
      return false;
    }

    public bool Contains(BookmakerEnum bookie) {
      return Contains(bookie.ToString());
    }

    public bool Contains(string bookie) {
      foreach (BookmakerLogin blogin in bookies) {
        if (blogin.Bookmaker.Equals(bookie)) {
          return true;
        }
      }
      return false;
    }
  }
}
