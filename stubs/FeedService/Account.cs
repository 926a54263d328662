// Stand-in feed service: one registered user. Only name, e-mail, password hash and registration time
// are stored; the state starts unpaid (free mode) and only a test's own call changes it.
using System;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Service;

namespace FeedService
{
    public class Account
    {
        public string Username { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        /// <summary>CET.</summary>
        public DateTime Registered { get; set; }
        public StatusEnum Status { get; set; } = StatusEnum.Ok;
        public ServiceEnum Service { get; set; } = ServiceEnum.Demo;
        public bool Admin { get; set; }
    }
}
