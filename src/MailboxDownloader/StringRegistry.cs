using System.Collections.Generic;

namespace MailboxDownloader
{
    /// <summary>
    /// Shared Values of the Current Search and Downloads
    /// </summary>
    public static class StringRegistry
    {
        #region Properties

        /// <summary>
        /// The Mailbox User Name, Names the Record Folder
        /// </summary>
        public static string UserName { get; set; } = "";

        /// <summary>
        /// UIDs of the Messages Whose Attachments Were Downloaded (Downloaded.txt)
        /// </summary>
        public static List<string> DownloadedUids { get; set; } = new List<string>();

        /// <summary>
        /// Names of the Record Files Found under the Saving Folder
        /// </summary>
        public static List<string> Names { get; set; } = new List<string>();

        #endregion
    }
}
