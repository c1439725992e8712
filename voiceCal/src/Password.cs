namespace voiceCal
{
    using System;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Windows.Forms;

    public class Password : Form
    {
        public WalletMain walletMain;
        private database db;
        private VCal calMain;
        private Button cancelBtn;
        private Button okBtn;
        private TextBox passTxtBox;
        private Label label1;
        private ToolBar toolBar1;
        private PictureBox pictureBox1;
        public int preFormIndex;

        /// <summary>
        /// Creates a new object of type Password and returns it.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        public Password(VCal calMainIn)
        {
            Cursor.Current = Cursors.WaitCursor;

            this.InitializeComponent();

            this.calMain = calMainIn;
            this.db = new database();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Dispose method called by the .Net runtime. This is called to free up
        /// any resources still claimed at object deletion. It calls the
        /// Dispose method of the parent class also.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws all of the GUI components on the window, and will be called
        /// in the constructor after all the objects have been defined.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Password));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.passTxtBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();

            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(128, 72);
            this.cancelBtn.Size = new System.Drawing.Size(72, 24);
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);

            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(48, 72);
            this.okBtn.Size = new System.Drawing.Size(72, 24);
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);

            // 
            // passTxtBox
            // 
            this.passTxtBox.Location = new System.Drawing.Point(28, 40);
            this.passTxtBox.MaxLength = 500;
            this.passTxtBox.PasswordChar = '*';
            this.passTxtBox.Size = new System.Drawing.Size(184, 22);
            this.passTxtBox.Text = "";

            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(68, 16);
            this.label1.Size = new System.Drawing.Size(104, 16);
            this.label1.Text = "Enter Password:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;

            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Size = new System.Drawing.Size(240, 272);

            // 
            // Password
            // 
            this.BackColor = System.Drawing.Color.FloralWhite;
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.passTxtBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.toolBar1);
            this.Text = "Password";
            this.Load += new System.EventHandler(this.Password_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(VCal.hideOnClose);
        }

        /// <summary>
        /// Method called on form Load event. Clears the password text field.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        public void Password_Load(object sender, EventArgs e)
        {
            this.passTxtBox.Text = "";
        }
        /// <summary>
        /// Method called on OK button click. Compares the entered password to
        /// the password retrieved from the database. If they match, hides the
        /// form the password prompt was opened from, shows the wallet form
        /// and hides the current form.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            if (this.calMain.checkExpire(4))
            {

            }
            else
            {
                string pass = retrievePassword();
                if (this.passTxtBox.Text.Equals(pass))
                {
                    switch (this.preFormIndex)
                    {
                        case 0:
                            this.calMain.Hide();
                            break;
                        case 1:
                            this.calMain.apptForm.Hide();
                            break;
                        case 2:
                            this.calMain.noteMain.noteForm.Hide();
                            break;
                        case 3:
                            this.calMain.noteMain.Hide();
                            break;
                        case 4:
                            this.calMain.recordMain.recordForm.Hide();
                            break;
                        case 5:
                            this.calMain.recordMain.Hide();
                            break;
                        case 6:
                            this.calMain.setForm.Hide();
                            break;
                        case 7:
                            this.calMain.taskMain.taskForm.Hide();
                            break;
                        case 8:
                            this.calMain.taskMain.Hide();
                            break;
                    }
                    if (walletMain == null)
                    {
                        this.walletMain = new WalletMain(this.calMain);
                    }
                    this.walletMain.WalletMain_Load(sender, e);
                    this.walletMain.Show();
                    this.Hide();
                }
                else
                {
                    MessageBox.Show("Invalid Password");
                    this.passTxtBox.Text = "";
                }
            }
        }
        /// <summary>
        /// Method called on Cancel button click. Hides the form.
        /// 
        /// There are no known exceptions this method can throw.
        /// </summary>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            if (this.calMain.checkExpire(4))
            {

            }
            else
            {
                this.calMain.checkExpire(4);

                this.Hide();
            }
        }

        /// <summary>
        /// Retrieves the password from the database and returns it.
        /// Returns an empty string when no password is stored.
        /// </summary>
        private String retrievePassword()
        {
            string command = "SELECT setField FROM settings WHERE id=1";
            this.db.openConn();
            SqlCeDataReader reader = this.db.executeQuery(command);
            string s="";
            while (reader.Read())
                s = reader.GetString(0);
            reader.Close();
            this.db.closeConn();
            return s;
        }

    }//end class
}//end namespace
