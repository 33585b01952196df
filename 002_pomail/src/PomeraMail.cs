/*
 * Holds one loaded mail's subject line and body text.
 */
using System.Net.Mail;

namespace pomail
{
    public class PomeraMail{
        public string Subject = "";
        public string Body = "";
    }
}
