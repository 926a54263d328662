/*
 * Wraps each call to the feed web service in a short-lived WCF channel and exposes typed
 * operations that run through that wrapper. RebelService<T>.Use configures the shared binding,
 * opens a channel, runs the caller's delegate, then closes the channel. If anything throws, it
 * aborts the channel and replaces the factory. The non-generic RebelService methods capture the
 * service's result from inside the delegate and return it. Arb details can be fetched
 * asynchronously: BeginGetArbDetails runs GetArbDetails on a pool thread, and EndGetArbDetails
 * hands the result to MainForm or clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using ValnoLor.Client.Service;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Common;
using System.Net;
using ValnoLor.Common;

namespace ValnoLor.Client
{
	internal static class RebelService<T>
	{
		internal static void Use(UseServiceDelegate<T> codeBlock)
		{
			// The binding belongs to the static factory, so these settings are reapplied to the
			// same object before every call.
			BasicHttpBinding bindingHttpWs = (BasicHttpBinding)_channelFactory.Endpoint.Binding;


			// Set proxy
			if (ValnoLor.Client.Properties.Settings.Current.ProxyManual)
			{
				// Only the manual setting replaces the process-wide default proxy; both branches
				// then tell the binding to use that default.
				IWebProxy webProxy = Proxy.GetCurrent();
				WebRequest.DefaultWebProxy = webProxy;
				bindingHttpWs.UseDefaultWebProxy = true;
			}
			else
				bindingHttpWs.UseDefaultWebProxy = true;

			// Configure binding
			bindingHttpWs.CloseTimeout = new TimeSpan(0, 0, 20);
			bindingHttpWs.OpenTimeout = new TimeSpan(0, 0, 20);
			bindingHttpWs.ReceiveTimeout = new TimeSpan(0, 1, 0);
			// Both limits are 100,000,000 bytes and are kept equal, as buffered transfer on
			// BasicHttpBinding requires.
			bindingHttpWs.MaxBufferSize = 100000000;
			bindingHttpWs.MaxReceivedMessageSize = 100000000;
			bindingHttpWs.ReaderQuotas.MaxStringContentLength = 10000000;
			bindingHttpWs.ReaderQuotas.MaxArrayLength = 10000000;
			// Transport mode means the endpoint address must be HTTPS; no client credential is
			// sent at the HTTP level.
			bindingHttpWs.Security.Mode = BasicHttpSecurityMode.Transport;
			bindingHttpWs.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;


			IClientChannel proxy = (IClientChannel)_channelFactory.CreateChannel();
			bool success = false;
			try
			{
				// Opened first: Mono closes the shared factory when a never-opened channel is closed
				// (MainForm.Login's outer Use never calls its own).
				proxy.Open();
				codeBlock((T)proxy);
				((ICommunicationObject)proxy).Close();
				success = true;
			}
			finally
			{
				// success stays false if Open, the delegate or Close threw; the exception still
				// propagates to the caller after this cleanup.
				if (false == success)
				{
					proxy.Abort();
					// Under Mono the abort also closes the shared factory's transport; a new factory
					// for the same endpoint serves the later calls.
					_channelFactory = new ChannelFactory<T>(_channelFactory.Endpoint.Binding, _channelFactory.Endpoint.Address);
				}
			}
		}
		/// <summary>
		/// One factory exists per closed type T, built from the named endpoint in the application
		/// configuration.
		/// </summary>
		private static ChannelFactory<T> _channelFactory = new ChannelFactory<T>("BasicHttpBinding_IFeedService");
	}



	public static class RebelService
	{
		internal static bool SendExceptions(SessionInfo session, List<string> exceptions)
		{
			bool result = false;

			// An exception thrown inside the loop is logged and turns the result false instead of
			// propagating, but a failure to open the channel still escapes to the caller.
			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				try
				{
					ASCIIEncoding encoding = new ASCIIEncoding();
					// Starts true so an empty list reports success; any single false reply makes
					// the whole result false.
					result = true;
					bool result2;
					foreach (string message in exceptions)
					{
						result2 = rebelService.ReportFeedback(session, FeedbackType.Exception.ToString(), message);
						if (!result2)
							result = false;
					}
				}
				catch (Exception ex)
				{
					result = false;
					Log.Print(ex.ToString(), Logging.LogLevel.Error);
				}
			});
			return result;
		}

		/// <summary>
		/// The success flag of the list overload is discarded.
		/// </summary>
		internal static void SendExceptions(SessionInfo session, string msg)
		{
			RebelService.SendExceptions(session, new List<string>() { msg });
		}

		internal static void RegisterDataExclusion(SessionInfo session, string type, string reason, string id, DateTime validUntil)
		{
			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				rebelService.RegisterDataExclusion(session, type, reason, id, validUntil);
			});
		}

		internal static bool UpdateSubscriberDetails(SessionInfo session, SessionState state)
		{
			bool success = false;
			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				// If the call throws, Use rethrows it, so this method returns only with the
				// service's answer.
				success = rebelService.UpdateSubscriberDetails(session, state);
			});

			return success;
		}

		internal static SessionState Login(SessionInfo session, string password)
		{
			SessionState state = null;
			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				state = rebelService.Login(session, password);
			});
			return state;
		}

		internal static RegisterResult RegisterNewUser(SessionInfo session, string email, string password, string referrer)
		{
			RegisterResult result = null;
			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				result = rebelService.RegisterNewUser(session, email, password, referrer, false);
			});
			return result;
		}

		public static RegisterStatus RegisterNewSubscriber(SessionInfo session, string username, string password, string email, string referrer, string currentVersion)
		{
			// Stays ServerError only if the delegate never assigns it; a thrown service error
			// propagates instead.
			RegisterStatus status = RegisterStatus.ServerError;

			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				status = rebelService.RegisterNewSubscriber(session, username, password, email, referrer);
			});

			return status;
		}

		private static ArbTransportData arbData = null;
		private static readonly object lockEndGetArbDetails = new object();
		/// <summary>
		/// Volatile so the callback's reset on a pool thread is seen by the next BeginGetArbDetails
		/// call.
		/// </summary>
		private static volatile bool gettingArbDetails = false;

		private delegate ArbTransportData GetArbDetailsDelegate(SessionInfo session, GetArbParameters parameters);

		public static void BeginGetArbDetails(SessionInfo session, GetArbParameters parameters)
		{
			// Drops the request while a previous fetch is still pending; the flag is cleared only
			// in EndGetArbDetails' finally block.
			if (gettingArbDetails)
				return;
			gettingArbDetails = true;

			var wcf = new GetArbDetailsDelegate(GetArbDetails);
			// The delegate itself is passed as state so the callback can call EndInvoke on it.
			IAsyncResult iftAR = wcf.BeginInvoke(session, parameters, new AsyncCallback(EndGetArbDetails), wcf);
		}

		public static void EndGetArbDetails(IAsyncResult ar)
		{
			// Serializes callbacks so GUI updates from overlapping completions do not interleave.
			lock (lockEndGetArbDetails)
			{
				// The clock starts in the callback, so the logged time covers the status handling
				// and GUI update, not the service call.
				var now = DateTime.Now;

				try
				{
					var wcf = (GetArbDetailsDelegate)ar.AsyncState;

					// This reads the result returned by this call's own lookup.
					var arbData = wcf.EndInvoke(ar);
					// Also reached when GetArb itself returns null.
					if (arbData == null)
					{
						Log.Print("EndGetArbDetails returned NULL!", Logging.LogLevel.Error);
						SelectedArb.ClearAutoSurfData();
					}
					else
					{
						if (arbData.Status == DataStatus.Ok || arbData.Status == DataStatus.NoChange)
						{
							MainForm.Instance.EndGetArbDetailsUpdateGUI(arbData);
						}
						else if (arbData.Status == DataStatus.NoData)
						{
							var msg = "Selected arb has changed or dissappeared";
							Log.Print(msg, Logging.LogLevel.Warning);
							MainForm.Instance.PrintStatus(msg);
							SelectedArb.ClearAutoSurfData();
						}
						else if (arbData.Status == DataStatus.LoginRequired)
						{
							// The form itself is passed as the sender argument.
							MainForm.Instance.GetArbsFailed(MainForm.Instance, arbData.Status);
						}
						else
						{
							Log.Print("EndGetArbDetails failed: " + arbData.Status, Logging.LogLevel.Error);
							SelectedArb.ClearAutoSurfData();
						}
					}

				}
				catch (Exception e)
				{
					// Exceptions from the service call surface here through EndInvoke, for example
					// when the channel fails to open.
					MainForm.Instance.PrintStatusDebug(strings.Error + ": " + e.Message);
					Log.Print(e.ToString(), Logging.LogLevel.Error);
					SelectedArb.ClearAutoSurfData();
				}
				finally
				{
					gettingArbDetails = false;

					var took = DateTime.Now - now;
					if (took.TotalMilliseconds > 300)
					{
						// For example, 452.6 ms is reported as 453 ms.
						var msg = string.Format("Got arb details took a long time, {0} ms", Math.Round(took.TotalMilliseconds, 0));
						Log.Print(msg, Logging.LogLevel.Info);
						MainForm.Instance.PrintStatusDebug(msg);
					}
				}
			}
		}

		public static ArbTransportData GetArbDetails(SessionInfo session, GetArbParameters parameters)
		{
			// If GetArb throws, the handler swallows it and this fresh, empty object is what gets
			// returned.
			arbData = new ArbTransportData();

			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				try
				{
					// This replaces the shared static field.
					arbData = rebelService.GetArb(session, parameters);
				}
				catch (Exception ex)
				{
					ExceptionHandler.HandleWsException(ex);
				}
			});

			return arbData;
		}


		public static ArbTransportData GetArbsForMatches(SessionInfo session, GetMatchArbsParameters parameters)
		{
			// Uses a local variable, so this method does not touch the static arbData field.
			var arbData = new ArbTransportData();

			RebelService<IFeedService>.Use(delegate(IFeedService rebelService)
			{
				try
				{
					arbData = rebelService.GetArbsForMatches(session, parameters);
				}
				catch (Exception ex)
				{
					ExceptionHandler.HandleWsException(ex);
				}
			});

			return arbData;
		}
	}
}
