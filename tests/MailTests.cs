using System;
using System.IO;
using System.Linq;
using System.Net;
using netDumbster.smtp;
using Xunit;

// MailSender (settings' suggestion and system-info mails) through the OpenSmtp replacement to netDumbster on 127.0.0.1.
public class MailTests : IDisposable
{
    /// <summary>
    /// Loopback and a random port, so concurrent runs do not collide.
    /// </summary>
    readonly SimpleSmtpServer m_server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "mailtests-" + Guid.NewGuid().ToString("N"));

    public MailTests()
    {
        Directory.CreateDirectory(m_dir);
    }

    public void Dispose()
    {
        m_server.Stop();
        Directory.Delete(m_dir, true);
    }

    MailSender Sender()
    {
        // The port comes from this server, so mail reaches this instance only.
        return new MailSender { SmtpServer = "127.0.0.1", SmtpServerPort = m_server.Configuration.Port };
    }

    [Fact]
    public void SendMailByOpenSmtp_SendsTheMailWithTheLogAttached()
    {
        string log = Path.Combine(m_dir, "five-20240101-120000.log");
        File.WriteAllText(log, "[12:00:00] LogModule Start Work\n");

        Sender().SendMailByOpenSmtp("[Suggestion][Client][127.0.0.1][1.0][more maps]", "more maps please", new[] { log });

        SmtpMessage mail = Assert.Single(m_server.ReceivedEmail);
        Assert.Equal("[Suggestion][Client][127.0.0.1][1.0][more maps]", mail.Subject);
        // The recipient is set by MailSender, not passed by the caller.
        Assert.Equal("support@mail.example", Assert.Single(mail.ToAddresses).Address);
        Assert.Contains(mail.MessageParts, p => p.BodyData.Contains("more maps please"));
        // The attachment is matched by its file name in the part header and its content in the
        // body.
        Assert.Contains(mail.MessageParts, p => p.HeaderData.Contains("five-20240101-120000.log") && p.BodyData.Contains("LogModule Start Work"));
    }

    [Fact]
    public void SendMailByOpenSmtp_WithAMissingAttachment_SendsNothingAndDoesNotThrow()
    {
        // A missing attachment drops the whole mail, without an exception.
        Sender().SendMailByOpenSmtp("subject", "body", new[] { Path.Combine(m_dir, "missing.log") });

        Assert.Equal(0, m_server.ReceivedEmailCount);
    }
}
