namespace MailboxDownloader
{
    /// <summary>
    /// One Email Message as the Grid Shows It
    /// </summary>
    public class Message
    {
        #region Properties

        /// <summary>
        /// Taken from the IMAP envelope. MailService.Collect fills all five properties together.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Sender Display Name, else the Sender Address
        /// </summary>
        public string SenderName { get; set; }

        /// <summary>
        /// When the Server Received the Message, as Text
        /// </summary>
        public string ReceivedDateTimeStr { get; set; }

        /// <summary>
        /// True when the Message UID is in StringRegistry.DownloadedUids (Attachments Downloaded Before)
        /// </summary>
        public bool Downloaded { get; set; }

        /// <summary>
        /// server|port|ssl|user|password|uid, to Fetch the Message Again when Downloading
        /// </summary>
        public string Path { get; set; }

        #endregion
    }
}
