// Replacement for the OpenSmtp.net mail library: Smtp sends a MailMessage through System.Net.Mail.SmtpClient.
using System.Net;
using System.Net.Mail;

namespace OpenSmtp.Mail
{
    public class Smtp
    {
        public string Host { get; set; } = SmtpConfig.SmtpHost;
        public int Port { get; set; } = SmtpConfig.SmtpPort;
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Milliseconds; 0 sets no limit.
        /// </summary>
        public int SendTimeout { get; set; } = 100000;

        /// <summary>
        /// Logs in when the server offers it and a user name is set. A failed send throws SmtpException.
        /// </summary>
        public void SendMail(MailMessage msg)
        {
            using (SmtpClient client = new SmtpClient(Host, Port))
            using (System.Net.Mail.MailMessage message = msg.ToNetMailMessage())
            {
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.Timeout = SendTimeout > 0 ? SendTimeout : int.MaxValue;
                if (Username != null)
                {
                    client.Credentials = new NetworkCredential(Username, Password);
                }
                try
                {
                    client.Send(message);
                }
                catch (System.Net.Mail.SmtpException e)
                {
                    throw new SmtpException(e.Message, e);
                }
            }
        }
    }
}
