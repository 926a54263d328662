/*
 * Turns exceptions into what the user sees. Handle logs the error, asks in a dialog whether to
 * report it, and sends it to the service only on Yes, then shows whether reporting worked.
 * HandleWsException logs the error and returns, without showing it, a message chosen by the
 * network failure's kind. SendExceptions passes a message straight to the service, with no logging
 * or catching.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Logging;

namespace ValnoLor.Client.Core
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// An unexpected error: logged, shown, and on the user's word reported to the feed service.
        /// </summary>
        public static void Handle(Exception ex)
        {
            Log.Print(ex.ToString(), LogLevel.Error);
            string message = strings.ExceptionHandler_ErrorMessage + Environment.NewLine + Environment.NewLine + ex.Message
                + Environment.NewLine + Environment.NewLine + strings.ExceptionHandler_Send_error_report + "?";
            // Any answer but Yes, including closing the box, ends here after the error has been
            // logged.
            if (XtraMessageBox.Show(message, strings.ExceptionHandler_ErrorMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                return;
            bool sent = false;
            try
            {
                // If the call throws, sent stays false, so the failure message is shown both when
                // the service answers false and when the send itself fails; the send error is
                // logged, not rethrown.
                sent = RebelService.SendExceptions(MainForm.Instance.SessionInfo, new List<string> { ex.ToString() });
            }
            catch (Exception sendException)
            {
                Log.Print(sendException.ToString(), LogLevel.Error);
            }
            XtraMessageBox.Show(sent ? strings.ExceptionHandler_Reported_errors_successfully : strings.ExceptionHandler_Reporting_errors_FAILED__Contact_support_or_try_again_later_);
        }

        /// <summary>
        /// A failed call to a web service: logged, and returned as a message for the user.
        /// </summary>
        public static string HandleWsException(Exception ex)
        {
            Log.Print(ex.ToString(), LogLevel.Error);
            // Only the exception itself and its direct InnerException are checked: a wrapper
            // around a WebException with status Timeout still yields the timeout text.
            var web = (ex as WebException) ?? (ex.InnerException as WebException);
            if (web != null)
            {
                switch (web.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure: return strings.ExceptionHandler_Name_resolution_failure_when_connecting_to_valnolor_com__check_your_network;
                    case WebExceptionStatus.ProxyNameResolutionFailure: return strings.ExceptionHandler_Verify_proxy_settings;
                    case WebExceptionStatus.TrustFailure:
                    case WebExceptionStatus.SecureChannelFailure: return strings.ExceptionHandler_Certificate_failure__SSL_HTTPS___check_your_proxy_settings_or_contact_support;
                    case WebExceptionStatus.Timeout: return strings.ExceptionHandler_Timeout_error_when_connecting_to_server;
                    default: return strings.ExceptionHandler_Network_error__verify_your_connection_and_try_again;
                }
            }
            // EndpointNotFoundException derives from CommunicationException, so it must be tested
            // first to get its more specific message.
            if (ex is EndpointNotFoundException) return strings.ExceptionHandler_Error_when_connecting_to_server;
            if (ex is TimeoutException) return strings.ExceptionHandler_Timeout_error;
            if (ex is CommunicationException) return strings.ExceptionHandler_Error_when_communicating_with_server;
            return strings.ExceptionHandler_Unknown_error_when_connecting__retry_or_contact_support;
        }

        public static void SendExceptions(SessionInfo session, string message)
        {
            // Nothing is caught here, so a failed send throws to the caller.
            RebelService.SendExceptions(session, message);
        }
    }
}
