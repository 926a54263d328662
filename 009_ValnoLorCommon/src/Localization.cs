using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace ValnoLor.Common
{
    /// <summary>
    /// The UI language (which resources are shown) and the cultures of the threads.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// The language setting that follows Windows.
        /// </summary>
        public const string Auto = "Auto";

        /// <summary>
        /// The culture name of Windows, recorded at start.
        /// </summary>
        public static string WindowsLanguange = CultureInfo.CurrentCulture.Name;

        public static readonly string SystemDefaultNumberDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public static readonly CultureInfo CultureInfoHardcodedEnglish = new CultureInfo("en-US");

        /// <summary>
        /// The culture of the UI language.
        /// </summary>
        public static CultureInfo GetCultureInfo
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }

        public class Language
        {
            public Language(string code, string name)
            {
                Code = code;
                Name = name;
            }

            public string Code { get; private set; }
            public string Name { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        public static class Languages
        {
            private static readonly List<Language> supported = new List<Language> { new Language("en-US", "English") };

            public static List<Language> GetSupported()
            {
                return supported.ToList();
            }

            /// <summary>
            /// The language of the code, or of its neutral culture; Auto and unknown codes give the
            /// Windows language if it is supported, else English.
            /// </summary>
            public static Language Get(string code)
            {
                return Find(code) ?? Find(WindowsLanguange) ?? supported[0];
            }

            public static Language Default
            {
                get { return Get(Auto); }
            }

            private static Language Find(string code)
            {
                if (string.IsNullOrEmpty(code)) return null;
                return supported.FirstOrDefault(l => l.Code == code) ?? supported.FirstOrDefault(l => l.Code.Split('-')[0] == code.Split('-')[0]);
            }
        }

        /// <summary>
        /// Shows the resources of the language from now on; true when the UI language changed or
        /// is not the code given (Auto, or an unsupported code), so the caller stores the one applied.
        /// </summary>
        public static bool SetUILanguage(string code)
        {
            var culture = new CultureInfo(Languages.Get(code).Code);
            bool changed = !culture.Equals(Thread.CurrentThread.CurrentUICulture) || culture.Name != code;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            return changed;
        }

        /// <summary>
        /// Number and date formats and resources of the thread in the language.
        /// </summary>
        public static void SetCurrentCultures(string code)
        {
            SetCurrentCultures(Thread.CurrentThread, code);
        }

        public static void SetCurrentCultures(Thread thread, string code)
        {
            var culture = new CultureInfo(Languages.Get(code).Code);
            thread.CurrentCulture = culture;
            thread.CurrentUICulture = culture;
        }

        public static void SetCurrentCultureToEnglish()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfoHardcodedEnglish;
        }
    }
}
