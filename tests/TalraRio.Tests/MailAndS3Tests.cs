/*
 * Sends mail through MailClient to a local SMTP server that saves each message as a file in a
 * maildir. The test finds its message by a unique subject and checks the headers and body. A
 * second test expects SmtpException when nothing listens. The S3 test creates its bucket, uploads
 * a temp file under a unique prefix with AWSTransfer, and checks lookup by key and listing by
 * prefix.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Amazon;
using Amazon.S3;
using TalraRio.Helpers;
using Xunit;

namespace TalraRio.Tests
{
    /// <summary>
    /// MailClient against aiosmtpd on 127.0.0.1 (TALRARIO_SMTP_PORT, default 8025), which keeps
    /// each message in a maildir (TALRARIO_MAILDIR); AWSTransfer against moto_server, which
    /// AWS_ENDPOINT_URL_S3 points AWSSDK.S3 at.
    /// </summary>
    public class MailAndS3Tests
    {
        private static int SmtpPort
        {
            // A value that is not a number makes int.Parse throw.
            get { return int.Parse(Environment.GetEnvironmentVariable("TALRARIO_SMTP_PORT") ?? "8025"); }
        }

        [Fact]
        public void MessageSentArrivesInTheMaildir()
        {
            // The unique subject lets the test pick its own message among files left by earlier
            // runs.
            string subject = "Sync report " + Guid.NewGuid().ToString("N");
            MailClient mail = new MailClient("sync", "secret", "127.0.0.1", SmtpPort, false);

            Assert.True(mail.SendMessage("host@example.com", "office@example.com", subject, "3 inspections merged."));

            string maildir = Environment.GetEnvironmentVariable("TALRARIO_MAILDIR") ?? "/tmp/maildir";
            // Single throws if no file, or more than one file, holds the subject.
            string message = Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).Single(m => m.Contains(subject));
            // CRLF is turned into LF first, and headers end at the first blank line. The limit of
            // 2 keeps any later blank lines inside the body.
            string[] parts = message.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            string body = parts[1].Trim();
            // The body is decoded only when the headers say it was sent as base64.
            if (parts[0].IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase) >= 0)
                body = Encoding.UTF8.GetString(Convert.FromBase64String(body));
            Assert.Contains("From: host@example.com", parts[0]);
            Assert.Contains("To: office@example.com", parts[0]);
            Assert.Contains("Subject: " + subject, parts[0]);
            Assert.Equal("3 inspections merged.", body.Trim());
        }

        [Fact]
        public void SendingWhereNothingListensThrows()
        {
            // Port 1 is expected to refuse the connection.
            MailClient mail = new MailClient("sync", "secret", "127.0.0.1", 1, false);

            Assert.Throws<SmtpException>(() => mail.SendMessage("host@example.com", "office@example.com", "s", "b"));
        }

        [Fact]
        public void UploadedFileExistsAndIsListedByItsPrefix()
        {
            // The library never creates its bucket.
            using (AmazonS3Client s3 = new AmazonS3Client("test", "test", RegionEndpoint.USEast1))
            {
                s3.PutBucket("almetromedia");
            }
            // The unique prefix keeps this run's listing apart from keys left by earlier runs.
            string prefix = "insp-" + Guid.NewGuid().ToString("N") + "/";
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "snapshot");
            AWSTransfer transfer = new AWSTransfer();

            transfer.UploadFile(file, prefix + "A1/snap.jpg");

            Assert.True(transfer.FileExists(prefix + "A1/snap.jpg"));
            Assert.False(transfer.FileExists(prefix + "A1/none.jpg"));
            Assert.Equal(new[] { prefix + "A1/snap.jpg" }, transfer.GetFileList(prefix));
            // Only an A1 key was uploaded, so the prefix ending in B matches nothing.
            Assert.Empty(transfer.GetFileList(prefix + "B"));
            File.Delete(file);
        }
    }
}
