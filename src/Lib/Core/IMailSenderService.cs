/*
 * Contract sending one mail from recipient, subject, body and attachment strings.
 */
namespace Wellevel.Lib.Core
{
    public interface IMailSenderService
    {
        void Send(string to, string subject, string body, string attachment);
    }
}
