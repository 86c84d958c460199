/*
 * Sends a plain-text mail with optional file attachments, through either the System.Net.Mail
 * SmtpClient or the OpenSmtp library. The server, port, account and addresses come from the
 * instance's properties. Both paths log any exception and swallow it, so a caller learns of a
 * failure only from the log. Send pauses the game's log module while it runs and resumes it in a
 * finally block.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

public class MailSender
{
    // Configuration
    private string m_smtpServer = "smtp.163.com";
    /// <summary>
    /// -1 means no port is set, and each client keeps its own default port.
    /// </summary>
    private int m_smtpServerPort = -1;
    private string m_userName = "support@mail.example";
    private string m_password = "YOUR_SMTP_PASSWORD";
    private string m_fromAddress = "support@mail.example";
    private string m_toAddress = "support@mail.example";
    private string m_subject;
    private string m_body;

    public string SmtpServer
    {
        get { return m_smtpServer; }
        set { m_smtpServer = value; }
    }

    public int SmtpServerPort
    {
        get { return m_smtpServerPort; }
        set { m_smtpServerPort = value; }
    }

    public string UserName
    {
        get { return m_userName; }
        set { m_userName = value; }
    }

    public string Password
    {
        get { return m_password; }
        set { m_password = value; }
    }

    public string FromAddress
    {
        get { return m_fromAddress; }
        set { m_fromAddress = value; }
    }

    public string ToAddress
    {
        get { return m_toAddress; }
        set { m_toAddress = value; }
    }

    public string Subject
    {
        get { return m_subject; }
        set { m_subject = value; }
    }

    public string Body
    {
        get { return m_body; }
        set { m_body = value; }
    }

    public void Send(string subject, string body, string[] attachmentPaths)
    {
        LogModule logModule = Singleton<GameApp>.getSingleton().LogModule;

        SmtpClient smtpClient = new SmtpClient();
        MailMessage mailMessage = new MailMessage();

        try
        {
            // Paused here and resumed in finally, so logging comes back on even when building or
            // sending the message throws.
            logModule.PauseLog("Send mail");

            MailAddress fromAddress = new MailAddress(FromAddress);
            MailAddress toAddress = new MailAddress(ToAddress, null);

            mailMessage.From = fromAddress;
            mailMessage.To.Add(ToAddress);
            mailMessage.Subject = subject;
            mailMessage.IsBodyHtml = false;
            mailMessage.Body = body;
            mailMessage.BodyEncoding = Encoding.UTF8;
            mailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;

            if (null != attachmentPaths)
            {
                foreach (var attachmentPath in attachmentPaths)
                {
                    // Each path must name a readable file; a bad path throws here, which skips the
                    // send and lands in the catch.
                    Attachment attachment = new Attachment(attachmentPath);
                    mailMessage.Attachments.Add(attachment);
                }
            }

            NetworkCredential mailAuthentication = new NetworkCredential();

            mailAuthentication.UserName = UserName;
            mailAuthentication.Password = Password;

            smtpClient.EnableSsl = true;
            // Credentials is assigned after this line, so the client ends up with the explicit
            // user name and password built above rather than the default ones.
            smtpClient.UseDefaultCredentials = true;

            if (SmtpServerPort != -1)
            {
                smtpClient.Port = SmtpServerPort;
            }

            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Credentials = mailAuthentication;
            smtpClient.Host = SmtpServer;

            smtpClient.Send(mailMessage);
        }
        catch (System.Exception e)
        {
            // The error is only logged; Send returns normally either way.
            LogUtil.Exception(e, null);
        }
        finally
        {
            // Disposing the attachments closes the files they opened, so those files can be moved
            // or deleted afterward.
            mailMessage.Attachments.Dispose();
            mailMessage.Dispose();
            mailMessage = null;
            smtpClient = null;
            logModule.ResumeLog("Send mail");
        }
    }

    public void SendMailByOpenSmtp(string subject, string body, string[] attachmentPaths)
    {
        try
        {
            OpenSmtp.Mail.Smtp s = new OpenSmtp.Mail.Smtp();

            var m = new OpenSmtp.Mail.MailMessage();

            m.Charset = "UTF-8";
            m.From = new OpenSmtp.Mail.EmailAddress(FromAddress);
            m.Subject = subject;
            m.Body = body;
            m.AddRecipient(ToAddress, OpenSmtp.Mail.AddressType.To);

            // Delivery notification is off here, unlike Send, which asks for notice on success.
            m.Notification = false;

            if (null != attachmentPaths)
            {
                foreach (var attachmentPath in attachmentPaths)
                {
                    LogUtil.Info("  AddAttachment path = " + attachmentPath);
                    m.AddAttachment(attachmentPath);
                }
            }

            s.Username = UserName;
            s.Password = Password;
            s.Host = SmtpServer;

            s.SendTimeout = 0;

            // Same -1 rule as in Send: the library keeps its own port unless one was set.
            if (SmtpServerPort != -1)
            {
                s.Port = SmtpServerPort;
            }

            s.SendMail(m);
        }
        catch (System.Exception e)
        {
            // As in Send, a failure is logged and not rethrown; this path does not pause the log
            // module.
            LogUtil.Exception(e, null);
        }
    }
}
