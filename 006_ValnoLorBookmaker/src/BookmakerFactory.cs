/*
 * Builds every bookmaker descriptor once and hands out the shared instances by BookmakerEnum. The
 * first Get runs InitializeOnce, which finds by reflection a class in this namespace named after
 * each enum value, wraps it in a generic creator, then calls each creator once to fill the lookup
 * table. Later calls only read that table, so every Get for one value returns the same object.
 */
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using System;

namespace ValnoLor.Bookmaker
{
    public class BookmakerFactory
    {
        private readonly object initLock = new object();
        /// <summary>
        /// Set only after both build steps finish, so a failed build leaves it false and the next
        /// Get tries again.
        /// </summary>
        private bool initialized = false;
        private readonly Dictionary<BookmakerEnum, IBookmakerBaseCreator> enumToBookieCreator = new Dictionary<BookmakerEnum, IBookmakerBaseCreator>();
        private readonly Dictionary<BookmakerEnum, BookmakerBase> enumToBookie = new Dictionary<BookmakerEnum, BookmakerBase>();
        /// <summary>
        /// Private so that the only instance is the one held by Nested.
        /// </summary>
        private BookmakerFactory()
        {
        }
        private static BookmakerFactory Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        private void InitializeOnce()
        {
            // The unlocked test skips the lock once built; the test inside the lock stops a thread
            // that waited on the lock from building again.
            if (!initialized)
            {
                lock (initLock)
                {
                    if (!initialized)
                    {
                        InitializeCreators();
                        InitializeBookies();
                        initialized = true;
                    }
                }
            }
        }

        private void InitializeCreators()
        {
            string namespaceName = GetType().Namespace;
            foreach (BookmakerEnum variable in Enum.GetValues(typeof(BookmakerEnum)))
            {
                // Type.GetType with a bare name searches only the calling assembly and mscorlib,
                // so a descriptor class must sit in this namespace and assembly. The name is
                // matched case aside (BookmakerEnum.Betfair finds BetFair). Enum values without a
                // matching class are skipped.
                Type unknownBookie = Type.GetType(namespaceName + "." + variable, false, true);
                if (unknownBookie != null)
                {
                    Type genericType = typeof(BookmakerBaseCreator<>);
                    // MakeGenericType enforces the BookmakerBase and new() constraints, so a
                    // same-named class lacking either throws here and surfaces from Get as the
                    // wrapped exception.
                    Type instanceType = genericType.MakeGenericType(new Type[] { unknownBookie });
                    System.Reflection.ConstructorInfo constructorInfo = instanceType.GetConstructor(Type.EmptyTypes);
                    IBookmakerBaseCreator creator = constructorInfo.Invoke(null) as IBookmakerBaseCreator;
                    enumToBookieCreator.Add(variable, creator);
                }
            }
        }

        private void InitializeBookies()
        {
            foreach (KeyValuePair<BookmakerEnum, IBookmakerBaseCreator> creator in enumToBookieCreator)
            {
                // Enum values without a class get no entry, so Get returns null for them. A class
                // is also found under its own NameEnum (WorldSportsExchange under WSEX).
                BookmakerBase bookie = creator.Value.CreateBookmaker();
                enumToBookie[creator.Key] = bookie;
                // A NameEnum that has its own class keeps that class's instance instead of being
                // overwritten.
                if (!enumToBookieCreator.ContainsKey(bookie.NameEnum))
                    enumToBookie[bookie.NameEnum] = bookie;
            }
        }

        public static BookmakerBase Get(BookmakerEnum whichBookie)
        {
            try
            {
                Instance.InitializeOnce();
            }
            catch (Exception ex)
            {
                // Only the inner message is kept; the original exception and its stack trace are
                // not attached.
                throw new Exception("Failed to initialize BookmakerFactory, inner exception: " + ex.Message);
            }

            try
            {
                // The catch turns the KeyNotFoundException for an enum value with no class into
                // null.
                return Instance.enumToBookie[whichBookie];
            }
            catch
            {
                return null;
            }
        }

        private class BookmakerBaseCreator<T> : IBookmakerBaseCreator where T : BookmakerBase, new()
        {
            public BookmakerBase CreateBookmaker()
            {
                return new T();
            }
        }


        private class Nested
        {
            /// <summary>
            /// The explicit static constructor makes the runtime create instance on first use of
            /// Nested rather than at an earlier point of its choosing.
            /// </summary>
            static Nested()
            {
            }

            internal static readonly BookmakerFactory instance = new BookmakerFactory();
        }

        private interface IBookmakerBaseCreator
        {
            BookmakerBase CreateBookmaker();
        }
    }
}
