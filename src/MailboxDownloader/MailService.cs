using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;

namespace MailboxDownloader
{
    /// <summary>
    /// Searches the INBOX of an IMAP Mailbox
    /// </summary>
    public static class MailService
    {
        #region Global Objects

        /// <summary>
        /// Shared by every call and null until Connect. Login then returns false because its catch
        /// takes the exception, while Collect throws.
        /// </summary>
        private static ImapClient client;

        /// <summary>
        /// Kept as text only to build Message.Path. port and ssl hold the ToString forms, such as
        /// "993" and "True".
        /// </summary>
        private static string server, port, ssl, user, password;

        #endregion


        #region Connection

        /// <summary>
        /// Connect to the IMAP Server, False when It Fails
        /// </summary>
        public static bool Connect(string host, int portNumber, bool useSsl)
        {
            // Any earlier connection is closed first, so only one client exists at a time.
            Logout();

            // Stored before the attempt, so they hold the new values even when the connection
            // fails.
            server = host;
            port = portNumber.ToString();
            ssl = useSsl.ToString();

            try
            {
                // If Connect throws, client stays a non-null, unconnected instance that the next
                // Logout disposes.
                client = new ImapClient();
                client.Connect(host, portNumber, useSsl);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Log In and Open the INBOX, False when It Fails
        /// </summary>
        public static bool Login(string username, string pass)
        {
            // Stored before Authenticate, so they are kept even when the login fails.
            user = username;
            password = pass;

            try
            {
                client.Authenticate(username, pass);
                // Read-only, so searching and fetching never change message flags in the INBOX.
                client.Inbox.Open(FolderAccess.ReadOnly);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Log Out and Disconnect (Harmless when Called Again)
        /// </summary>
        public static void Logout()
        {
            if (client == null)
                return;

            try
            {
                // Disconnect(true) sends LOGOUT first. It is skipped on a dropped connection so
                // disposal still runs.
                if (client.IsConnected)
                    client.Disconnect(true);
            }
            finally
            {
                // Runs even when Disconnect throws, so client is always reset to null; the
                // exception still propagates.
                client.Dispose();
                client = null;
            }
        }

        #endregion


        #region Searching

        /// <summary>
        /// All Messages of the INBOX
        /// </summary>
        public static List<Message> CollectAllMessages(ToolStripStatusLabel status)
        {
            return Collect(status, SearchQuery.All);
        }

        /// <summary>
        /// Messages Received on or after the Day (dd-MM-yyyy)
        /// </summary>
        public static List<Message> CollectMessages(ToolStripStatusLabel status, string since)
        {
            return Collect(status, Since(since));
        }

        /// <summary>
        /// Messages Received on or after the Day (dd-MM-yyyy) with the Keywords in Their Subject, Sender or Body
        /// </summary>
        public static List<Message> CollectMessagesWith(ToolStripStatusLabel status, string since, string keywords, string by)
        {
            SearchQuery match;
            switch (by)
            {
                case "Subject":
                    match = SearchQuery.SubjectContains(keywords);
                    break;
                case "Sender":
                    match = SearchQuery.FromContains(keywords);
                    break;
                // Any other value, including "" or "Body", searches the message body.
                default:
                    match = SearchQuery.BodyContains(keywords);
                    break;
            }

            return Collect(status, Since(since).And(match));
        }

        /// <summary>
        /// IMAP SINCE for a Day Given as dd-MM-yyyy
        /// </summary>
        private static SearchQuery Since(string since)
        {
            // ParseExact throws FormatException for any other shape, such as a one-digit day. IMAP
            // SINCE compares dates only, so messages from that day itself are included.
            return SearchQuery.DeliveredAfter(DateTime.ParseExact(since, "dd-MM-yyyy", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Run the Search and Read the Found Messages into the Grid List
        /// </summary>
        private static List<Message> Collect(ToolStripStatusLabel status, SearchQuery query)
        {
            List<Message> messages = new List<Message>();

            // UIDs rather than sequence numbers, so the uid in Path still names the same message
            // in a later session.
            IList<UniqueId> uids = client.Inbox.Search(query);
            // InternalDate must be requested because the loop reads InternalDate.Value, which
            // would otherwise throw.
            IList<IMessageSummary> summaries = client.Inbox.Fetch(uids, MessageSummaryItems.UniqueId | MessageSummaryItems.Envelope | MessageSummaryItems.InternalDate);

            foreach (IMessageSummary summary in summaries)
            {
                // Count + 1 gives the 1-based position, as in "Reading message 1 of 3...".
                status.Text = "Reading message " + (messages.Count + 1) + " of " + summaries.Count + "...";
                // Repaints the status label during the loop on the UI thread, and also lets other
                // queued UI events run mid-loop.
                Application.DoEvents();

                // From may be empty; sender is then null and SenderName becomes "".
                MimeKit.MailboxAddress sender = summary.Envelope.From.Mailboxes.FirstOrDefault();
                string uid = summary.UniqueId.Id.ToString();

                // A sender with an empty display name shows the address. The uid is compared as
                // decimal text, and it sits at index 5 of the six '|'-joined Path fields.
                messages.Add(new Message
                {
                    Subject = summary.Envelope.Subject,
                    SenderName = sender == null ? "" : (String.IsNullOrEmpty(sender.Name) ? sender.Address : sender.Name),
                    ReceivedDateTimeStr = summary.InternalDate.Value.LocalDateTime.ToString("yyyy-MM-dd HH:mm"),
                    Downloaded = StringRegistry.DownloadedUids.Contains(uid),
                    Path = String.Join("|", server, port, ssl, user, password, uid)
                });
            }

            return messages;
        }

        #endregion
    }
}
