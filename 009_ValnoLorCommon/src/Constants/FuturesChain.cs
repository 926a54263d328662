/*
 * Groups RequestTypeEnum values into overlapping categories with switch-based predicates, and
 * holds the string keys used for session and cookie values; each predicate returns false for any
 * value it does not list.
 */
using System;

namespace ValnoLor.Common.Constants
{
    public static class RequestType
    {
        public static Boolean LinkGenerating(RequestTypeEnum requestType)
        {
            switch (requestType)
            {
                case RequestTypeEnum.Events:
                case RequestTypeEnum.APIEvent:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The groups overlap: API also counts for Api, and Fixtures and Results also count for
        /// Metadata, so one request type can fall into several categories.
        /// </summary>
        public static bool DataGenerating(RequestTypeEnum requestType)
        {
            switch (requestType)
            {
                case RequestTypeEnum.Odds:
                case RequestTypeEnum.API:
                case RequestTypeEnum.Fixtures:
                case RequestTypeEnum.Results:
                    return true;
            }

            return false;
        }


        /// <summary>
        /// APIEvent is both Api and LinkGenerating, while API is both Api and DataGenerating.
        /// </summary>
        public static bool Api(RequestTypeEnum requestType)
        {
            switch (requestType)
            {
                case RequestTypeEnum.API:
                case RequestTypeEnum.APIEvent:
                    return true;
            }

            return false;
        }

        public static bool Metadata(RequestTypeEnum requestType)
        {
            switch (requestType)
            {
                case RequestTypeEnum.Fixtures:
                case RequestTypeEnum.Results:
                    return true;
            }

            return false;
        }
    }

    public static class Session
    {
        public static readonly string SessionCookieName = "ASP.NET_SessionId";
        public static readonly string SessionPAPAffiliate = "PAPAffiliate";
        public static readonly string WhiteLabel = "WhiteLabel";
        public static readonly string UICulture = "UICulture";
    }
}
