/*
 * Holds a bookmaker name, username and password as strings, and formats them for display with the
 * password masked.
 */
namespace ValnoLor.AutoSurf
{
    public class BookmakerLogin
    {
        private string _username;
        private string _password;
        private string _bookmaker;

        public string UserName { get { return _username; } set { _username = value; } }
        public string Password { get { return _password; } set { _password = value; } }
        public string Bookmaker { get { return _bookmaker; } set { _bookmaker = value; } }

        /// <summary>
        /// Starts every field as an empty string rather than null.
        /// </summary>
        public BookmakerLogin()
        {
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.Bookmaker = string.Empty;
        }

        public override string ToString()
        {
            // A password of any length shows as eight asterisks, or as nothing when null or empty.
            return "Name: " + this.Bookmaker + ", Username: " + this.UserName + ", Password: " + (string.IsNullOrEmpty(this.Password) ? string.Empty : "********");
        }
    }
}
