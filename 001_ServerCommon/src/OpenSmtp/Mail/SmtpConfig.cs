using System;
using System.IO;

namespace OpenSmtp.Mail
{
#pragma warning disable 1591

    /// <summary>
    /// Holds only static settings; the private constructor keeps it from being instantiated.
    /// </summary>
    public class SmtpConfig
    {
        private SmtpConfig() { }
        public static string SmtpHost = "localhost";
        public static int SmtpPort = 25;
        public static bool LogToText = false;
        public static string LogPath = "../logs/SmtpLog.txt";
        /// <summary>
        /// 1024 * 1024 = 1,048,576.
        /// </summary>
        public static long LogMaxSize = 1024 * 1024;
        public static string TempPath = Path.GetTempPath();
        public static bool VerifyAddresses = false;

        public static readonly string Version = @"OpenSmtp.net version 01.11.0";

        /// <summary>
        /// Internal only, not configurable by callers.
        /// </summary>
        internal static string X_MAILER_HEADER = "X-Mailer: " + "OpenSmtp.net";
    }

#pragma warning restore 1591
}
