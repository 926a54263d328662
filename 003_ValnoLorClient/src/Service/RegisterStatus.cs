using System.Runtime.Serialization;

namespace ValnoLor.Client.Service
{
    [DataContract(Name = "RegisterStatus", Namespace = "http://schemas.datacontract.org/2004/07/ValnoLor.Server.Common.Constants")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum RegisterStatus
    {
        [EnumMember]
        Ok = 0,
        [EnumMember]
        UsernameInvalid,
        [EnumMember]
        UsernameExists,
        [EnumMember]
        EmailInvalid,
        [EnumMember]
        EmailExists,
        [EnumMember]
        PasswordInvalid,
        [EnumMember]
        ServerError,
        [EnumMember]
        IpPreviouslyUsed
    }
}
