/*
 * Edits the two folder paths kept in the application settings. The constructor copies SavePath and
 * OutputPath into the text boxes. Only the OK click writes them back and persists them, so Cancel
 * or Escape closes the dialog and leaves the stored values unchanged.
 */
using System;
using System.Windows.Forms;

namespace MailboxDownloader
{
    /// <summary>
    /// Settings Dialog: the Saving Folder (Download Records) and the Output Folder (Attachments)
    /// </summary>
    public class SettingsForm : Form
    {
        #region SettingsForm Controls

        private System.Windows.Forms.Label lblSavePath;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Label lblOutputPath;
        private System.Windows.Forms.TextBox txtOutputPath;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        #endregion


        #region SettingsForm Constructor

        public SettingsForm()
        {
            InitializeComponent();

            // Filled after InitializeComponent, because the text boxes exist only once it has run.
            txtSavePath.Text = Properties.Settings.Default.SavePath;
            txtOutputPath.Text = Properties.Settings.Default.OutputPath;
        }

        #endregion


        #region SettingsForm Control Events

        /// <summary>
        /// Save Both Folders
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Paths are stored as typed, with no check that the folders exist.
            Properties.Settings.Default.SavePath = txtSavePath.Text;
            Properties.Settings.Default.OutputPath = txtOutputPath.Text;
            // Save persists the values for later runs; without it the change would last only as
            // long as this process.
            Properties.Settings.Default.Save();
        }

        #endregion


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblSavePath = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.lblOutputPath = new System.Windows.Forms.Label();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSavePath
            // 
            this.lblSavePath.AutoSize = true;
            this.lblSavePath.Location = new System.Drawing.Point(12, 15);
            this.lblSavePath.Name = "lblSavePath";
            this.lblSavePath.Text = "Records Folder:";
            // 
            // txtSavePath
            // 
            this.txtSavePath.Location = new System.Drawing.Point(110, 12);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(360, 20);
            this.txtSavePath.TabIndex = 0;
            // 
            // lblOutputPath
            // 
            this.lblOutputPath.AutoSize = true;
            this.lblOutputPath.Location = new System.Drawing.Point(12, 41);
            this.lblOutputPath.Name = "lblOutputPath";
            this.lblOutputPath.Text = "Output Folder:";
            // 
            // txtOutputPath
            // 
            this.txtOutputPath.Location = new System.Drawing.Point(110, 38);
            this.txtOutputPath.Name = "txtOutputPath";
            this.txtOutputPath.Size = new System.Drawing.Size(360, 20);
            this.txtOutputPath.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(314, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(395, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 107);
            this.Controls.Add(this.lblSavePath);
            this.Controls.Add(this.txtSavePath);
            this.Controls.Add(this.lblOutputPath);
            this.Controls.Add(this.txtOutputPath);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
