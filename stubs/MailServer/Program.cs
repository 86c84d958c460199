// Stand-in for the support mail server that the client's suggestion and system-info reports go to:
// netDumbster listening on 127.0.0.1, printing the sender, recipients, subject, text and attachment names of each mail.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MimeKit;
using netDumbster.smtp;

namespace MailServer
{
    public static class Program
    {
        // Usage: MailServer [--port 2525] (the port of MailServerPort in the client's gamesetting.xml)
        public static int Main(string[] args)
        {
            int port = 2525;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }
            Console.OutputEncoding = Encoding.UTF8;

            SimpleSmtpServer server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(port).Build();
            server.MessageReceived += (sender, e) => Console.WriteLine(Describe(e.Message));
            Console.WriteLine("MailServer on 127.0.0.1:{0}. Ctrl+C stops.", port);

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.Wait();
            server.Stop();
            return 0;
        }

        static string Describe(SmtpMessage mail)
        {
            MimeMessage message = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(mail.Data)));
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Mail from " + mail.FromAddress + " to " + string.Join(", ", mail.ToAddresses.Select(a => a.Address)));
            sb.AppendLine("  Subject: " + message.Subject);
            sb.AppendLine("  Text: " + (message.TextBody ?? "").Trim().Replace("\n", "\n        "));
            foreach (MimeEntity attachment in message.Attachments)
            {
                MimePart part = attachment as MimePart;
                long size = 0;
                if (part != null)
                {
                    MemoryStream content = new MemoryStream();
                    part.Content.DecodeTo(content);
                    size = content.Length;
                }
                sb.AppendLine("  Attachment: " + (part != null ? part.FileName : attachment.ContentType.Name) + " (" + size + " bytes)");
            }
            return sb.ToString();
        }
    }
}
