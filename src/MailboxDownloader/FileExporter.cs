using System.IO;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;

namespace MailboxDownloader
{
    /// <summary>
    /// Saves the Attachments of a Message into the Output Folder
    /// </summary>
    public static class FileExporter
    {
        #region Downloading

        /// <summary>
        /// Fetch the INBOX Message by UID and Save Its Attachments, then Record Its UID
        /// </summary>
        public static bool DownloadAttachments(string server, string port, string ssl, string user, string password, string uid)
        {
            using (ImapClient client = new ImapClient())
            {
                client.Connect(server, int.Parse(port), bool.Parse(ssl));
                client.Authenticate(user, password);
                client.Inbox.Open(FolderAccess.ReadOnly);

                MimeMessage message = client.Inbox.GetMessage(new UniqueId(uint.Parse(uid)));
                foreach (MimePart part in message.Attachments.OfType<MimePart>())
                {
                    // Path.GetFileName keeps only the last segment of the attachment name, so
                    // every file lands directly in OutputPath. File.Create overwrites a file of
                    // the same name, and a part with no file name makes Path.Combine throw.
                    using (FileStream fs = File.Create(Path.Combine(Properties.Settings.Default.OutputPath, Path.GetFileName(part.FileName))))
                        part.Content.DecodeTo(fs);
                }

                // The UID is recorded only after every part is saved, so a throw above leaves it
                // unrecorded. The Contains check keeps the list free of duplicates.
                if (!StringRegistry.DownloadedUids.Contains(uid))
                    StringRegistry.DownloadedUids.Add(uid);

                client.Disconnect(true);
                // Returns true whenever it gets here. Failures reach the caller as exceptions, and
                // the using block still disposes the client.
                return true;
            }
        }

        #endregion
    }
}
