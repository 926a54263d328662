// Stand-in feed web service host: the ArbFeedService on a WCF ServiceHost, BasicHttpBinding over https.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ValnoLor.Client.Service;

namespace FeedService
{
    public sealed class FeedServer : IDisposable
    {
        private readonly ServiceHost host;

        /// <summary>Listens at once; the address's host name must be the one clients use (Exact match, no wildcard binding).</summary>
        public FeedServer(string address, string oddsFile)
        {
            Service = new ArbFeedService(oddsFile);
            host = new ServiceHost(Service, new Uri(address));
            host.AddServiceEndpoint(typeof(IFeedService), Binding(), "").EndpointBehaviors.Add(new CloseConnections());
            host.Open();
        }

        public ArbFeedService Service { get; }

        /// <summary>The client's binding (RebelService.Use): Transport security, no client credential, its size limits.</summary>
        public static BasicHttpBinding Binding()
        {
            var b = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                HostNameComparisonMode = HostNameComparisonMode.Exact, MaxBufferSize = 100000000, MaxReceivedMessageSize = 100000000,
            };
            b.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            b.ReaderQuotas.MaxStringContentLength = b.ReaderQuotas.MaxArrayLength = 10000000;
            return b;
        }

        public void Dispose()
        {
            host.Close();
        }

        /// <summary>
        /// Answers with "Connection: close": Mono's https listener now and then leaves a request sent
        /// on a kept-alive connection unread, and the client then waits for its timeout.
        /// </summary>
        private sealed class CloseConnections : IEndpointBehavior, IDispatchMessageInspector
        {
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher) { dispatcher.DispatchRuntime.MessageInspectors.Add(this); }
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) { }
            public void Validate(ServiceEndpoint endpoint) { }
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext context) { return null; }

            public void BeforeSendReply(ref Message reply, object state)
            {
                var p = new HttpResponseMessageProperty();
                p.Headers["Connection"] = "close";
                reply.Properties[HttpResponseMessageProperty.Name] = p;
            }
        }
    }
}
