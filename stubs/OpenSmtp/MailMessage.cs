// Replacement for the OpenSmtp.net mail library: a mail message with recipients and file attachments.
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace OpenSmtp.Mail
{
    public enum AddressType
    {
        To,
    }

    public class MailMessage
    {
        private List<EmailAddress> m_to = new List<EmailAddress>();
        private List<KeyValuePair<string, byte[]>> m_attachments = new List<KeyValuePair<string, byte[]>>();

        public string Charset { get; set; } = "UTF-8";
        public EmailAddress From { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Asks the recipient for a read receipt sent back to From.
        /// </summary>
        public bool Notification { get; set; }

        public void AddRecipient(string address, AddressType type)
        {
            if (type == AddressType.To)
            {
                m_to.Add(new EmailAddress(address));
            }
        }

        /// <summary>
        /// The file is read now, so a bad path throws here and the file is not held open until the send.
        /// </summary>
        public void AddAttachment(string path)
        {
            m_attachments.Add(new KeyValuePair<string, byte[]>(Path.GetFileName(path), File.ReadAllBytes(path)));
        }

        /// <summary>
        /// The same mail as a System.Net.Mail message; the caller disposes it.
        /// </summary>
        internal System.Net.Mail.MailMessage ToNetMailMessage()
        {
            Encoding encoding = Encoding.GetEncoding(Charset);
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            message.From = new MailAddress(From.Address);
            foreach (EmailAddress to in m_to)
            {
                message.To.Add(to.Address);
            }
            // A header is one line: line breaks in the subject are sent as spaces, as a folded header reads.
            message.Subject = Subject == null ? null : Subject.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            message.SubjectEncoding = encoding;
            message.Body = Body;
            message.BodyEncoding = encoding;
            message.IsBodyHtml = false;
            if (Notification)
            {
                message.Headers.Add("Disposition-Notification-To", From.Address);
            }
            int colon = SmtpConfig.X_MAILER_HEADER.IndexOf(':');
            message.Headers.Add(SmtpConfig.X_MAILER_HEADER.Substring(0, colon), SmtpConfig.X_MAILER_HEADER.Substring(colon + 1).Trim());
            foreach (KeyValuePair<string, byte[]> file in m_attachments)
            {
                message.Attachments.Add(new Attachment(new MemoryStream(file.Value), file.Key));
            }
            return message;
        }
    }
}
