/*
 * Reply of RegisterNewUser; its only content is a RegisterStatus.
 */
using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    [DataContract]
    public class RegisterResult
    {
        [DataMember] public RegisterStatus Status { get; set; }
    }
}
