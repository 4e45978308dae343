/*
 * These xUnit tests drive the main window through its controls, found by name, against a local
 * IMAP server that the ImapServer fixture fills with three messages for one user. Each test gets a
 * new instance, so the constructor points both folder settings at a new temp directory and clears
 * the downloaded UID list, and Dispose closes the window and deletes that directory. A modal
 * dialog blocks the click that opens it, so WhenShown arms a timer before the click and acts on
 * the dialog from a tick. Search fills the criteria and clicks the button, and the assertions read
 * the grid's bound Message rows and the status text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailboxDownloader.Properties;
using Xunit;

namespace MailboxDownloader.Tests
{
    /// <summary>
    /// The Jobs of the Main Window, Driven through Its Controls as a User Would
    /// </summary>
    public class Form1Tests : IClassFixture<ImapServer>, IDisposable
    {
        #region Setup

        /// <summary>
        /// A random name under the temp path, so each test starts with empty folders that no other
        /// test shares.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private Form1 form;

        public Form1Tests()
        {
            // Settings are shared and persisted by Save, so they are reset here before any window
            // reads them.
            Settings.Default.SavePath = Path.Combine(dir, "records");
            Settings.Default.OutputPath = Path.Combine(dir, "output");
            Settings.Default.Save();
            StringRegistry.DownloadedUids = new List<string>(); // as in a new run of the program
        }

        public void Dispose()
        {
            form?.Close();
            form?.Dispose();
            // One recursive delete removes both the records and output folders; the Exists check
            // covers a test that never created the directory.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        private void Start()
        {
            // Closing the old window first lets a test open a new one, as the settings test does
            // to check that values survive a restart.
            form?.Close();
            form = new Form1();
            form.Show();
            // Pumps pending window messages so the form is fully shown before the test reads its
            // controls.
            Application.DoEvents();
        }

        private T Find<T>(Form owner, string name) where T : Control
        {
            // Find with searchAllChildren set to true also reaches nested controls; index 0 throws
            // when no control has that name, so the test fails at once.
            return (T)owner.Controls.Find(name, true)[0];
        }

        private T Find<T>(string name) where T : Control
        {
            return Find<T>(form, name);
        }

        private string Status
        {
            get { return Find<StatusStrip>("statusStrip1").Items["toolStripStatusLabel1"].Text; }
        }

        private DataGridView Grid
        {
            get { return Find<DataGridView>("dataGridView1"); }
        }

        private List<Message> Rows
        {
            // DataBoundItem is the object bound to each row, so the cast requires the grid to be
            // bound to Message objects; the list keeps the grid order.
            get { return Grid.Rows.Cast<DataGridViewRow>().Select(r => (Message)r.DataBoundItem).ToList(); }
        }

        /// <summary>
        /// Act on the modal dialog of type T once the form has opened it
        /// </summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, even inside a dialog's modal loop, so
            // every 50 ms it can check for the dialog while the opening click is still blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The Visible filter skips a form of that type that exists but is not yet showing.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible);
                if (dialog == null)
                    return;
                // Stopped before acting, so the action runs only once.
                timer.Stop();
                act(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// The defaults are the fixture's credentials, so only the failure tests pass another
        /// password or port; SSL is off because the fixture itself connects without it.
        /// </summary>
        private void Search(string range, string keywords = "", string by = "", string password = ImapServer.Password, string port = ImapServer.Port)
        {
            // The mail type is set first, so the server and port typed on the next lines win over
            // anything that choosing it fills in.
            Find<ComboBox>("cboImap").Text = "AOL Mail";
            Find<TextBox>("txtServer").Text = "127.0.0.1";
            Find<TextBox>("txtPort").Text = port;
            Find<CheckBox>("chkSsl").Checked = false;
            Find<TextBox>("txtUsername").Text = ImapServer.User;
            Find<TextBox>("txtPassword").Text = password;
            Find<ComboBox>("cboRange").Text = range;
            Find<TextBox>("txtKeywords").Text = keywords;
            Find<ComboBox>("cboKeyword").Text = by;
            Find<Button>("btnSearch").PerformClick();
        }

        private void Select(params int[] rows)
        {
            // Clears the selection first so that only the listed indexes are selected; Select(0,
            // 2) marks the first and third rows.
            Grid.ClearSelection();
            foreach (int row in rows)
                Grid.Rows[row].Selected = true;
        }

        #endregion


        #region Jobs

        [Fact]
        public void Start_ShowsTitleAndSavedCriteriaAndCreatesFolders()
        {
            // Both folders are left empty; the assertions below expect SavePath to fall back under
            // the user's Personal folder and both folders to exist after start.
            Settings.Default.SavePath = Settings.Default.OutputPath = "";
            Settings.Default.TimePeriod = "Last Year";
            Settings.Default.Keywords = "invoice";
            Settings.Default.By = "Subject";
            Settings.Default.Save();

            Start();

            // While unregistered, the title is the name, the assembly version and empty
            // parentheses, which the register test also checks with EndsWith.
            Assert.Equal("MailboxDownloader " + typeof(Form1).Assembly.GetName().Version + " ()", form.Text);
            Assert.Equal("Register", Find<Button>("btnRegister").Text);
            Assert.Equal(new[] { "Last Year", "invoice", "Subject" },
                new[] { Find<ComboBox>("cboRange").Text, Find<TextBox>("txtKeywords").Text, Find<ComboBox>("cboKeyword").Text });
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Assert.Equal(personal + "\\MailboxDownloader", Settings.Default.SavePath);
            Assert.True(Directory.Exists(Settings.Default.SavePath));
            Assert.True(Directory.Exists(Settings.Default.OutputPath));
        }

        [Fact]
        public void MailType_AolFillsServerAndPort()
        {
            Start();
            ComboBox imap = Find<ComboBox>("cboImap");

            // Choosing another entry first makes the second assignment a real change, so its
            // change handler runs even if that entry was already selected.
            imap.SelectedItem = "Yahoo Mail (use for Yahoo Mail and Outlook.com)";
            imap.SelectedItem = "AOL Mail";

            Assert.Equal("imap.aol.com", Find<TextBox>("txtServer").Text);
            Assert.Equal("993", Find<TextBox>("txtPort").Text);
        }

        [Fact]
        public void Settings_SavesBothFoldersAndShowsThemAfterRestart()
        {
            Start();
            // Armed before the click, because the click does not return until the dialog closes.
            WhenShown<SettingsForm>(d =>
            {
                Find<TextBox>(d, "txtSavePath").Text = Path.Combine(dir, "saved records");
                Find<TextBox>(d, "txtOutputPath").Text = Path.Combine(dir, "saved output");
                Find<Button>(d, "btnOk").PerformClick();
            });
            Find<Button>("btnSettings").PerformClick();

            // In-memory values that are never saved; the assertion expects the saved paths, so the
            // restarted window must not show these.
            Settings.Default.SavePath = Settings.Default.OutputPath = "not saved";
            Start();
            string[] shown = null;
            WhenShown<SettingsForm>(d =>
            {
                shown = new[] { Find<TextBox>(d, "txtSavePath").Text, Find<TextBox>(d, "txtOutputPath").Text };
                Find<Button>(d, "btnCancel").PerformClick();
            });
            Find<Button>("btnSettings").PerformClick();

            Assert.Equal(new[] { Path.Combine(dir, "saved records"), Path.Combine(dir, "saved output") }, shown);
        }

        [Fact]
        public void Register_KeyFailingTheCheckLeavesProgramUnregistered()
        {
            Start();
            WhenShown<InputDialog>(d =>
            {
                d.FirstInput = "Tester";
                // A key the form's check rejects; after it, the title, the stored licence fields
                // and the button text must all be unchanged.
                d.SecondInput = "ABCD1-EFGH2-XYZ";
                Find<Button>(d, "btnOk").PerformClick();
            });
            Find<Button>("btnRegister").PerformClick();

            Assert.EndsWith("()", form.Text);
            Assert.Equal("", Settings.Default.LicenseName);
            Assert.Equal("", Settings.Default.LicenseKey);
            Assert.Equal("Register", Find<Button>("btnRegister").Text);
        }

        [Fact]
        public void Search_All_ListsEveryMessageWithSenderDateAndCount()
        {
            Start();
            Search("All");

            // Rows come in the order the fixture appended them; the second sender shows its
            // address because that message has an empty display name.
            Assert.Equal(new[] { "Invoice March", "Holiday photos", "Old report" }, Rows.Select(m => m.Subject));
            Assert.Equal(new[] { "Bob Sender", "carol@example.com", "Dave" }, Rows.Select(m => m.SenderName));
            // The third message was appended with a date 60 days back, and the grid shows the
            // local received time as yyyy-MM-dd HH:mm.
            Assert.StartsWith(DateTime.Now.AddDays(-60).ToString("yyyy-MM-dd"), Rows[2].ReceivedDateTimeStr);
            Assert.Equal("Idle...3 Email Messages Found Matching the Criteria", Status);
            Assert.True(Find<Button>("btnDownload").Enabled);
        }

        [Fact]
        public void Search_Last30Days_LeavesOutOlderMessage()
        {
            Start();
            Search("Last 30 Days");

            // Only the 60-day-old message falls outside the last 30 days.
            Assert.Equal(new[] { "Invoice March", "Holiday photos" }, Rows.Select(m => m.Subject));
        }

        [Theory]
        [InlineData("Subject", "invoice", "Invoice March")]
        [InlineData("Sender", "carol", "Holiday photos")]
        [InlineData("Body", "quarterly", "Old report")]
        public void Search_Keywords_FindOnlyTheMatchingMessage(string by, string keywords, string subject)
        {
            Start();
            Search("All", keywords, by);

            Assert.Equal(new[] { subject }, Rows.Select(m => m.Subject));
        }

        [Theory]
        [InlineData("wrong", ImapServer.Port, "Login failed.")]
        [InlineData(ImapServer.Password, "1", "Connection failed.")]
        public void Search_Failures_ShowInStatusLine(string password, string port, string status)
        {
            Start();
            Search("All", password: password, port: port);

            Assert.Equal(status, Status);
            Assert.Empty(Rows);
        }

        [Fact]
        public void Download_TwoSelected_SavesAttachmentsAndNextSearchShowsThemDownloaded()
        {
            Start();
            Search("All");
            // Path is server|port|ssl|user|password|uid, so field 5 is the UID.
            string[] uids = Rows.Select(m => m.Path.Split('|')[5]).ToArray();
            // Rows 0 and 2 carry invoice.txt and report.txt; row 1 is left unselected to check
            // that photos.txt is not written.
            Select(0, 2);

            Find<Button>("btnDownload").PerformClick();

            Assert.Equal("Downloads have been finished.", Status);
            Assert.Equal("contents of invoice.txt", File.ReadAllText(Path.Combine(dir, "output", "invoice.txt")));
            Assert.Equal("contents of report.txt", File.ReadAllText(Path.Combine(dir, "output", "report.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "output", "photos.txt")));

            Search("All");

            // The second search marks exactly the two downloaded messages, because Collect looks
            // up each UID in the downloaded list.
            Assert.Equal(new[] { true, false, true }, Rows.Select(m => m.Downloaded));
            // The record is SavePath\alice\Downloaded.txt with one UID per line; the lines are
            // sorted so that their order does not matter.
            Assert.Equal(new[] { uids[0], uids[2] }, File.ReadAllLines(Settings.Default.SavePath + "\\alice\\Downloaded.txt").OrderBy(u => u));

            Find<TextBox>("txtUsername").Text = "bob"; // a new user starts with an empty record
            // Clicks the button directly, so that only the user name changes; a user with no
            // record is expected to get an empty record file.
            Find<Button>("btnSearch").PerformClick();

            Assert.Empty(File.ReadAllLines(Settings.Default.SavePath + "\\bob\\Downloaded.txt"));
        }

        [Fact]
        public void Download_AbortPausesBetweenMessagesUntilResume()
        {
            Start();
            Search("All");
            Select(0, 1);
            Button abort = Find<Button>("btnAbort");
            string output = Path.Combine(dir, "output");
            int filesWhilePaused = -1;

            // The ticks can run only while the download pumps messages. The first tick that sees
            // message 1 of 2 clicks Abort. Once the status reports the abort, the timer counts the
            // files and clicks again to resume.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 10 };
            timer.Tick += (s, e) =>
            {
                if (Status == "Downloading attachments 1 of 2" && abort.Text == "Abort!")
                    abort.PerformClick();
                else if (Status.Contains("aborted"))
                {
                    timer.Stop();
                    filesWhilePaused = Directory.GetFiles(output).Length;
                    abort.PerformClick();
                }
            };
            timer.Start();
            Thread.Sleep(50);

            Find<Button>("btnDownload").PerformClick();

            // One file while paused shows that the pause came after the first message and before
            // the second.
            Assert.Equal(1, filesWhilePaused);
            Assert.Equal(2, Directory.GetFiles(output).Length);
            // After resuming, the button text is back to Abort!.
            Assert.Equal("Abort!", abort.Text);
        }

        #endregion
    }
}
