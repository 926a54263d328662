/*
 * Maps each BookmakerEnum value to an AutoSurfBookmaker subclass by reflection. On first use it
 * looks, for every enum value, for a type in this namespace with the same name, ignoring case, and
 * stores a generic creator that calls that type's parameterless constructor. Get builds a new
 * instance on each call and returns null when no creator matches. GetCached keeps one instance per
 * enum value. The single factory instance lives in the Nested class.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    public class AutoSurfBookmakerFactory
    {
        private readonly object initLock = new object();
        /// <summary>
        /// This flag is read outside the lock and checked again inside it, so once it is set, later
        /// calls skip locking. It is set only after InitializeCreators returns.
        /// </summary>
        private bool initialized                                                            = false;
        private Dictionary<Constants.BookmakerEnum, IAutoSurfBookmakerCreator> enumToBookieCreator = new Dictionary<Constants.BookmakerEnum, IAutoSurfBookmakerCreator>();

        AutoSurfBookmakerFactory() { }
        private static AutoSurfBookmakerFactory Instance { get { return Nested.instance; } }
        void InitializeOnce() {
            if (!initialized) {
                lock (initLock) {
                    if (!initialized) {
                        InitializeCreators();
                        initialized = true;
                    }
                }
            }
        }
        void InitializeCreators() {
            string nameSpace = GetType().Namespace;
            foreach (Constants.BookmakerEnum e in Enum.GetValues(typeof(Constants.BookmakerEnum))) {
                // The lookup uses throwOnError false and ignoreCase true, so an enum value with no
                // matching class is skipped. For example, Bet365 resolves to
                // ValnoLor.AutoSurf.Bookmaker.Bet365.
                Type t = Type.GetType(nameSpace + "."
                  + e, false, true);
                if (t != null) {
                    Type genericType = typeof(AutoSurfBookmakerCreator<>);
                    // MakeGenericType enforces the creator's constraints and throws
                    // ArgumentException for a type that is not an AutoSurfBookmaker or lacks a
                    // public parameterless constructor.
                    Type constructedType = genericType.MakeGenericType(t);
                    var ctorInfo = constructedType.GetConstructor(Type.EmptyTypes);
                    IAutoSurfBookmakerCreator creator = ctorInfo.Invoke(null) as IAutoSurfBookmakerCreator;
                    enumToBookieCreator.Add(e, creator);
                }
            }
        }
        public static AutoSurfBookmaker Get(Constants.BookmakerEnum whichBookie) {
            try {
                Instance.InitializeOnce();
            } catch (Exception e) {
                // The wrapper keeps only the inner exception's message text.
                throw new Exception("Failed to initialize AutoSurfBookmakerFactory, inner exception: " + e.Message);
            }
            try {
                // A missing key (KeyNotFoundException), or any exception thrown by the bookmaker's
                // constructor, ends in null.
                return Instance.enumToBookieCreator[whichBookie].CreateBookmaker();
            } catch {
                return null;
            }
        }

        /// <summary>
        /// This overload also turns an initialization failure into null, because it catches the
        /// exception rethrown by the enum overload.
        /// </summary>
        public static AutoSurfBookmaker Get(string whichBookie) {
            Constants.BookmakerEnum enumBookie = Bookmakers.ParseToEnum(whichBookie);
            try {
                return Get(enumBookie);
            } catch (Exception) {
                return null;
            }

        }
        /// <summary>
        /// Guarded by a lock on the cache, like the factory's initialization. A null result is cached too,
        /// so it is never retried.
        /// </summary>
        static Dictionary<Constants.BookmakerEnum, AutoSurfBookmaker> cachedBookies = new Dictionary<Constants.BookmakerEnum, AutoSurfBookmaker>();
        public static AutoSurfBookmaker GetCached(string whichBookie) {
            Constants.BookmakerEnum enumBookie = Bookmakers.ParseToEnum(whichBookie);
            lock (cachedBookies) {
                if (!cachedBookies.ContainsKey(enumBookie)) {
                    // Get runs while the cache lock is held, so the first request for a bookmaker
                    // can include factory initialization and construction under that lock.
                    cachedBookies.Add(enumBookie, Get(enumBookie));
                }
                return cachedBookies[enumBookie];
            }
        }
        private class AutoSurfBookmakerCreator<T>
           : IAutoSurfBookmakerCreator where T : AutoSurfBookmaker, new()
        {
            public AutoSurfBookmaker CreateBookmaker() {
                return new T();
            }
        }


        class Nested {
            /// <summary>
            /// The explicit static constructor delays creating the instance until Nested.instance
            /// is first read.
            /// </summary>
            static Nested() { }
            internal static readonly AutoSurfBookmakerFactory instance = new AutoSurfBookmakerFactory();
        }

        interface IAutoSurfBookmakerCreator
        {
            AutoSurfBookmaker CreateBookmaker();
        }
    }



}
