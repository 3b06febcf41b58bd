/*
 * Holds one password value behind a plain property, plus its placeholder text as a public field.
 */
namespace Wellevel.Models
{
    public class PasswordChangeModel
    {
        private string password;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string PasswordPlaceHolder = "Şifre";
    }
}
