/*
 * Lets a user search a mailbox for messages, list them in a grid and save the attachments of the
 * selected rows. Search validates the inputs and loads the per-user record file into
 * StringRegistry. It then connects and logs in through MailService, fetches messages from a start
 * date that depends on the time range, binds them to the grid, logs out and writes the record file
 * back. Download splits each selected row's Path into six parts for FileExporter and can be paused
 * with the Abort button. Search fields, folders and the license fields are kept in
 * Properties.Settings.Default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Reflection;

namespace MailboxDownloader
{
    /// <summary>
    /// Main window; every handler runs on the UI thread and relies on Application.DoEvents to
    /// repaint the status label and to process clicks during long loops.
    /// </summary>
    public class Form1 : Form
    {
        #region Global Objects

        /// <summary>
        /// Pause flag flipped by btnAbort_Click and read by the download loops, which spin until it
        /// is false again.
        /// </summary>
        private bool abortNow; 

        /// <summary>
        /// Grid source for search results; btnSearch_Click replaces this reference with the list
        /// MailService returns, so the grid must be rebound afterwards.
        /// </summary>
        private List<Message> messages = new List<Message>();
        /// <summary>
        /// Source for DataGridView2_Setup; btnSearch_Click clears it and its count is part of the
        /// test that enables Download.
        /// </summary>
        private List<Message> downloaded = new List<Message>();

        /// <summary>
        /// Fallback for SavePath, applied in Form1_Load when the setting is empty; it sits under
        /// the user's Personal (Documents) folder.
        /// </summary>
        private string defaultSavingFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\MailboxDownloader";
        /// <summary>
        /// Fallback for OutputPath, applied and created in Form1_Load the same way as the saving
        /// folder.
        /// </summary>
        private string defaultOutputFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\MailboxDownloader Output";

        #endregion


        #region Form1 Controls

        /// <summary>
        /// Designer component container, disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpMailbox;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.ComboBox cboImap;
        private System.Windows.Forms.Label lblImap;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.ComboBox cboRange;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.Label lblKeywords;
        private System.Windows.Forms.Label lblPaidHint;
        private System.Windows.Forms.ComboBox cboKeyword;
        private System.Windows.Forms.Label lblBy;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.CheckBox chkSsl;
        private System.Windows.Forms.LinkLabel lnkOngoing;
        private System.Windows.Forms.Button btnRegister;

        #endregion


        #region Form1 Constructor

        /// <summary>
        /// The order matters: InitializeComponent must create the controls before TitleRegistration
        /// touches btnRegister and before the grid event is hooked.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            TitleRegistration();
            // Hooked here in code rather than in InitializeComponent; it colours the Attachments
            // column on every paint.
            dataGridView1.CellFormatting += this.DataGridView1_CellFormatting;
        }

        #endregion


        #region Extra Methods

        /// <summary>
        /// Set DataGridView1 Initial Setup (Columns)
        /// </summary>
        private void DataGridView1_Setup()
        {
            // Any exception, such as a missing column name making Columns[...] return null, is
            // swallowed and leaves the remaining columns unstyled.
            try
            {
                // A plain List does not notify the grid of changes, so binding again after
                // messages is replaced is the only way the new rows appear.
                dataGridView1.DataSource = messages;
                dataGridView1.AutoGenerateColumns = true;
                
                foreach(DataGridViewColumn dgvc in dataGridView1.Columns)
                    dgvc.Visible = dgvc.DataPropertyName == "Subject" || dgvc.DataPropertyName == "SenderName" ||
                        dgvc.DataPropertyName == "ReceivedDateTimeStr" || dgvc.DataPropertyName == "Path" ||
                        dgvc.DataPropertyName == "Downloaded";
               
                // The Path column carries the pipe-separated download key that btnDownload_Click
                // reads; here it is shown first with an empty header.
                dataGridView1.Columns["Path"].HeaderText = "";
                dataGridView1.Columns["Path"].Width = 60;
                dataGridView1.Columns["Path"].DisplayIndex = 0;
                dataGridView1.Columns["Path"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Path"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Path"].DefaultCellStyle.BackColor = System.Drawing.Color.White;

                // DisplayIndex values 0 to 4 fix the column order regardless of the order of the
                // Message properties.
                dataGridView1.Columns["SenderName"].HeaderText = "SenderName";
                dataGridView1.Columns["SenderName"].Width = 140;
                dataGridView1.Columns["SenderName"].DisplayIndex = 1;
                dataGridView1.Columns["SenderName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView1.Columns["SenderName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["SenderName"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;
                
                dataGridView1.Columns["ReceivedDateTimeStr"].HeaderText = "Received";
                dataGridView1.Columns["ReceivedDateTimeStr"].Width = 120;
                dataGridView1.Columns["ReceivedDateTimeStr"].DisplayIndex = 2;
                dataGridView1.Columns["ReceivedDateTimeStr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["ReceivedDateTimeStr"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Subject"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;
                
                dataGridView1.Columns["Subject"].HeaderText = "Subject";
                dataGridView1.Columns["Subject"].Width = 360;
                dataGridView1.Columns["Subject"].DisplayIndex = 3;
                dataGridView1.Columns["Subject"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView1.Columns["Subject"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Subject"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;
                
                // The boolean Downloaded property is headed "Attachments" and coloured by
                // DataGridView1_CellFormatting.
                dataGridView1.Columns["Downloaded"].HeaderText = "Attachments";
                dataGridView1.Columns["Downloaded"].Width = 80;
                dataGridView1.Columns["Downloaded"].DisplayIndex = 4;
                dataGridView1.Columns["Downloaded"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Downloaded"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Downloaded"].DefaultCellStyle.BackColor = System.Drawing.Color.White;

                // Gives the grid focus so that row selection for Download starts there.
                dataGridView1.Select();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Set DataGridView1 Initial Setup (Columns)
        /// </summary>
        private void DataGridView2_Setup()
        {
            // Same layout as DataGridView1_Setup, except the Path column is 70 wide and the grid
            // is bound to the downloaded list.
            try
            {
                dataGridView1.DataSource = downloaded;
                dataGridView1.AutoGenerateColumns = true;

                foreach (DataGridViewColumn dgvc in dataGridView1.Columns)
                    dgvc.Visible = dgvc.DataPropertyName == "Subject" || dgvc.DataPropertyName == "SenderName" ||
                        dgvc.DataPropertyName == "ReceivedDateTimeStr" || dgvc.DataPropertyName == "Path" ||
                        dgvc.DataPropertyName == "Downloaded";

                dataGridView1.Columns["Path"].HeaderText = "";
                dataGridView1.Columns["Path"].Width = 70;
                dataGridView1.Columns["Path"].DisplayIndex = 0;
                dataGridView1.Columns["Path"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Path"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Path"].DefaultCellStyle.BackColor = System.Drawing.Color.White;

                dataGridView1.Columns["SenderName"].HeaderText = "SenderName";
                dataGridView1.Columns["SenderName"].Width = 140;
                dataGridView1.Columns["SenderName"].DisplayIndex = 1;
                dataGridView1.Columns["SenderName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView1.Columns["SenderName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["SenderName"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;

                dataGridView1.Columns["ReceivedDateTimeStr"].HeaderText = "Received";
                dataGridView1.Columns["ReceivedDateTimeStr"].Width = 120;
                dataGridView1.Columns["ReceivedDateTimeStr"].DisplayIndex = 2;
                dataGridView1.Columns["ReceivedDateTimeStr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["ReceivedDateTimeStr"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Subject"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;

                dataGridView1.Columns["Subject"].HeaderText = "Subject";
                dataGridView1.Columns["Subject"].Width = 360;
                dataGridView1.Columns["Subject"].DisplayIndex = 3;
                dataGridView1.Columns["Subject"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridView1.Columns["Subject"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Subject"].DefaultCellStyle.BackColor = System.Drawing.Color.Azure;

                dataGridView1.Columns["Downloaded"].HeaderText = "Attachments";
                dataGridView1.Columns["Downloaded"].Width = 80;
                dataGridView1.Columns["Downloaded"].DisplayIndex = 4;
                dataGridView1.Columns["Downloaded"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Downloaded"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridView1.Columns["Downloaded"].DefaultCellStyle.BackColor = System.Drawing.Color.White;

                dataGridView1.Select();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Set Title Name
        /// </summary>
        private void TitleRegistration()
        {
            // The title is built from assembly metadata plus the stored license name.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // attributes[0] below assumes the assembly carries an AssemblyProductAttribute;
            // without one the indexing throws.
            object[] attributes = executingAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

            string buyer = "";
            // Registration counts as present only when both the name and the key are non-empty;
            // btnRegister_Click clears both when a key fails validation.
            if(!String.IsNullOrEmpty(Properties.Settings.Default.LicenseName) && !String.IsNullOrEmpty(Properties.Settings.Default.LicenseKey))
            {
                buyer = Properties.Settings.Default.LicenseName;

                btnRegister.Text = "Registered Version";
                btnRegister.Enabled = false;
            }
            
            // Format is "Product Version (buyer)"; Version is the assembly version from GetName.
            this.Text = String.Format("{0} {1} ({2})",
                ((AssemblyProductAttribute)attributes[0]).Product, executingAssembly.GetName().Version, buyer);
        }

        /// <summary>
        /// Set Coloring
        /// </summary>
        private void DataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dataGridView1.Columns[e.ColumnIndex].Name == "Downloaded")
            {
                // Convert.ToBoolean turns a null cell value into false, so empty cells are
                // coloured orange like undownloaded ones.
                if (Convert.ToBoolean(e.Value))
                    e.CellStyle.BackColor = Color.GreenYellow;
                else
                    e.CellStyle.BackColor = Color.Orange;
            }
        }

        #endregion


        #region Form1 Control Events!

        /// <summary>
        /// Form Menu - Settings
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            // Modal; the settings dialog is disposed explicitly because ShowDialog does not
            // dispose it on close.
            SettingsForm sf = new SettingsForm();
            sf.ShowDialog();
            sf.Dispose();
        }

        /// <summary>
        /// Search Button Click Event
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // DoEvents with a short Sleep repaints the label before the blocking work; this
            // pattern repeats throughout the handler.
            toolStripStatusLabel1.Text = "Verifying inputs... Please wait.";
            
            Application.DoEvents();
            Thread.Sleep(250);

            // Checks run in a fixed order and stop at the first failure: message box, focus on the
            // field, status back to Idle, return before any state changes.
            if (cboImap.Text.Trim() == "")
            {
                MessageBox.Show("Please select a correct Mailbox type!", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                cboImap.Focus();
                
                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            // Only checks that the server box is non-blank, even though the message text talks
            // about a mail folder.
            if(txtServer.Text.Trim() == "")
            {
                MessageBox.Show("Please specify a correct Mail Folder to search in (e.g. Inbox)!", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                txtServer.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            // The || short-circuits, so Convert.ToInt16 only runs on non-blank text; text outside
            // the Int16 range or not a number throws from here.
            if(txtPort.Text.Trim() == "" || Convert.ToInt16(txtPort.Text) == 0)
            {
                MessageBox.Show("Please specify a correct Mailbox Port number!", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                txtPort.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            if (txtUsername.Text.Trim() == "")
            {
                MessageBox.Show("Please specify a correct Mailbox Username!", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                txtUsername.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            if (txtPassword.Text.Trim() == "")
            {
                MessageBox.Show("Please specify a correct Mailbox Password!", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                txtPassword.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            // Free text is possible because cboRange is an editable combo box; a value that
            // matches no case below leads to an empty result list.
            if (cboRange.Text.Trim() == "")
            {
                MessageBox.Show("(Only for Paid Version) Please specify a valid range to search in e.g. : Last 30 Days or This Month.", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                cboRange.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            // Keywords require a lookup type; cboKeyword offers Subject, Sender and Body.
            if (txtKeywords.Text.Trim() != "" && cboKeyword.Text == "")
            {
                MessageBox.Show("(Only for Paid Version) Please specify a correct keyword lookup type for this search.", "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                cboKeyword.Focus();

                toolStripStatusLabel1.Text = "Idle...";
                Application.DoEvents();
                return;
            }

            toolStripStatusLabel1.Text = "Starting search... Please wait.";
            Application.DoEvents();
            Thread.Sleep(250);

            // Later steps build <SavePath>\<user>\Downloaded.txt from StringRegistry.UserName, so
            // it is set before any of them.
            StringRegistry.UserName = txtUsername.Text;
            // Reset for each search so that one user's record never carries over to another.
            StringRegistry.DownloadedUids = new List<string>(); // The Record of This User Only (Read Below if It Exists)

            // The folder has to exist before the record file inside it can be created or read.
            if (!Directory.Exists(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName))
                Directory.CreateDirectory(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName);

            // A missing file is created empty; otherwise its non-blank lines become the known ID
            // list, which WriteRecord later writes back.
            if (!File.Exists(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName + "\\Downloaded.txt"))
                CreateRecordFile(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName + "\\Downloaded.txt");
            else
                StringRegistry.DownloadedUids = RetrieveDownloadedMessages(Properties.Settings.Default.SavePath + "\\" +
                    StringRegistry.UserName + "\\Downloaded.txt");

            // Save all keywords in properties
            Properties.Settings.Default.TimePeriod = cboRange.Text;
            // The search fields are persisted before connecting, so Form1_Load restores them even
            // if the search fails.
            Properties.Settings.Default.Keywords = txtKeywords.Text;
            Properties.Settings.Default.By = cboKeyword.Text;
            Properties.Settings.Default.Save();

            // CountDownloadedMessages already catches its own errors, so this handler only fires
            // on failures outside its try.
            try
            {
                // The list holds one "Downloaded.txt" entry per user folder under SavePath, so its
                // Count is the number of per-user record files.
                StringRegistry.Names = CountDownloadedMessages(Properties.Settings.Default.SavePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            
            // Unbinding before clearing keeps the grid from reading a list that is being emptied.
            dataGridView1.DataSource = null;

            messages.Clear();
            downloaded.Clear();

            // Both input groups are disabled while the search runs, which blocks edits during the
            // DoEvents calls.
            grpMailbox.Enabled = false;
            groupBox1.Enabled = false;

            // Only the AOL Mail type runs a search; for this type nothing is fetched and the flow
            // goes straight to writing the record.
            if(cboImap.Text == "Yahoo Mail (use for Yahoo Mail and Outlook.com)") // Not Supported
            {
                ;
            }
            else if (cboImap.Text == "AOL Mail") // Default V2
            {
                // Freemium Console Output
                toolStripStatusLabel1.Text = "Connecting to the server (Freemium Features)...";

                Application.DoEvents();
                Thread.Sleep(200);
                
                // The port was validated above, so this conversion succeeds; chkSsl decides
                // whether the connection uses SSL.
                if (MailService.Connect(txtServer.Text, Convert.ToInt16(txtPort.Text), chkSsl.Checked))
                {
                    toolStripStatusLabel1.Text = "Connection successfully established.";

                    Application.DoEvents();
                    Thread.Sleep(150);

                    // On a failed login the status says so and the code skips ahead, without a
                    // Logout.
                    if (MailService.Login(txtUsername.Text, txtPassword.Text))
                    {
                        toolStripStatusLabel1.Text = "Authenticated on the server...";
                        Application.DoEvents();

                        DateTime date;
                        
                        // Each case computes a start date and passes it as DD-MM-YYYY with zero
                        // padding, for example day 7 of month 4 becomes "07-04-" followed by the
                        // four-digit year.
                        switch (cboRange.Text)
                        {
                            #region Last 30 Days
                            
                            // Counts back from now, so the time of day is kept in the date value;
                            // only the day, month and year are sent.
                            case "Last 30 Days":
                                date = DateTime.Now.AddDays(-30);
                                if (txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectMessages(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'));
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;

                            #endregion

                            #region This Month
                            // Starts on day 1 of the current month.
                            case "This Month":
                                date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                                if (txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectMessages(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'));
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;
                            #endregion

                            #region Last 3 Months
                            // A fixed 90 days back from now, not three calendar months.
                            case "Last 3 Months":
                                date = DateTime.Now.AddDays(-90);
                                if (txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectMessages(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'));
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;
                            #endregion

                            #region This Year
                            // Starts on 1 January of the current year.
                            case "This Year":
                                date = new DateTime(DateTime.Now.Year, 1, 1);
                                if(txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectMessages(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'));
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;
                            #endregion

                            #region Last Year
                            // Only a start date is sent, 1 January of the previous year, so the
                            // search also reaches into the current year.
                            case "Last Year":
                                date = new DateTime(DateTime.Now.Year - 1, 1, 1);
                                if (txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectMessages(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'));
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;
                            #endregion

                            #region All
                            // Without keywords no date is sent at all; the fixed early date is
                            // used only for the keyword search.
                            case "All":
                                date = new DateTime(2003, 1, 1);

                                if (txtKeywords.Text.Trim() == "")
                                    messages = MailService.CollectAllMessages(toolStripStatusLabel1);
                                else
                                    messages = MailService.CollectMessagesWith(toolStripStatusLabel1, date.Day.ToString().PadLeft(2, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Year.ToString().PadLeft(4, '0'), txtKeywords.Text, cboKeyword.Text);
                                break;
                            #endregion
                        }

                        // Rebinds the grid to the new messages reference; this runs even when no
                        // case matched and the list is still the cleared one.
                        DataGridView1_Setup();
                        // Logs out right after fetching; the download loop does not reuse this
                        // session through MailService.
                        MailService.Logout();

                        // Freemium Console Output
                        toolStripStatusLabel1.Text = "Searching mail with given criteria...";

                        Application.DoEvents();
                        Thread.Sleep(150);

                        // Both branches report the count; the zero case adds the upgrade hint.
                        if (messages.Count > 0)
                            toolStripStatusLabel1.Text = "Idle..." + messages.Count + " Email Messages Found Matching the Criteria";
                        else
                            toolStripStatusLabel1.Text = "Idle..." + messages.Count + " Email Messages Found Matching the Criteria (Go Premium for More)";
                    }
                    else
                        toolStripStatusLabel1.Text = "Login failed.";
                }
                else
                    toolStripStatusLabel1.Text = "Connection failed.";
            }

            Application.DoEvents();
            Thread.Sleep(125);

            // Runs on every path, including failed connect or login, and rewrites the record file
            // with the IDs currently in StringRegistry.DownloadedUids.
            WriteRecord(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName + "\\Downloaded.txt");

            // Inputs are re-enabled whatever the outcome of the search.
            grpMailbox.Enabled = true;
            groupBox1.Enabled = true;

            // Download stays disabled until a search returns rows; this also guarantees that
            // StringRegistry.UserName and DownloadedUids are set before btnDownload_Click runs.
            if (messages.Count > 0 || downloaded.Count > 0)
            {
                // Enable Buttons
                btnDownload.Enabled = true;
            }
        }

        /// <summary>
        /// Download Single or Multiple Attachments
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // The arrays group the buttons that are enabled or disabled for the run; Abort becomes
            // usable only while downloading.
            Button[] okbtn = new Button[] { btnAbort };
            Button[] canbtn = new Button[] { btnSearch };

            foreach (Button btn in okbtn)
                btn.Enabled = true;

            foreach (Button btn in canbtn)
                btn.Enabled = false;

            // Also prevents a second download from starting through DoEvents while this loop runs.
            btnDownload.Enabled = false;

            try
            {
                int countDownloaded;
                // Only the two mailbox types listed here download anything; any other text skips
                // straight to writing the record.
                switch (cboImap.Text)
                {
                    case "AOL Mail":
                        toolStripStatusLabel1.Text = "Downloading attachments... Please wait.";

                        // Counts successful downloads starting at 1, so the status "N of M" shows
                        // successes plus one, not the row position; for example after two failures
                        // the first three rows still show "1 of M".
                        countDownloaded = 1;

                        // Start Downloading, includes an incremental count to downloads 
                        foreach (DataGridViewRow dgvr in dataGridView1.SelectedRows)
                        {
                            // Checks for Abort button click, if true wait until Resume is clicked
                            if (abortNow)
                            {
                                // Busy-waits on the UI thread; DoEvents is what lets the
                                // Abort/Resume click, or FormClosing resetting abortNow, end the
                                // loop.
                                do
                                {
                                    toolStripStatusLabel1.Text = "Downloading process has been aborted since you clicked 'Abort!' Click button 'Resume!' to proceed.";
                                    Application.DoEvents();
                                } while (abortNow);
                            }
                            
                            // M is the number of selected rows; only rows selected in the grid are
                            // downloaded, and with none selected the loop is skipped and the
                            // status goes straight to finished.
                            toolStripStatusLabel1.Text = "Downloading attachments " + countDownloaded + " of " + dataGridView1.SelectedRows.Count;
                            
                            Application.DoEvents();
                            try
                            {
                                // Path must hold at least six '|'-separated parts passed in order
                                // to FileExporter; fewer parts throw IndexOutOfRangeException,
                                // which the catch below reports before moving on to the next row.
                                string Path = ((Message)dgvr.DataBoundItem).Path;

                                // Call to Downloading Service
                                if (FileExporter.DownloadAttachments(Path.Split(
                                    new char[] {'|'})[0], Path.Split(new char[] {'|'})[1], Path.Split(new char[] {'|'})[2],
                                    Path.Split(new char[] {'|'})[3], Path.Split(new char[] {'|'})[4], Path.Split(new char[] {'|'})[5]))
                                    countDownloaded++;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            }

                            // A short pause between messages; it also blocks the UI for that time.
                            System.Threading.Thread.Sleep(100);
                        }

                        break;
                        
                    // The same loop as the AOL Mail branch, with one difference noted where Path
                    // is read.
                    case "Yahoo Mail (use for Yahoo Mail and Outlook.com)":
                        toolStripStatusLabel1.Text = "Downloading attachments... Please wait.";
                        
                        countDownloaded = 1;

                        // Start Downloading, includes an incremental count to downloads 
                        foreach (DataGridViewRow dgvr in dataGridView1.SelectedRows)
                        {
                            // Checks for Abort button click, if true wait until Resume is clicked
                            if (abortNow)
                            {
                                do
                                {
                                    toolStripStatusLabel1.Text = "Downloading process has been aborted since you clicked 'Abort!' Click button 'Resume!' to proceed.";
                                    Application.DoEvents();
                                } while (abortNow);
                            }

                            toolStripStatusLabel1.Text = "Downloading attachments " + countDownloaded + " of " + dataGridView1.SelectedRows.Count;
                            
                            Application.DoEvents();
                            // Path is read outside the inner try here, so a failing cast reaches
                            // the outer catch and ends the loop for all remaining rows.
                            string Path = ((Message)dgvr.DataBoundItem).Path;

                            try
                            {
                                // Call to Downloading Service
                                if (FileExporter.DownloadAttachments(Path.Split(
                                    new char[] {'|'})[0], Path.Split(new char[] {'|'})[1], Path.Split(new char[] {'|'})[2],
                                    Path.Split(new char[] {'|'})[3], Path.Split(new char[] {'|'})[4], Path.Split(new char[] {'|'})[5]))
                                    countDownloaded++;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            }

                            System.Threading.Thread.Sleep(100);
                        }
                        break;
                }
            
                // Persists StringRegistry.DownloadedUids after the loop; an exception thrown
                // earlier in the try skips this write.
                WriteRecord(Properties.Settings.Default.SavePath + "\\" + StringRegistry.UserName + "\\Downloaded.txt");

                // Freemium Console Output
                toolStripStatusLabel1.Text = "Downloads have been finished.";

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Search Error!", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            // Button states are restored after both success and failure, because the catch above
            // does not rethrow.
            btnAbort.Enabled = false;

            foreach (Button btn in canbtn)
                btn.Enabled = true;
            
            btnDownload.Enabled = true;
        }

        /// <summary>
        /// Write Downloaded Files Record
        /// </summary>
        private void WriteRecord(string Filepath)
        {
            // StreamWriter without the append flag overwrites the file, so the file always mirrors
            // the in-memory list, one ID per line.
            StreamWriter sw = new StreamWriter(Filepath);
            foreach (string s in StringRegistry.DownloadedUids)
                sw.WriteLine(s);

            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Write Downloaded Files List by Name
        /// </summary>
        private void CreateRecordFile(string Filepath)
        {
            // Creates the file, or truncates an existing one, as an empty record.
            StreamWriter sw = new StreamWriter(Filepath);
            sw.Write("");
            sw.Close();
            sw.Dispose();
        }

        /// <summary>
        /// Restore Back After Use Previously Downloaded Attachments List (by Name)
        /// </summary>
        private List<string> RetrieveDownloadedMessages(string Filepath)
        {
            // Reads the record in file order and keeps duplicates.
            List<string> DownloadedList = new List<string>();

            StreamReader sr = new StreamReader(Filepath);
            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                // Blank lines are skipped, so an empty file yields an empty list rather than one
                // empty entry.
                if (String.IsNullOrEmpty(line)) continue;

                DownloadedList.Add(line);
            }
            sr.Close();
            sr.Dispose();

            return DownloadedList;
        }

        /// <summary>
        /// Count Downloads by Name
        /// </summary>
        private List<string> CountDownloadedMessages(string folder_path)
        {
            // Searches every subfolder of the given folder for files named exactly Downloaded.txt.
            List<string> results = new List<string>();

            try
            {
                // GetFileName keeps only the name, so every entry is the same string and only the
                // count carries information.
                string[] files = Directory.GetFiles(folder_path, "Downloaded.txt", SearchOption.AllDirectories);
                foreach (string file in files)
                    results.Add(Path.GetFileName(file));
                return results;
            }
            catch (Exception)
            {
                // Any error, such as a missing folder, returns the list built so far, which is
                // empty here because GetFiles fails before the loop.
                return results;
            }
        }

        /// <summary>
        /// Toggle The Abort/Resume (Pause) Download Button Text
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Each click flips the flag; the caption shows the action the next click will perform.
            this.abortNow = !this.abortNow;
            if (this.abortNow)
                btnAbort.Text = "Resume!";
            else
                btnAbort.Text = "Abort!";
        }

        /// <summary>
        /// Fill Server and Port for the Selected Mailbox Type
        /// </summary>
        private void cboImap_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filling in a server and port here overwrites what the user typed; chkSsl is left as
            // it is.
            if (cboImap.Text == "Yahoo Mail (use for Yahoo Mail and Outlook.com)")
            {
                txtServer.Text = "imap.mail.yahoo.com";
                txtPort.Text = "143";
            }
            else if (cboImap.Text == "AOL Mail")
            {
                txtServer.Text = "imap.aol.com";
                // Port 993 is the usual IMAP-over-SSL port, while the other type gets 143, the
                // plain IMAP port.
                txtPort.Text = "993";
            }
            else
                txtPort.Text = "";
        }

        /// <summary>
        /// Save the cboBox (Date Ranges, Options)
        /// </summary>
        private void cboRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Persists the range immediately, in addition to the save done when a search starts.
            Properties.Settings.Default.TimePeriod = cboRange.Text;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Link Button to Ongoing Support
        /// </summary>
        private void lnkOngoing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the support page with the system's default handler for the address.
            Process.Start("http://www.mailtools.example/site/Mails.Conversation.aspx?Ref=Imap");
        }

        /// <summary>
        /// Perform Some Events When Loading Forms
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Reload discards unsaved in-memory values and rereads the stored settings before the
            // fields are filled.
            Properties.Settings.Default.Reload();
            
            cboRange.Text = Properties.Settings.Default.TimePeriod;
            txtKeywords.Text = Properties.Settings.Default.Keywords;
            cboKeyword.Text = Properties.Settings.Default.By;
            
            // Empty paths fall back to the Documents-based defaults, and the result is saved so
            // later runs read it directly.
            if (String.IsNullOrEmpty(Properties.Settings.Default.SavePath))
                Properties.Settings.Default.SavePath = defaultSavingFolder;

            if (String.IsNullOrEmpty(Properties.Settings.Default.OutputPath))
                Properties.Settings.Default.OutputPath = defaultOutputFolder;

            Properties.Settings.Default.Save();

            // Folder creation errors, such as missing permissions, are shown and the form still
            // opens.
            try
            {
                if (!Directory.Exists(Properties.Settings.Default.OutputPath))
                    Directory.CreateDirectory(Properties.Settings.Default.OutputPath);

                if (!Directory.Exists(Properties.Settings.Default.SavePath))
                    Directory.CreateDirectory(Properties.Settings.Default.SavePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Form Closing Event Handling
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the pause flag so that a download loop spinning in DoEvents can leave its
            // wait loop while the form closes.
            this.abortNow = false; // Nullify Abort Value

            // Only the AOL Mail type logs out here; the other type has no close-time cleanup.
            switch (cboImap.Text)
            {
                case "AOL Mail":
                    try
                    {
                        // Any error is ignored, including a logout when no session was ever
                        // opened.
                        MailService.Logout(); // Log Out
                    }
                    catch (Exception) { }
                    break;
            }
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog on every path, whether it ends with OK or
            // Cancel.
            using (InputDialog re = new InputDialog())
            {
                // Pre-fills the dialog only when a full registration is stored.
                if (!String.IsNullOrEmpty(Properties.Settings.Default.LicenseName) && !String.IsNullOrEmpty(Properties.Settings.Default.LicenseKey))
                {
                    re.FirstInput = Properties.Settings.Default.LicenseName;
                    re.SecondInput = Properties.Settings.Default.LicenseKey;
                }

                if (re.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The name is only trimmed; the key is also uppercased, so the check below is
                    // case-insensitive for letters.
                    string LicenseName = re.FirstInput.Trim();
                    // Cancel skips everything below and leaves the stored license unchanged.
                    string LicenseKey = re.SecondInput.ToUpper().Trim();

                    // Verify License if this is a valid registration
                    string pattern = @"\w\w\w\w\d\-\w\w\w\w\d\-[0-9a-zA-F]\-[0-9a-zA-F]\-\w\w\w\w\d";
                    // The second pattern extends the first with an underscore section; Regex.Match
                    // is unanchored, so the exact length checks below bound the whole key.
                    string pattern2 = @"\w\w\w\w\d\-\w\w\w\w\d\-[0-9a-zA-F]\-[0-9a-zA-F]\-\w\w\w\w\d_[0-1]\-\d\d\d\d\d\-\d\d\d\d\d";
                    
                    // A key is accepted when it matches one pattern and has that pattern's exact
                    // length, 23 or 33 characters.
                    Match match = Regex.Match(LicenseKey, pattern);
                    Match match2 = Regex.Match(LicenseKey, pattern2);

                    if ((match.Success && LicenseKey.Length == 23) || (match2.Success && LicenseKey.Length == 33))
                    {
                        Properties.Settings.Default.LicenseName = LicenseName;
                        Properties.Settings.Default.LicenseKey = LicenseKey;
                    }
                    else
                    {
                        // An invalid entry clears both stored fields, which also removes an
                        // earlier valid registration.
                        Properties.Settings.Default.LicenseName = String.Empty;
                        Properties.Settings.Default.LicenseKey = String.Empty;
                    }

                    // Refreshes the title and button from the in-memory settings, which already
                    // hold the new values before Save.
                    TitleRegistration(); // Title Registered Version

                    // Writes the accepted or cleared license to the settings store.
                    Properties.Settings.Default.Save();
                }
            }
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Standard designer disposal of the component container, followed by the base form's
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It sets the defaults: AOL Mail with port 993 and SSL on, range "All",
        /// and Download and Abort disabled. It also wires the click, Load, FormClosing and combo
        /// box events. The cboImap handler is attached after its Text is set, so the server box
        /// stays empty until the user picks a type.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.grpMailbox = new System.Windows.Forms.GroupBox();
            this.chkSsl = new System.Windows.Forms.CheckBox();
            this.cboImap = new System.Windows.Forms.ComboBox();
            this.lblImap = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboKeyword = new System.Windows.Forms.ComboBox();
            this.lblBy = new System.Windows.Forms.Label();
            this.lblPaidHint = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.lblKeywords = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.cboRange = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnRegister = new System.Windows.Forms.Button();
            this.lnkOngoing = new System.Windows.Forms.LinkLabel();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.grpMailbox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMailbox
            // 
            this.grpMailbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpMailbox.Controls.Add(this.chkSsl);
            this.grpMailbox.Controls.Add(this.btnSettings);
            this.grpMailbox.Controls.Add(this.cboImap);
            this.grpMailbox.Controls.Add(this.lblImap);
            this.grpMailbox.Controls.Add(this.txtPassword);
            this.grpMailbox.Controls.Add(this.txtUsername);
            this.grpMailbox.Controls.Add(this.txtPort);
            this.grpMailbox.Controls.Add(this.txtServer);
            this.grpMailbox.Controls.Add(this.lblPassword);
            this.grpMailbox.Controls.Add(this.lblUsername);
            this.grpMailbox.Controls.Add(this.lblPort);
            this.grpMailbox.Controls.Add(this.lblServer);
            this.grpMailbox.Location = new System.Drawing.Point(12, 12);
            this.grpMailbox.Name = "grpMailbox";
            this.grpMailbox.Size = new System.Drawing.Size(708, 102);
            this.grpMailbox.TabIndex = 0;
            this.grpMailbox.TabStop = false;
            this.grpMailbox.Text = "Mailbox";
            // 
            // chkSsl
            // 
            this.chkSsl.AutoSize = true;
            this.chkSsl.Checked = true;
            this.chkSsl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSsl.Location = new System.Drawing.Point(319, 21);
            this.chkSsl.Name = "chkSsl";
            this.chkSsl.Size = new System.Drawing.Size(140, 17);
            this.chkSsl.TabIndex = 1;
            this.chkSsl.Text = "Use SSL";
            this.chkSsl.UseVisualStyleBackColor = true;
            // 
            // cboImap
            // 
            this.cboImap.BackColor = System.Drawing.Color.Gainsboro;
            this.cboImap.FormattingEnabled = true;
            this.cboImap.Items.AddRange(new object[] {
            "AOL Mail",
            "Yahoo Mail (use for Yahoo Mail and Outlook.com)"});
            this.cboImap.Location = new System.Drawing.Point(91, 19);
            this.cboImap.Name = "cboImap";
            this.cboImap.Size = new System.Drawing.Size(80, 21);
            this.cboImap.Sorted = true;
            this.cboImap.TabIndex = 5;
            this.cboImap.Text = "AOL Mail";
            this.cboImap.SelectedIndexChanged += new System.EventHandler(this.cboImap_SelectedIndexChanged);
            // 
            // lblImap
            // 
            this.lblImap.AutoSize = true;
            this.lblImap.Location = new System.Drawing.Point(20, 22);
            this.lblImap.Name = "lblImap";
            this.lblImap.Size = new System.Drawing.Size(65, 13);
            this.lblImap.TabIndex = 7;
            this.lblImap.Text = "Mail Type:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(318, 72);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(132, 20);
            this.txtPassword.TabIndex = 4;
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(91, 72);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(153, 20);
            this.txtUsername.TabIndex = 3;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(318, 46);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(48, 20);
            this.txtPort.TabIndex = 2;
            this.txtPort.Text = "993";
            this.txtPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(91, 46);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(153, 20);
            this.txtServer.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(259, 75);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(52, 75);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(33, 13);
            this.lblUsername.TabIndex = 2;
            this.lblUsername.Text = "User:";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(286, 50);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "Port:";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(47, 50);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(38, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Server:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.cboKeyword);
            this.groupBox1.Controls.Add(this.lblBy);
            this.groupBox1.Controls.Add(this.lblPaidHint);
            this.groupBox1.Controls.Add(this.txtKeywords);
            this.groupBox1.Controls.Add(this.lblKeywords);
            this.groupBox1.Controls.Add(this.lblRange);
            this.groupBox1.Controls.Add(this.cboRange);
            this.groupBox1.Location = new System.Drawing.Point(12, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(708, 100);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search";
            // 
            // cboKeyword
            // 
            this.cboKeyword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cboKeyword.BackColor = System.Drawing.SystemColors.Window;
            this.cboKeyword.FormattingEnabled = true;
            this.cboKeyword.Items.AddRange(new object[] {
            "Subject",
            "Sender",
            "Body"});
            this.cboKeyword.Location = new System.Drawing.Point(503, 50);
            this.cboKeyword.Name = "cboKeyword";
            this.cboKeyword.Size = new System.Drawing.Size(195, 21);
            this.cboKeyword.TabIndex = 2;
            // 
            // lblBy
            // 
            this.lblBy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblBy.AutoSize = true;
            this.lblBy.Location = new System.Drawing.Point(482, 53);
            this.lblBy.Name = "lblBy";
            this.lblBy.Size = new System.Drawing.Size(15, 13);
            this.lblBy.TabIndex = 10;
            this.lblBy.Text = "by";
            // 
            // lblPaidHint
            // 
            this.lblPaidHint.AutoSize = true;
            this.lblPaidHint.ForeColor = System.Drawing.Color.Maroon;
            this.lblPaidHint.Location = new System.Drawing.Point(100, 73);
            this.lblPaidHint.Name = "lblPaidHint";
            this.lblPaidHint.Size = new System.Drawing.Size(200, 13);
            this.lblPaidHint.TabIndex = 9;
            this.lblPaidHint.Text = "(Only for Paid Version)";
            // 
            // txtKeywords
            // 
            this.txtKeywords.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtKeywords.BackColor = System.Drawing.SystemColors.Window;
            this.txtKeywords.Location = new System.Drawing.Point(103, 50);
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new System.Drawing.Size(373, 20);
            this.txtKeywords.TabIndex = 1;
            // 
            // lblKeywords
            // 
            this.lblKeywords.AutoSize = true;
            this.lblKeywords.Location = new System.Drawing.Point(6, 53);
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.Size = new System.Drawing.Size(91, 13);
            this.lblKeywords.TabIndex = 9;
            this.lblKeywords.Text = "Search Keywords:";
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new System.Drawing.Point(38, 26);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(59, 13);
            this.lblRange.TabIndex = 8;
            this.lblRange.Text = "Time Range:";
            // 
            // cboRange
            // 
            this.cboRange.BackColor = System.Drawing.SystemColors.Window;
            this.cboRange.FormattingEnabled = true;
            this.cboRange.Items.AddRange(new object[] {
            "All",
            "Last 30 Days",
            "This Month",
            "Last 3 Months",
            "This Year",
            "Last Year"});
            this.cboRange.Location = new System.Drawing.Point(103, 23);
            this.cboRange.Name = "cboRange";
            this.cboRange.Size = new System.Drawing.Size(141, 21);
            this.cboRange.TabIndex = 0;
            this.cboRange.Text = "All";
            this.cboRange.SelectedIndexChanged += new System.EventHandler(this.cboRange_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 481);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.Size = new System.Drawing.Size(730, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 267);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(708, 205);
            this.dataGridView1.TabIndex = 2;
            // 
            // btnRegister
            // 
            this.btnRegister.Image = Properties.Resources.RegisterImage;
            this.btnRegister.Location = new System.Drawing.Point(102, 232);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(193, 23);
            this.btnRegister.TabIndex = 14;
            this.btnRegister.Text = "Register";
            this.btnRegister.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRegister.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // lnkOngoing
            // 
            this.lnkOngoing.Image = ((System.Drawing.Image)(resources.GetObject("lnkOngoing.Image")));
            this.lnkOngoing.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkOngoing.Location = new System.Drawing.Point(11, 232);
            this.lnkOngoing.Name = "lnkOngoing";
            this.lnkOngoing.Size = new System.Drawing.Size(85, 20);
            this.lnkOngoing.TabIndex = 13;
            this.lnkOngoing.TabStop = true;
            this.lnkOngoing.Text = "Support";
            this.lnkOngoing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkOngoing.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOngoing_LinkClicked);
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAbort.Enabled = false;
            this.btnAbort.Image = ((System.Drawing.Image)(resources.GetObject("btnAbort.Image")));
            this.btnAbort.Location = new System.Drawing.Point(614, 226);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(106, 35);
            this.btnAbort.TabIndex = 5;
            this.btnAbort.Text = "Abort!";
            this.btnAbort.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDownload.Enabled = false;
            this.btnDownload.Image = ((System.Drawing.Image)(resources.GetObject("btnDownload.Image")));
            this.btnDownload.Location = new System.Drawing.Point(523, 226);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(85, 35);
            this.btnDownload.TabIndex = 4;
            this.btnDownload.Text = "Download";
            this.btnDownload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.toolStripStatusLabel1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripStatusLabel1.Image")));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(58, 17);
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(432, 226);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(85, 35);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "Search";
            this.btnSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.Location = new System.Drawing.Point(594, 12);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(106, 33);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.Text = "Settings";
            this.btnSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 503);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.lnkOngoing);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpMailbox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MailboxDownloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpMailbox.ResumeLayout(false);
            this.grpMailbox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
