namespace ValnoLor.Client.Service {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FeedServiceClient : System.ServiceModel.ClientBase<IFeedService>, IFeedService {
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginIsInitializedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndIsInitializedDelegate;
        
        private System.Threading.SendOrPostCallback onIsInitializedCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginInitializeDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndInitializeDelegate;
        
        private System.Threading.SendOrPostCallback onInitializeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginGetArbsForMatchesDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndGetArbsForMatchesDelegate;
        
        private System.Threading.SendOrPostCallback onGetArbsForMatchesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginGetArbDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndGetArbDelegate;
        
        private System.Threading.SendOrPostCallback onGetArbCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginGetBetfairSubscriptionStatusDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndGetBetfairSubscriptionStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetBetfairSubscriptionStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginReportFeedbackDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndReportFeedbackDelegate;
        
        private System.Threading.SendOrPostCallback onReportFeedbackCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginRegisterNewUserDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndRegisterNewUserDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterNewUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginUpdateSubscriberDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndUpdateSubscriberDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSubscriberDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate onBeginRegisterDataExclusionDelegate;
        
        private System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate onEndRegisterDataExclusionDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterDataExclusionCompletedDelegate;
        
        public FeedServiceClient() {
        }
        
        public FeedServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FeedServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FeedServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FeedServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<IsInitializedCompletedEventArgs> IsInitializedCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> InitializeCompleted;
        
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        
        public event System.EventHandler<GetArbsForMatchesCompletedEventArgs> GetArbsForMatchesCompleted;
        
        public event System.EventHandler<GetArbCompletedEventArgs> GetArbCompleted;
        
        public event System.EventHandler<GetBetfairSubscriptionStatusCompletedEventArgs> GetBetfairSubscriptionStatusCompleted;
        
        public event System.EventHandler<ReportFeedbackCompletedEventArgs> ReportFeedbackCompleted;
        
        public event System.EventHandler<RegisterNewUserCompletedEventArgs> RegisterNewUserCompleted;
        
        public event System.EventHandler<UpdateSubscriberDetailsCompletedEventArgs> UpdateSubscriberDetailsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterDataExclusionCompleted;
        
        public bool IsInitialized() {
            return base.Channel.IsInitialized();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsInitialized(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsInitialized(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsInitialized(System.IAsyncResult result) {
            return base.Channel.EndIsInitialized(result);
        }
        
        private System.IAsyncResult OnBeginIsInitialized(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginIsInitialized(callback, asyncState);
        }
        
        private object[] OnEndIsInitialized(System.IAsyncResult result) {
            bool retVal = this.EndIsInitialized(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsInitializedCompleted(object state) {
            if ((this.IsInitializedCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsInitializedCompleted(this, new IsInitializedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsInitializedAsync() {
            this.IsInitializedAsync(null);
        }
        
        public void IsInitializedAsync(object userState) {
            if ((this.onBeginIsInitializedDelegate == null)) {
                this.onBeginIsInitializedDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginIsInitialized);
            }
            if ((this.onEndIsInitializedDelegate == null)) {
                this.onEndIsInitializedDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndIsInitialized);
            }
            if ((this.onIsInitializedCompletedDelegate == null)) {
                this.onIsInitializedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsInitializedCompleted);
            }
            base.InvokeAsync(this.onBeginIsInitializedDelegate, null, this.onEndIsInitializedDelegate, this.onIsInitializedCompletedDelegate, userState);
        }
        
        public void Initialize(string s) {
            base.Channel.Initialize(s);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInitialize(string s, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInitialize(s, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndInitialize(System.IAsyncResult result) {
            base.Channel.EndInitialize(result);
        }
        
        private System.IAsyncResult OnBeginInitialize(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string s = ((string)(inValues[0]));
            return this.BeginInitialize(s, callback, asyncState);
        }
        
        private object[] OnEndInitialize(System.IAsyncResult result) {
            this.EndInitialize(result);
            return null;
        }
        
        private void OnInitializeCompleted(object state) {
            if ((this.InitializeCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.InitializeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InitializeAsync(string s) {
            this.InitializeAsync(s, null);
        }
        
        public void InitializeAsync(string s, object userState) {
            if ((this.onBeginInitializeDelegate == null)) {
                this.onBeginInitializeDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginInitialize);
            }
            if ((this.onEndInitializeDelegate == null)) {
                this.onEndInitializeDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndInitialize);
            }
            if ((this.onInitializeCompletedDelegate == null)) {
                this.onInitializeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInitializeCompleted);
            }
            base.InvokeAsync(this.onBeginInitializeDelegate, new object[] {
                        s}, this.onEndInitializeDelegate, this.onInitializeCompletedDelegate, userState);
        }
        
        public ValnoLor.Client.Service.SessionState Login(ValnoLor.Client.Service.SessionInfo sessionInfo, string password) {
            return base.Channel.Login(sessionInfo, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogin(ValnoLor.Client.Service.SessionInfo sessionInfo, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(sessionInfo, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ValnoLor.Client.Service.SessionState EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginLogin(sessionInfo, password, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            ValnoLor.Client.Service.SessionState retVal = this.EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string password) {
            this.LoginAsync(sessionInfo, password, null);
        }
        
        public void LoginAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string password, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        sessionInfo,
                        password}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        public ValnoLor.Client.Service.ArbTransportData GetArbsForMatches(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetMatchArbsParameters parameters) {
            return base.Channel.GetArbsForMatches(sessionInfo, parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetArbsForMatches(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetMatchArbsParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetArbsForMatches(sessionInfo, parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ValnoLor.Client.Service.ArbTransportData EndGetArbsForMatches(System.IAsyncResult result) {
            return base.Channel.EndGetArbsForMatches(result);
        }
        
        private System.IAsyncResult OnBeginGetArbsForMatches(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            ValnoLor.Client.Service.GetMatchArbsParameters parameters = ((ValnoLor.Client.Service.GetMatchArbsParameters)(inValues[1]));
            return this.BeginGetArbsForMatches(sessionInfo, parameters, callback, asyncState);
        }
        
        private object[] OnEndGetArbsForMatches(System.IAsyncResult result) {
            ValnoLor.Client.Service.ArbTransportData retVal = this.EndGetArbsForMatches(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetArbsForMatchesCompleted(object state) {
            if ((this.GetArbsForMatchesCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetArbsForMatchesCompleted(this, new GetArbsForMatchesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetArbsForMatchesAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetMatchArbsParameters parameters) {
            this.GetArbsForMatchesAsync(sessionInfo, parameters, null);
        }
        
        public void GetArbsForMatchesAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetMatchArbsParameters parameters, object userState) {
            if ((this.onBeginGetArbsForMatchesDelegate == null)) {
                this.onBeginGetArbsForMatchesDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginGetArbsForMatches);
            }
            if ((this.onEndGetArbsForMatchesDelegate == null)) {
                this.onEndGetArbsForMatchesDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndGetArbsForMatches);
            }
            if ((this.onGetArbsForMatchesCompletedDelegate == null)) {
                this.onGetArbsForMatchesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetArbsForMatchesCompleted);
            }
            base.InvokeAsync(this.onBeginGetArbsForMatchesDelegate, new object[] {
                        sessionInfo,
                        parameters}, this.onEndGetArbsForMatchesDelegate, this.onGetArbsForMatchesCompletedDelegate, userState);
        }
        
        public ValnoLor.Client.Service.ArbTransportData GetArb(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetArbParameters parameters) {
            return base.Channel.GetArb(sessionInfo, parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetArb(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetArbParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetArb(sessionInfo, parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ValnoLor.Client.Service.ArbTransportData EndGetArb(System.IAsyncResult result) {
            return base.Channel.EndGetArb(result);
        }
        
        private System.IAsyncResult OnBeginGetArb(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            ValnoLor.Client.Service.GetArbParameters parameters = ((ValnoLor.Client.Service.GetArbParameters)(inValues[1]));
            return this.BeginGetArb(sessionInfo, parameters, callback, asyncState);
        }
        
        private object[] OnEndGetArb(System.IAsyncResult result) {
            ValnoLor.Client.Service.ArbTransportData retVal = this.EndGetArb(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetArbCompleted(object state) {
            if ((this.GetArbCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetArbCompleted(this, new GetArbCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetArbAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetArbParameters parameters) {
            this.GetArbAsync(sessionInfo, parameters, null);
        }
        
        public void GetArbAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.GetArbParameters parameters, object userState) {
            if ((this.onBeginGetArbDelegate == null)) {
                this.onBeginGetArbDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginGetArb);
            }
            if ((this.onEndGetArbDelegate == null)) {
                this.onEndGetArbDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndGetArb);
            }
            if ((this.onGetArbCompletedDelegate == null)) {
                this.onGetArbCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetArbCompleted);
            }
            base.InvokeAsync(this.onBeginGetArbDelegate, new object[] {
                        sessionInfo,
                        parameters}, this.onEndGetArbDelegate, this.onGetArbCompletedDelegate, userState);
        }
        
        public ValnoLor.Client.Service.BetfairSubscriptionStatus GetBetfairSubscriptionStatus(ValnoLor.Client.Service.SessionInfo sessionInfo, string vendorClientId) {
            return base.Channel.GetBetfairSubscriptionStatus(sessionInfo, vendorClientId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetBetfairSubscriptionStatus(ValnoLor.Client.Service.SessionInfo sessionInfo, string vendorClientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBetfairSubscriptionStatus(sessionInfo, vendorClientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ValnoLor.Client.Service.BetfairSubscriptionStatus EndGetBetfairSubscriptionStatus(System.IAsyncResult result) {
            return base.Channel.EndGetBetfairSubscriptionStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetBetfairSubscriptionStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            string vendorClientId = ((string)(inValues[1]));
            return this.BeginGetBetfairSubscriptionStatus(sessionInfo, vendorClientId, callback, asyncState);
        }
        
        private object[] OnEndGetBetfairSubscriptionStatus(System.IAsyncResult result) {
            ValnoLor.Client.Service.BetfairSubscriptionStatus retVal = this.EndGetBetfairSubscriptionStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBetfairSubscriptionStatusCompleted(object state) {
            if ((this.GetBetfairSubscriptionStatusCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetBetfairSubscriptionStatusCompleted(this, new GetBetfairSubscriptionStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBetfairSubscriptionStatusAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string vendorClientId) {
            this.GetBetfairSubscriptionStatusAsync(sessionInfo, vendorClientId, null);
        }
        
        public void GetBetfairSubscriptionStatusAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string vendorClientId, object userState) {
            if ((this.onBeginGetBetfairSubscriptionStatusDelegate == null)) {
                this.onBeginGetBetfairSubscriptionStatusDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginGetBetfairSubscriptionStatus);
            }
            if ((this.onEndGetBetfairSubscriptionStatusDelegate == null)) {
                this.onEndGetBetfairSubscriptionStatusDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndGetBetfairSubscriptionStatus);
            }
            if ((this.onGetBetfairSubscriptionStatusCompletedDelegate == null)) {
                this.onGetBetfairSubscriptionStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBetfairSubscriptionStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetBetfairSubscriptionStatusDelegate, new object[] {
                        sessionInfo,
                        vendorClientId}, this.onEndGetBetfairSubscriptionStatusDelegate, this.onGetBetfairSubscriptionStatusCompletedDelegate, userState);
        }
        
        public bool ReportFeedback(ValnoLor.Client.Service.SessionInfo sessionInfo, string feedbackType, string feedback) {
            return base.Channel.ReportFeedback(sessionInfo, feedbackType, feedback);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReportFeedback(ValnoLor.Client.Service.SessionInfo sessionInfo, string feedbackType, string feedback, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportFeedback(sessionInfo, feedbackType, feedback, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndReportFeedback(System.IAsyncResult result) {
            return base.Channel.EndReportFeedback(result);
        }
        
        private System.IAsyncResult OnBeginReportFeedback(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            string feedbackType = ((string)(inValues[1]));
            string feedback = ((string)(inValues[2]));
            return this.BeginReportFeedback(sessionInfo, feedbackType, feedback, callback, asyncState);
        }
        
        private object[] OnEndReportFeedback(System.IAsyncResult result) {
            bool retVal = this.EndReportFeedback(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReportFeedbackCompleted(object state) {
            if ((this.ReportFeedbackCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.ReportFeedbackCompleted(this, new ReportFeedbackCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReportFeedbackAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string feedbackType, string feedback) {
            this.ReportFeedbackAsync(sessionInfo, feedbackType, feedback, null);
        }
        
        public void ReportFeedbackAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string feedbackType, string feedback, object userState) {
            if ((this.onBeginReportFeedbackDelegate == null)) {
                this.onBeginReportFeedbackDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginReportFeedback);
            }
            if ((this.onEndReportFeedbackDelegate == null)) {
                this.onEndReportFeedbackDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndReportFeedback);
            }
            if ((this.onReportFeedbackCompletedDelegate == null)) {
                this.onReportFeedbackCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportFeedbackCompleted);
            }
            base.InvokeAsync(this.onBeginReportFeedbackDelegate, new object[] {
                        sessionInfo,
                        feedbackType,
                        feedback}, this.onEndReportFeedbackDelegate, this.onReportFeedbackCompletedDelegate, userState);
        }
        
        public ValnoLor.Client.Service.RegisterResult RegisterNewUser(ValnoLor.Client.Service.SessionInfo session, string email, string password, string referrer, bool signupToNewsletter) {
            return base.Channel.RegisterNewUser(session, email, password, referrer, signupToNewsletter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterNewUser(ValnoLor.Client.Service.SessionInfo session, string email, string password, string referrer, bool signupToNewsletter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterNewUser(session, email, password, referrer, signupToNewsletter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ValnoLor.Client.Service.RegisterResult EndRegisterNewUser(System.IAsyncResult result) {
            return base.Channel.EndRegisterNewUser(result);
        }
        
        private System.IAsyncResult OnBeginRegisterNewUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo session = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            string email = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            string referrer = ((string)(inValues[3]));
            bool signupToNewsletter = ((bool)(inValues[4]));
            return this.BeginRegisterNewUser(session, email, password, referrer, signupToNewsletter, callback, asyncState);
        }
        
        private object[] OnEndRegisterNewUser(System.IAsyncResult result) {
            ValnoLor.Client.Service.RegisterResult retVal = this.EndRegisterNewUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterNewUserCompleted(object state) {
            if ((this.RegisterNewUserCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterNewUserCompleted(this, new RegisterNewUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterNewUserAsync(ValnoLor.Client.Service.SessionInfo session, string email, string password, string referrer, bool signupToNewsletter) {
            this.RegisterNewUserAsync(session, email, password, referrer, signupToNewsletter, null);
        }
        
        public void RegisterNewUserAsync(ValnoLor.Client.Service.SessionInfo session, string email, string password, string referrer, bool signupToNewsletter, object userState) {
            if ((this.onBeginRegisterNewUserDelegate == null)) {
                this.onBeginRegisterNewUserDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginRegisterNewUser);
            }
            if ((this.onEndRegisterNewUserDelegate == null)) {
                this.onEndRegisterNewUserDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndRegisterNewUser);
            }
            if ((this.onRegisterNewUserCompletedDelegate == null)) {
                this.onRegisterNewUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterNewUserCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterNewUserDelegate, new object[] {
                        session,
                        email,
                        password,
                        referrer,
                        signupToNewsletter}, this.onEndRegisterNewUserDelegate, this.onRegisterNewUserCompletedDelegate, userState);
        }
        
        public bool UpdateSubscriberDetails(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.SessionState state) {
            return base.Channel.UpdateSubscriberDetails(sessionInfo, state);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateSubscriberDetails(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.SessionState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSubscriberDetails(sessionInfo, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateSubscriberDetails(System.IAsyncResult result) {
            return base.Channel.EndUpdateSubscriberDetails(result);
        }
        
        private System.IAsyncResult OnBeginUpdateSubscriberDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            ValnoLor.Client.Service.SessionState state = ((ValnoLor.Client.Service.SessionState)(inValues[1]));
            return this.BeginUpdateSubscriberDetails(sessionInfo, state, callback, asyncState);
        }
        
        private object[] OnEndUpdateSubscriberDetails(System.IAsyncResult result) {
            bool retVal = this.EndUpdateSubscriberDetails(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateSubscriberDetailsCompleted(object state) {
            if ((this.UpdateSubscriberDetailsCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSubscriberDetailsCompleted(this, new UpdateSubscriberDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateSubscriberDetailsAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.SessionState state) {
            this.UpdateSubscriberDetailsAsync(sessionInfo, state, null);
        }
        
        public void UpdateSubscriberDetailsAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, ValnoLor.Client.Service.SessionState state, object userState) {
            if ((this.onBeginUpdateSubscriberDetailsDelegate == null)) {
                this.onBeginUpdateSubscriberDetailsDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginUpdateSubscriberDetails);
            }
            if ((this.onEndUpdateSubscriberDetailsDelegate == null)) {
                this.onEndUpdateSubscriberDetailsDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndUpdateSubscriberDetails);
            }
            if ((this.onUpdateSubscriberDetailsCompletedDelegate == null)) {
                this.onUpdateSubscriberDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSubscriberDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateSubscriberDetailsDelegate, new object[] {
                        sessionInfo,
                        state}, this.onEndUpdateSubscriberDetailsDelegate, this.onUpdateSubscriberDetailsCompletedDelegate, userState);
        }
        
        public void RegisterDataExclusion(ValnoLor.Client.Service.SessionInfo sessionInfo, string typeString, string reasonString, string id, System.DateTime validUntil) {
            base.Channel.RegisterDataExclusion(sessionInfo, typeString, reasonString, id, validUntil);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterDataExclusion(ValnoLor.Client.Service.SessionInfo sessionInfo, string typeString, string reasonString, string id, System.DateTime validUntil, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterDataExclusion(sessionInfo, typeString, reasonString, id, validUntil, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRegisterDataExclusion(System.IAsyncResult result) {
            base.Channel.EndRegisterDataExclusion(result);
        }
        
        public ValnoLor.Client.Service.RegisterStatus RegisterNewSubscriber(ValnoLor.Client.Service.SessionInfo session, string username, string password, string email, string referrer) {
            return base.Channel.RegisterNewSubscriber(session, username, password, email, referrer);
        }
        
        private System.IAsyncResult OnBeginRegisterDataExclusion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ValnoLor.Client.Service.SessionInfo sessionInfo = ((ValnoLor.Client.Service.SessionInfo)(inValues[0]));
            string typeString = ((string)(inValues[1]));
            string reasonString = ((string)(inValues[2]));
            string id = ((string)(inValues[3]));
            System.DateTime validUntil = ((System.DateTime)(inValues[4]));
            return this.BeginRegisterDataExclusion(sessionInfo, typeString, reasonString, id, validUntil, callback, asyncState);
        }
        
        private object[] OnEndRegisterDataExclusion(System.IAsyncResult result) {
            this.EndRegisterDataExclusion(result);
            return null;
        }
        
        private void OnRegisterDataExclusionCompleted(object state) {
            if ((this.RegisterDataExclusionCompleted != null)) {
                System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFeedService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterDataExclusionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterDataExclusionAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string typeString, string reasonString, string id, System.DateTime validUntil) {
            this.RegisterDataExclusionAsync(sessionInfo, typeString, reasonString, id, validUntil, null);
        }
        
        public void RegisterDataExclusionAsync(ValnoLor.Client.Service.SessionInfo sessionInfo, string typeString, string reasonString, string id, System.DateTime validUntil, object userState) {
            if ((this.onBeginRegisterDataExclusionDelegate == null)) {
                this.onBeginRegisterDataExclusionDelegate = new System.ServiceModel.ClientBase<IFeedService>.BeginOperationDelegate(this.OnBeginRegisterDataExclusion);
            }
            if ((this.onEndRegisterDataExclusionDelegate == null)) {
                this.onEndRegisterDataExclusionDelegate = new System.ServiceModel.ClientBase<IFeedService>.EndOperationDelegate(this.OnEndRegisterDataExclusion);
            }
            if ((this.onRegisterDataExclusionCompletedDelegate == null)) {
                this.onRegisterDataExclusionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterDataExclusionCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDataExclusionDelegate, new object[] {
                        sessionInfo,
                        typeString,
                        reasonString,
                        id,
                        validUntil}, this.onEndRegisterDataExclusionDelegate, this.onRegisterDataExclusionCompletedDelegate, userState);
        }
    }
}
