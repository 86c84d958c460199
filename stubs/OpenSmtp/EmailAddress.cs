// Replacement for the OpenSmtp.net mail library: an e-mail address.
namespace OpenSmtp.Mail
{
    public class EmailAddress
    {
        private string m_address;

        public EmailAddress(string address)
        {
            m_address = address;
        }

        public string Address
        {
            get { return m_address; }
        }
    }
}
