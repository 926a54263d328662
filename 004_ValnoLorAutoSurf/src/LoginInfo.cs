/*
 * Holds the decrypted list of bookmaker logins in a lazily created singleton. Load decrypts a
 * SimpleAES string with the master password and deserializes the XML into a list. It then renames
 * some entries to enum names, adds a blank entry for each bookmaker that lacks one (except
 * MyMarket), and reports whether anything changed so the caller can save again. Get reads from
 * that loaded list, and EncryptLoginInfo turns the current list back into the encrypted string
 * that Load accepts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Encryption;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf
{
    public sealed class LoginInfo
    {
        #region Singleton

        /// <summary>
        /// The empty static constructor stops the type from being marked beforefieldinit. The
        /// instance is therefore created only when Instance is first read.
        /// </summary>
        class Nested
        {
            static Nested()
            {
            }

            internal static readonly LoginInfo instance = new LoginInfo();
        }

        private LoginInfo()
        {
        }

        public static LoginInfo Instance { get { return Nested.instance; } }

        #endregion

        [Obsolete]
        static readonly string LoginInfoFilePath = Path.Combine(FileHelper.LocalApplicationDataPath, @"bli.dat");


        /// <summary>
        /// Starts as an empty list and is replaced whole by Load only after a successful
        /// decryption.
        /// </summary>
        public BookmakerLoginInfo Current = new BookmakerLoginInfo();
        /// <summary>
        /// While this is false, Get returns a blank login for every bookmaker.
        /// </summary>
        public bool IsLoaded = false;

        /// <summary>
        /// Returns true only when the decrypted list was changed and should be saved again. False
        /// covers an empty master password, an empty input, a failed decryption and an unchanged
        /// list; IsLoaded tells these cases apart.
        /// </summary>
        public bool Load(string masterPassword, string bookmakerLoginInfo)
        {
            if (masterPassword == string.Empty)
                return false;
            else
            {
                bool hasChanges = false;

                // An empty input clears IsLoaded and leaves Current as it was.
                if (bookmakerLoginInfo.Length > 0)
                {
                    var bi = DecryptLoginInfo(masterPassword, bookmakerLoginInfo);

                    if(bi == null)
                    {
                        var msg = "Can't load stored bookmaker login details. Wrong password or corrupt file";
                        LogEngine.Log(msg, LogLevel.Warning);
                        System.Diagnostics.Debug.Print(msg, LogLevel.Warning);
                        bi = new BookmakerLoginInfo();
						
						this.IsLoaded = false;
                        return false;
                    }

                    // Successfully loaded
                    IsLoaded = true;

                    // Each branch renames the entry at i to its enum name and then calls Remove or
                    // RemoveDuplicate. Every call that reports a removal steps i back by one, so
                    // the element that shifts into a freed slot is not skipped.
                    for (int i = 0; i < bi.Values.Count; i++)
                    {
                        if (bi.Values[i].Bookmaker == "12Bet")
                        {
                            bi.Values[i].Bookmaker = BookmakerEnum.TweleveBet.ToString();
                            if (bi.Remove("12Bet")) i--;
                            hasChanges = true;
                        }
                        else if (bi.Values[i].Bookmaker == "188Bet")
                        {
                            bi.Values[i].Bookmaker = BookmakerEnum.OneEightEightBet.ToString();
                            if (bi.Remove("188Bet")) i--;
                            hasChanges = true;
                        }
                        else if (bi.Values[i].Bookmaker == "WSEX")
                        {
                            bi.Values[i].Bookmaker = BookmakerEnum.WSEX.ToString();
                            if (bi.Remove("WSEX")) i--;
                            if (bi.RemoveDuplicate("WSEX")) i--;
                            if (bi.RemoveDuplicate(BookmakerEnum.WSEX.ToString())) i--;
                            hasChanges = true;
                        }
                        else if (bi.Values[i].Bookmaker == "DiamondSB")
                        {
                            bi.Values[i].Bookmaker = BookmakerEnum.DiamondSB.ToString();
                            if (bi.Remove("DiamondSB")) i--;
                            if (bi.RemoveDuplicate("DiamondSB")) i--;
                            if (bi.RemoveDuplicate(BookmakerEnum.DiamondSB.ToString())) i--;
                            hasChanges = true;
                        }
                    }

                    // Adds a blank entry for every known bookmaker missing from the list, so
                    // lookups and the saved data cover all of them; MyMarket needs no login and is
                    // skipped.
                    foreach (var bEnum in Bookmakers.GetNames())
                    {
                        if (bEnum == BookmakerEnum.MyMarket) continue; // Don't need any login info for my market.

                        // If does not contain
                        if (!bi.Contains(bEnum))
                        {
                            bi.Add(bEnum, "", "");
                            hasChanges = true;
                        }
                    }

                    Current = bi;
                }
                else
                {
                    IsLoaded = false;

                }


                return hasChanges;
            }
        }

        /// <summary>
        /// Scans the whole list and keeps the last entry whose name equals the enum's ToString.
        /// With nothing loaded or no match it returns a new blank BookmakerLogin, never null.
        /// </summary>
        public static BookmakerLogin Get(BookmakerEnum bookie)
        {
            if (!Instance.IsLoaded)
            {
                return new BookmakerLogin();
            }
            else
            {
                BookmakerLogin item = null;

                foreach (var i in Instance.Current.Values)
                {
                    if (i.Bookmaker == bookie.ToString())
                    {
                        item = i;
                    }
                }

                if (item == null)
                {
                    item = new BookmakerLogin();
                }

                return item;
            }
        }


        /// <summary>
        /// Serializes Current.Values to XML in memory, reads the XML back as a string and encrypts
        /// it with the master password. The result is the string that Load decrypts.
        /// </summary>
        public string EncryptLoginInfo(string masterPassword)
        {
            var xmlSerializer = new XmlSerializer(typeof(List<BookmakerLogin>));
            var ms = new MemoryStream();
            var sw = new StreamWriter(ms);
            // The StreamWriter buffers its output, so the XML reaches the MemoryStream only after
            // the flush below; without it the read-back could miss the end of the text.
            xmlSerializer.Serialize(sw, Current.Values);

            // Rewinds to read back the XML just written.
            sw.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            var sr = new StreamReader(ms);
            var o = sr.ReadToEnd();

            var simpleAES = new SimpleAES(masterPassword);
            return simpleAES.EncryptToString(o);

        }

        /// <summary>
        /// Returns null if decryption throws, if the result is null or empty, or if deserialization
        /// throws. Load reports all of these as a wrong password or corrupt data.
        /// </summary>
        private BookmakerLoginInfo DecryptLoginInfo(string masterPassword, string str)
        {
            string decryptedString;

            try
            {
                var simpleAES = new SimpleAES(masterPassword);
                decryptedString = simpleAES.DecryptString(str);

            }
            catch
            {
                return null;
            }

            if (decryptedString == null || decryptedString.Length == 0)
            {
                return null;
            }
            else
            {
                var newLogins = new BookmakerLoginInfo();
                try
                {
                    var sr = new StringReader(decryptedString);
                    // DTD processing is prohibited and no resolver is set, so the decrypted text
                    // cannot load external entities while it is parsed.
                    var xmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                    var xmlSerializer = new XmlSerializer(typeof(List<BookmakerLogin>));
                    var o = (List<BookmakerLogin>)xmlSerializer.Deserialize(xmlReader);
                    newLogins.Values = o;
                }
                catch (Exception)
                {
                    return null;
                }

                return newLogins;
            }
        }
    }
}
