/*
 * Holds one bookmaker's stored username and password under the bookmaker's name, defaults all
 * three to empty strings and masks the password in ToString.
 */
namespace ValnoLor.AutoSurf
{
    public class BookmakerLogin
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Bookmaker { get; set; }

        public BookmakerLogin()
        {
            UserName = string.Empty;
            Password = string.Empty;
            Bookmaker = string.Empty;
        }

        public override string ToString()
        {
            return "Name: " + Bookmaker + ", Username: " + UserName + ", Password: ********";
        }
    }
}
