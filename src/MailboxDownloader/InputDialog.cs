/*
 * A fixed-size dialog with two text boxes, labelled name and licence key, and OK and Cancel
 * buttons. Their DialogResult values close it, and Enter and Escape act as those buttons through
 * AcceptButton and CancelButton. Callers use FirstInput and SecondInput to set the boxes or read
 * what was typed.
 */
using System.Windows.Forms;

namespace MailboxDownloader
{
    /// <summary>
    /// Register Dialog: the Licence Name and the Licence Key
    /// </summary>
    public class InputDialog : Form
    {
        #region InputDialog Controls

        private System.Windows.Forms.Label lblFirst;
        private System.Windows.Forms.TextBox txtFirst;
        private System.Windows.Forms.Label lblSecond;
        private System.Windows.Forms.TextBox txtSecond;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        #endregion


        #region InputDialog Constructor

        public InputDialog()
        {
            // Builds the controls, so it must run before the properties touch txtFirst or
            // txtSecond.
            InitializeComponent();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Licence Name
        /// </summary>
        public string FirstInput
        {
            // The text is passed through as typed, with no trimming or check, so empty input comes
            // back as an empty string.
            get { return txtFirst.Text; }
            set { txtFirst.Text = value; }
        }

        /// <summary>
        /// Licence Key
        /// </summary>
        public string SecondInput
        {
            get { return txtSecond.Text; }
            set { txtSecond.Text = value; }
        }

        #endregion


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFirst = new System.Windows.Forms.Label();
            this.txtFirst = new System.Windows.Forms.TextBox();
            this.lblSecond = new System.Windows.Forms.Label();
            this.txtSecond = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFirst
            // 
            this.lblFirst.AutoSize = true;
            this.lblFirst.Location = new System.Drawing.Point(12, 15);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.Text = "Name:";
            // 
            // txtFirst
            // 
            this.txtFirst.Location = new System.Drawing.Point(90, 12);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new System.Drawing.Size(260, 20);
            this.txtFirst.TabIndex = 0;
            // 
            // lblSecond
            // 
            this.lblSecond.AutoSize = true;
            this.lblSecond.Location = new System.Drawing.Point(12, 41);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Text = "Licence Key:";
            // 
            // txtSecond
            // 
            this.txtSecond.Location = new System.Drawing.Point(90, 38);
            this.txtSecond.Name = "txtSecond";
            this.txtSecond.Size = new System.Drawing.Size(260, 20);
            this.txtSecond.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(194, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // InputDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 107);
            this.Controls.Add(this.lblFirst);
            this.Controls.Add(this.txtFirst);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.txtSecond);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
