// Stand-in feed service: the registered users, kept in a tab-separated file (name, e-mail, bcrypt
// hash from 010's StringEncryption, registration time) beside the odds file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Service;
using ValnoLor.Encryption;

namespace FeedService
{
    public class UserStore
    {
        private readonly string path;
        private readonly List<Account> accounts = new List<Account>();

        public UserStore(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 4))
                accounts.Add(new Account { Username = f[0], Email = f[1], PasswordHash = f[2], Registered = DateTime.ParseExact(f[3], "s", CultureInfo.InvariantCulture) });
        }

        /// <summary>By user name or e-mail, either case.</summary>
        public Account Find(string name)
        {
            return accounts.FirstOrDefault(a => string.Equals(a.Username, name, StringComparison.OrdinalIgnoreCase)
                                             || string.Equals(a.Email, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The account when the password is its own, else null.</summary>
        public Account Verify(string name, string password)
        {
            var a = name == null ? null : Find(name);
            return a != null && StringEncryption.Same(password ?? "", a.PasswordHash) ? a : null;
        }

        /// <summary>A user name equal to the e-mail is the e-mail sign-up, checked as an e-mail only.</summary>
        public RegisterStatus Register(string username, string email, string password, DateTime now)
        {
            if (username != email && !LoginHelper.ValidUsername(username)) return RegisterStatus.UsernameInvalid;
            if (!LoginHelper.ValidEmail(email)) return RegisterStatus.EmailInvalid;
            if (!LoginHelper.ValidPassword(password)) return RegisterStatus.PasswordInvalid;
            if (Find(email) != null) return RegisterStatus.EmailExists;
            if (Find(username) != null) return RegisterStatus.UsernameExists;
            var a = new Account { Username = username, Email = email, PasswordHash = StringEncryption.Encrypt(password), Registered = now };
            File.AppendAllText(path, string.Join("\t", a.Username, a.Email, a.PasswordHash, now.ToString("s", CultureInfo.InvariantCulture)) + "\n");
            accounts.Add(a);
            return RegisterStatus.Ok;
        }
    }
}
