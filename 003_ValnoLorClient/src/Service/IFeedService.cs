/*
 * Declares the WCF contract the client uses to reach the feed service: setup checks, login, arb
 * fetching, Betfair subscription status, feedback, user and subscriber registration, and data
 * exclusions. Every operation except IsInitialized and Initialize takes a SessionInfo first, which
 * tells the service which username is calling. Return types are the data contracts of this
 * namespace, so changing one of them changes the wire format of every reply that carries it.
 */
using System;
using System.ServiceModel;

namespace ValnoLor.Client.Service
{
    /// <summary>
    /// The feed web service, as the generated FeedServiceClient calls it: each operation is sync
    /// plus a Begin/End pair (one operation on the wire).
    /// </summary>
    [ServiceContract(ConfigurationName = "IFeedService")]
    public interface IFeedService
    {
        [OperationContract]
        bool IsInitialized();
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginIsInitialized(AsyncCallback callback, object asyncState);
        /// <summary>
        /// The End method has no OperationContract of its own; WCF pairs it by name with
        /// BeginIsInitialized, as it does for each Begin/End pair below.
        /// </summary>
        bool EndIsInitialized(IAsyncResult result);

        [OperationContract]
        void Initialize(string s);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginInitialize(string s, AsyncCallback callback, object asyncState);
        void EndInitialize(IAsyncResult result);

        /// <summary>
        /// The password goes as a separate argument beside SessionInfo, which holds only Username;
        /// the returned SessionState reports the outcome in its Status.
        /// </summary>
        [OperationContract]
        SessionState Login(SessionInfo sessionInfo, string password);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogin(SessionInfo sessionInfo, string password, AsyncCallback callback, object asyncState);
        SessionState EndLogin(IAsyncResult result);

        /// <summary>
        /// In the reply, Added and Modified carry packed deltas per match, and Removed lists the
        /// ids of removed matches.
        /// </summary>
        [OperationContract]
        ArbTransportData GetArbsForMatches(SessionInfo sessionInfo, GetMatchArbsParameters parameters);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetArbsForMatches(SessionInfo sessionInfo, GetMatchArbsParameters parameters, AsyncCallback callback, object asyncState);
        ArbTransportData EndGetArbsForMatches(IAsyncResult result);

        [OperationContract]
        ArbTransportData GetArb(SessionInfo sessionInfo, GetArbParameters parameters);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetArb(SessionInfo sessionInfo, GetArbParameters parameters, AsyncCallback callback, object asyncState);
        ArbTransportData EndGetArb(IAsyncResult result);

        [OperationContract]
        BetfairSubscriptionStatus GetBetfairSubscriptionStatus(SessionInfo sessionInfo, string vendorClientId);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBetfairSubscriptionStatus(SessionInfo sessionInfo, string vendorClientId, AsyncCallback callback, object asyncState);
        BetfairSubscriptionStatus EndGetBetfairSubscriptionStatus(IAsyncResult result);

        /// <summary>
        /// Both arguments are strings, so a FeedbackType travels by name and the contract cannot
        /// check it.
        /// </summary>
        [OperationContract]
        bool ReportFeedback(SessionInfo sessionInfo, string feedbackType, string feedback);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginReportFeedback(SessionInfo sessionInfo, string feedbackType, string feedback, AsyncCallback callback, object asyncState);
        bool EndReportFeedback(IAsyncResult result);

        /// <summary>
        /// Wraps its RegisterStatus in a RegisterResult, whereas RegisterNewSubscriber returns a
        /// bare RegisterStatus.
        /// </summary>
        [OperationContract]
        RegisterResult RegisterNewUser(SessionInfo session, string email, string password, string referrer, bool signupToNewsletter);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRegisterNewUser(SessionInfo session, string email, string password, string referrer, bool signupToNewsletter, AsyncCallback callback, object asyncState);
        RegisterResult EndRegisterNewUser(IAsyncResult result);

        /// <summary>
        /// Sends a full SessionState back to the service, the same type that Login returns.
        /// </summary>
        [OperationContract]
        bool UpdateSubscriberDetails(SessionInfo sessionInfo, SessionState state);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateSubscriberDetails(SessionInfo sessionInfo, SessionState state, AsyncCallback callback, object asyncState);
        bool EndUpdateSubscriberDetails(IAsyncResult result);

        [OperationContract]
        void RegisterDataExclusion(SessionInfo sessionInfo, string typeString, string reasonString, string id, DateTime validUntil);
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRegisterDataExclusion(SessionInfo sessionInfo, string typeString, string reasonString, string id, DateTime validUntil, AsyncCallback callback, object asyncState);
        void EndRegisterDataExclusion(IAsyncResult result);

        /// <summary>
        /// Declared in synchronous form only, with no Begin/End pair.
        /// </summary>
        [OperationContract]
        RegisterStatus RegisterNewSubscriber(SessionInfo session, string username, string password, string email, string referrer);
    }
}
