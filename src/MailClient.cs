/*
 * Sends email over SMTP using the server, port, credentials and SSL setting given to the
 * constructor, with a new SmtpClient for each message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;

namespace TalraRio
{
    public class MailClient
    {
        #region Properties
        public string Username { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public bool UseSSL { get; set; }
        #endregion

        #region Constructors
        public MailClient(string userName, string password, string server, int port, bool useSSL)
        {
            Username = userName;
            Password = password;
            Server = server;
            Port = port;
            UseSSL = useSSL;
        }
        #endregion

        #region Send

        /// <summary>
        /// Send a message via email
        /// </summary>
        /// <param name="from">Message from</param>
        /// <param name="to">List of emails to send a message to</param>
        /// <param name="subject">Message subject</param>
        /// <param name="body">Message body</param>
        public bool SendMessage(string from, string to, string subject, string body)
        {
            try
            {
                // MailMessage's to argument accepts a comma-separated address list; both message
                // and client are disposed once Send returns or throws.
                using (MailMessage message = new MailMessage(from, to, subject, body))
                {
                    using (SmtpClient client = new SmtpClient(Server, Port))
                    {
                        message.BodyEncoding = Encoding.UTF8;
                        // Turned off so the stored Username and Password are sent rather than the
                        // process's Windows credentials.
                        client.UseDefaultCredentials = false;
                        client.Credentials = new NetworkCredential(Username, Password);
                        client.EnableSsl = UseSSL;
                        // Timeout is in milliseconds: 10000 gives ten seconds before Send throws.
                        client.Timeout = 10000;
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.Send(message);
                    }
                }

                // Reached only after a successful send; every failure rethrows, so this method
                // never returns false.
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
