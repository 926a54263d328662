using System.Runtime.Serialization;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// The callers name success three ways; all are the exchange's SUCCESS.
    /// </summary>
    public enum KeepAliveStatus
    {
        SUCCESS,
        FAIL,
        Success = SUCCESS,
        OK = SUCCESS
    }

    public enum LogoutStatus
    {
        SUCCESS,
        FAIL,
        OK = SUCCESS
    }

    /// <summary>
    /// The exchange sends an empty error on success.
    /// </summary>
    public enum LogoutOrKeepAliveError
    {
        [EnumMember(Value = "")]
        OK,
        NO_SESSION,
        ALREADY_LOGGED_OUT,
        INPUT_VALIDATION_ERROR,
        INTERNAL_ERROR
    }
}
