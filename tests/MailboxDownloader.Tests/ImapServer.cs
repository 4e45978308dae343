/*
 * An xUnit class fixture that starts a local IMAP server through a shell script, on a fixed port,
 * before the class's tests run and stops it afterwards. After starting it, it logs in as the test
 * user and appends three messages, each with one small text attachment, to the INBOX. The tests'
 * Search helper uses the same constants to reach it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;

namespace MailboxDownloader.Tests
{
    /// <summary>
    /// Starts the IMAP stand-in (stubs/imap-server.sh) on a port of its own, with three messages in the user's INBOX
    /// </summary>
    public class ImapServer : IDisposable
    {
        /// <summary>
        /// Kept as strings because the tests type them into text boxes; Port is parsed here for the
        /// client.
        /// </summary>
        public const string Port = "10144", User = "alice", Password = "secret";

        public ImapServer()
        {
            Run("start");

            using (ImapClient client = new ImapClient())
            {
                client.Connect("127.0.0.1", int.Parse(Port), false);
                client.Authenticate(User, Password);
                Append(client, "Invoice March", "Bob Sender", "bob@example.com", "Please find the invoice attached.", "invoice.txt", DateTimeOffset.Now);
                // An empty display name, so the grid falls back to the sender address.
                Append(client, "Holiday photos", "", "carol@example.com", "Pictures from the beach.", "photos.txt", DateTimeOffset.Now);
                // Dated 60 days back so that a 30-day range leaves it out.
                Append(client, "Old report", "Dave", "dave@example.com", "The quarterly numbers.", "report.txt", DateTimeOffset.Now.AddDays(-60));
                client.Disconnect(true);
            }
        }

        public void Dispose()
        {
            Run("stop");
        }

        private static void Append(ImapClient client, string subject, string name, string address, string body, string file, DateTimeOffset received)
        {
            BodyBuilder builder = new BodyBuilder { TextBody = body };
            // The attachment body is "contents of " plus the file name, which the download test
            // compares.
            builder.Attachments.Add(file, Encoding.UTF8.GetBytes("contents of " + file));

            MimeMessage message = new MimeMessage();
            message.From.Add(new MailboxAddress(name, address));
            message.To.Add(new MailboxAddress("", "alice@example.com"));
            message.Subject = subject;
            message.Body = builder.ToMessageBody();

            // The date passed to Append becomes the message's internal date, which Collect shows
            // as the received time and date searches compare against.
            client.Inbox.Append(message, MessageFlags.None, received);
        }

        private static void Run(string command)
        {
            string dir = Path.GetDirectoryName(typeof(ImapServer).Assembly.Location);
            // Walks up from the assembly folder to the first folder that holds the script; past
            // the root, GetDirectoryName returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "imap-server.sh")))
                dir = Path.GetDirectoryName(dir);

            ProcessStartInfo psi = new ProcessStartInfo("bash", "stubs/imap-server.sh " + command) { WorkingDirectory = dir, UseShellExecute = false };
            psi.EnvironmentVariables["IMAP_PORT"] = Port;
            // The port and a fixed data folder under temp reach the script through environment
            // variables.
            psi.EnvironmentVariables["IMAP_DIR"] = Path.Combine(Path.GetTempPath(), "mailboxdownloader-imap-tests");

            using (Process process = Process.Start(psi))
            {
                process.WaitForExit();
                // A non-zero exit throws from the fixture, so the class's tests fail instead of
                // running without a server.
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("stubs/imap-server.sh " + command + " failed");
            }
        }
    }
}
