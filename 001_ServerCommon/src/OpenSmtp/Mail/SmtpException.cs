using System;

namespace OpenSmtp.Mail
{
#pragma warning disable 0719
    /// <summary>
    /// Summary description for SmtpException.
    /// </summary>
    public class SmtpException : ApplicationException
    {
        #region Constructors

        public SmtpException(string message)
            :
        base(message)
        {
        }

        /// <summary>
        /// Keeps the lower-level failure as the inner exception, so its cause stays available.
        /// </summary>
        public SmtpException(string message, Exception inner)
            :
        base(message, inner)
        {
        }

        #endregion
    }

}
#pragma warning restore 0719
