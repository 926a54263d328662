/*
 * Declares the contract every auto-surf step follows: when it may start, whether a URL suits it,
 * what running it returns, and which step comes next, plus the StartType and AutoSurfResult values
 * it reports.
 */
using Gecko.DOM;
using Gecko.Events;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf
{
    public interface IAutoSurfStep
    {
        string ToString();
        StartType StartType { get; }
        bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo);
        AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo);
        AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo);
    }

    public enum StartType
    {
        RunAfterDocumentCompleted,
        RunImmediately,
        RunWhenConditionMet,
        DontRun
    }

    public enum AutoSurfResult
    {
        Success,
        SuccessRunNext,
        Failed,
        FailedRetryAfterPageLoad
    }
}
