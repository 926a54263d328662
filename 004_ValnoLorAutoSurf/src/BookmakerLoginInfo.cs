/*
 * Keeps a list of BookmakerLogin entries matched by bookmaker name string; the enum overloads
 * convert with ToString before matching. Lookups return the first match, SetLogin updates every
 * match and adds an entry only when none exists, and the Add overloads never check for existing
 * names. The Values setter replaces the whole list.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common.Constants;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf
{
    [Serializable]
    public class BookmakerLoginInfo
    {
        private List<BookmakerLogin> bookies;

        public BookmakerLoginInfo()
        {
            bookies = new List<BookmakerLogin>();
        }

        public List<BookmakerLogin> Values
        {
            get { return bookies; }
            set { bookies = value; }
        }

        public BookmakerLogin GetLogin(Constants.BookmakerEnum bookie)
        {
            return GetLogin(bookie.ToString());
        }
        /// <summary>
        /// Returns the first entry whose name equals the string with case-sensitive ordinal
        /// comparison, or null when none matches.
        /// </summary>
        public BookmakerLogin GetLogin(string bookie)
        {
            foreach (BookmakerLogin bl in bookies)
            {
                if (bl.Bookmaker.Equals(bookie))
                {
                    return bl;
                }
            }
            return null;
        }

        /// <summary>
        /// Every entry with that name gets the new credentials, so duplicates stay consistent; a
        /// new entry is appended only if none matched.
        /// </summary>
        public void SetLogin(Constants.BookmakerEnum bookie, string username, string password)
        {
            bool exist = false;
            foreach (BookmakerLogin bl in bookies)
            {
                if (bl.Bookmaker.Equals(bookie.ToString()))
                {
                    bl.UserName = username;
                    bl.Password = password;
                    exist = true;
                }
            }

            if (!exist)
            {
                Add(bookie, username, password);
            }
        }

        public void Add(BookmakerLogin bookie)
        {
            bookies.Add(bookie);
        }
        /// <summary>
        /// Appends without checking for an existing entry, so repeated calls create duplicates for
        /// the same bookmaker.
        /// </summary>
        public void Add(Constants.BookmakerEnum bookie, string username, string password)
        {
            bookies.Add(new BookmakerLogin() { Bookmaker = bookie.ToString(), UserName = username, Password = password });
        }
        public void Add(string bookie, string username, string password)
        {
            bookies.Add(new BookmakerLogin() { Bookmaker = bookie, UserName = username, Password = password });
        }

        public bool Remove(BookmakerLogin bookie)
        {
            return bookies.Remove(bookie);
        }
        /// <summary>
        /// Removes only the first entry with that name and reports whether one was found.
        /// </summary>
        public bool Remove(string bookie)
        {       
            for(int i=0;i<bookies.Count;++i)
            {
                if(bookies[i].Bookmaker == bookie)
                {
                    bookies.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keeps the first entry with the name and removes the next one after it; each call removes
        /// at most one duplicate, so three entries named X need two calls to leave one, and fewer
        /// than two entries returns false.
        /// </summary>
        public bool RemoveDuplicate(string bookie)
        {
            for (int i = 0; i < bookies.Count; ++i)
            {
                if (bookies[i].Bookmaker == bookie)
                {
                    for (int j = i + 1; j < bookies.Count; ++j)
                    {
                        if (bookies[j].Bookmaker == bookie)
                        {
                            bookies.RemoveAt(j);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool Contains(Constants.BookmakerEnum bookie)
        {
            return Contains(bookie.ToString());
        }
        public bool Contains(string bookie)
        {
            foreach (BookmakerLogin bl in bookies)
            {
                if (bl.Bookmaker.Equals(bookie)) 
                {
                    return true;
                }
            }
                
            return false;
        }
    }
}
