/*
 * Holds server URL, Guid, username and password behind plain properties, plus placeholder texts as
 * public fields. Because the placeholders are fields, not properties, Xamarin.Forms bindings
 * cannot target them; LoginPage reads them directly when it builds its entries.
 */
namespace Wellevel.Models
{
    public class LoginModel
    {
        private string url;
        private string guid;
        private string username;
        private string password;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string UrlPlaceHolder = "Server Url";
        public string GuidPlaceHolder = "User Guid";
        public string UsernamePlaceHolder = "Mail Adresiniz";
        public string PasswordPlaceHolder = "Şifreniz";
    }
}
