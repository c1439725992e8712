/*
 * Settings form: it lets the user set a "show private" flag, change the stored password and set a
 * maximum record time, reading and writing rows of a Settings table through the database helper.
 * Row id=1 holds the password and row id=2 holds "Y" or "N" for the private flag. Checking the
 * private box opens a panel that asks for the password, which okBtn_Click or cancelBtn_Click
 * closes. toRefresh remembers whether views must reload on the next save. saveIcon_Click
 * validates, writes the rows, refreshes calMain's current view and returns to it, while the
 * toolbar switches to sibling forms held on calMain.
 */
namespace voiceCal
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlServerCe;

	public class Settings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox newPassTxtBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox oldPassTxtBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox saveIcon;
		private System.Windows.Forms.TextBox conPassTxtBox;
		private database db;
		private System.Windows.Forms.CheckBox privateChk;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox enterPassTxtBox;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.ToolBar mainToolBar;
		private System.Windows.Forms.ToolBarButton calendar;
		private System.Windows.Forms.ToolBarButton recorder;
		private System.Windows.Forms.ToolBarButton notes;
		private System.Windows.Forms.ToolBarButton task;
        private System.Windows.Forms.ToolBarButton wallet;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ImageList toolBarImageList;
		private VCal calMain;
		private System.Windows.Forms.Label secLbl;
		private System.Windows.Forms.TextBox secTxtBox;
		private System.Windows.Forms.Label label6;
        private VELMETO.Windows.Forms.Labels.ClickLabel unlockLbl;
		/// <summary>
		/// Set when the private flag may have changed; the next saveIcon_Click reloads calMain,
		/// marks the created task, note and recorder forms for refresh and clears it.
		/// </summary>
		private bool toRefresh;
		/// <summary>
		/// Recording limit in seconds; starts at 60 and is replaced only by a secTxtBox value that
		/// parses to 60 or less.
		/// </summary>
		public int recordMax;

		public Settings(VCal calMainIn)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.InitializeComponent();
			this.db = new database();
			this.calMain = calMainIn;
			this.toRefresh = false;
			this.recordMax = 60;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Settings));
			this.label1 = new System.Windows.Forms.Label();
			this.newPassTxtBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.oldPassTxtBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.conPassTxtBox = new System.Windows.Forms.TextBox();
			this.saveIcon = new System.Windows.Forms.PictureBox();
			this.privateChk = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.enterPassTxtBox = new System.Windows.Forms.TextBox();
			this.toolBarImageList = new System.Windows.Forms.ImageList();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.mainToolBar = new System.Windows.Forms.ToolBar();
			this.calendar = new System.Windows.Forms.ToolBarButton();
			this.recorder = new System.Windows.Forms.ToolBarButton();
			this.notes = new System.Windows.Forms.ToolBarButton();
			this.task = new System.Windows.Forms.ToolBarButton();
			this.wallet = new System.Windows.Forms.ToolBarButton();
			this.label6 = new System.Windows.Forms.Label();
			this.secTxtBox = new System.Windows.Forms.TextBox();
			this.secLbl = new System.Windows.Forms.Label();
            this.unlockLbl = new VELMETO.Windows.Forms.Labels.ClickLabel();
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 72);
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.Text = "New Password:";
			//
			// newPassTxtBox
			//
			this.newPassTxtBox.Location = new System.Drawing.Point(104, 72);
			this.newPassTxtBox.MaxLength = 16;
			this.newPassTxtBox.PasswordChar = '*';
			this.newPassTxtBox.Size = new System.Drawing.Size(120, 22);
			this.newPassTxtBox.Text = "";
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.Text = "Old Password:";
			//
			// oldPassTxtBox
			//
			this.oldPassTxtBox.Location = new System.Drawing.Point(104, 40);
			this.oldPassTxtBox.MaxLength = 16;
			this.oldPassTxtBox.PasswordChar = '*';
			this.oldPassTxtBox.Size = new System.Drawing.Size(120, 22);
			this.oldPassTxtBox.Text = "";
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Size = new System.Drawing.Size(80, 32);
			this.label3.Text = "Confirm New Password:";
			//
			// conPassTxtBox
			//
			this.conPassTxtBox.Location = new System.Drawing.Point(104, 104);
			this.conPassTxtBox.MaxLength = 16;
			this.conPassTxtBox.PasswordChar = '*';
			this.conPassTxtBox.Size = new System.Drawing.Size(120, 22);
			this.conPassTxtBox.Text = "";
			//
			// saveIcon
			//
			this.saveIcon.Image = ((System.Drawing.Image)(resources.GetObject("saveIcon.Image")));
			this.saveIcon.Size = new System.Drawing.Size(16, 16);
			this.saveIcon.Click += new System.EventHandler(this.saveIcon_Click);
			//
			// privateChk
			//
			this.privateChk.Location = new System.Drawing.Point(8, 168);
			this.privateChk.Size = new System.Drawing.Size(96, 24);
			this.privateChk.Text = "Show Private";
			this.privateChk.CheckedChanged += new System.EventHandler(this.privateChk_CheckedChanged);
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.Text = "Enter Password:";
			//
			// label5
			//
			this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Size = new System.Drawing.Size(152, 16);
			this.label5.Text = "Change Password";
			//
			// panel1
			//
			this.panel1.BackColor = System.Drawing.Color.FloralWhite;
			this.panel1.Controls.Add(this.cancelBtn);
			this.panel1.Controls.Add(this.okBtn);
			this.panel1.Controls.Add(this.enterPassTxtBox);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Location = new System.Drawing.Point(8, 192);
			this.panel1.Size = new System.Drawing.Size(224, 72);
			this.panel1.Visible = false;
			//
			// cancelBtn
			//
			this.cancelBtn.Location = new System.Drawing.Point(160, 40);
			this.cancelBtn.Size = new System.Drawing.Size(56, 24);
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			//
			// okBtn
			//
			this.okBtn.Location = new System.Drawing.Point(120, 40);
			this.okBtn.Size = new System.Drawing.Size(32, 24);
			this.okBtn.Text = "OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			//
			// enterPassTxtBox
			//
			this.enterPassTxtBox.Location = new System.Drawing.Point(112, 8);
			this.enterPassTxtBox.MaxLength = 500;
			this.enterPassTxtBox.PasswordChar = '*';
			this.enterPassTxtBox.Size = new System.Drawing.Size(104, 22);
			this.enterPassTxtBox.Text = "";
			//
			// mainToolBar
			//
			this.mainToolBar.Buttons.Add(this.calendar);
			this.mainToolBar.Buttons.Add(this.recorder);
			this.mainToolBar.Buttons.Add(this.notes);
			this.mainToolBar.Buttons.Add(this.task);
			this.mainToolBar.Buttons.Add(this.wallet);
			this.mainToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mainToolBar.ImageList = this.toolBarImageList;
			this.mainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.mainToolBar_ButtonClick);
			//
			// calendar
			//
			this.calendar.ImageIndex = 0;
			//
			// recorder
			//
			this.recorder.ImageIndex = 1;
			//
			// notes
			//
			this.notes.ImageIndex = 2;
			//
			// task
			//
			this.task.ImageIndex = 3;
			//
			// wallet
			//
			this.wallet.ImageIndex = 4;
			//
			// toolBarImageList
			//
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			//
			// pictureBox1
			//
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(240, 272);
			//
			// secLbl
			//
			this.secLbl.Location = new System.Drawing.Point(160, 144);
			this.secLbl.Size = new System.Drawing.Size(48, 16);
			this.secLbl.Text = "seconds";

			//
			// secTxtBox
			//
			this.secTxtBox.Location = new System.Drawing.Point(120, 136);
			this.secTxtBox.MaxLength = 2;
			this.secTxtBox.Size = new System.Drawing.Size(32, 22);
			this.secTxtBox.Text = "";
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(8, 144);
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.Text = "Max. Record Time:";
			//
			// unlockLbl
			//
			this.unlockLbl.BackColor = System.Drawing.Color.RosyBrown;
			this.unlockLbl.BorderColor = System.Drawing.Color.Black;
			this.unlockLbl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.unlockLbl.ForeColor = System.Drawing.SystemColors.Window;
			this.unlockLbl.Location = new System.Drawing.Point(200, 0);
			this.unlockLbl.Size = new System.Drawing.Size(40, 16);
			this.unlockLbl.Text = "Unlock";
			this.unlockLbl.TextAlignment = System.Drawing.ContentAlignment.TopCenter;
			this.unlockLbl.Click += new System.EventHandler(this.unlockLbl_Click);
			//
			// Settings
			//
			this.BackColor = System.Drawing.Color.FloralWhite;
			this.ClientSize = new System.Drawing.Size(240, 300);
			this.Controls.Add(this.unlockLbl);
			this.Controls.Add(this.secLbl);
			this.Controls.Add(this.secTxtBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.privateChk);
			this.Controls.Add(this.saveIcon);
			this.Controls.Add(this.conPassTxtBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.oldPassTxtBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.newPassTxtBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.mainToolBar);
			this.Text = "Settings";
			this.GotFocus += new System.EventHandler(this.Settings_GotFocus);
			this.Load += new System.EventHandler(this.Settings_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(VCal.hideOnClose);

		}


		/// <summary>
		/// Saves settings. With all three password boxes empty only the private flag is written.
		/// With all three filled, the old password is checked against row id=1 before the new
		/// password and the flag are written. Otherwise the first empty box, in the order old, new,
		/// confirm, is reported.
		/// </summary>
		private void saveIcon_Click(object sender, System.EventArgs e)
		{
			// Every handler here except unlockLbl_Click acts only when calMain.checkExpire(7)
			// returns false.
			if(this.calMain.checkExpire(7) == false)
			{
				if(this.toRefresh)
				{
					// Sibling forms that are still null are skipped; each only gets its refresh
					// flag set.
					this.calMain.reload();

					if(this.calMain.taskMain != null)
						this.calMain.taskMain.refresh = true;
					if(this.calMain.noteMain != null)
						this.calMain.noteMain.refresh = true;
					if(this.calMain.recordMain != null)
						this.calMain.recordMain.refresh = true;

					this.toRefresh = false;
				}

				string sSQL = "";
				string chkP = "";

				// Stored as one character, matching the "Y" test in Settings_Load.
				if(privateChk.Checked)
					chkP = "Y";
				else
					chkP = "N";
			
				if(oldPassTxtBox.Text.Equals("")&&newPassTxtBox.Text.Equals("")&&conPassTxtBox.Text.Equals(""))
				{
					sSQL = "UPDATE Settings SET setField='" + chkP + "' WHERE id=2";

					this.db.openConn();
					this.db.executeUpdate(sSQL);
					this.db.closeConn();

					// Reload only the calMain view for the selected tab: 0 highlighted dates, 1
					// day, 2 week, 3 month; any other index reloads nothing.
					switch(this.calMain.dailyTab.SelectedIndex)
					{
						case 0:
							this.calMain.getHighLightDates();
							break;
						case 1:
							this.calMain.loadDayList(sender, e);
							break;
						case 2:
							this.calMain.loadWeekList(sender, e);
							break;
						case 3:
							this.calMain.loadMonthList(sender, e);
							break;
					}

					// Convert.ToInt32 throws on empty or non-numeric text, which the catch
					// reports; "75" is reset to "60" with the form left open, while "30" sets
					// recordMax to 30 and returns to calMain.
					try
					{
						if(System.Convert.ToInt32(secTxtBox.Text) > 60)
						{
							MessageBox.Show("Max. recording time is 60 seconds");
							this.secTxtBox.Text = "60";
						}
						else
						{
							this.recordMax = System.Convert.ToInt32(secTxtBox.Text);
							this.calMain.Show();
							this.Hide();
						}
					}
					catch(Exception )
					{
						MessageBox.Show("Only numbers are allowed for max. recording time");
					}
						
				}
				else if(oldPassTxtBox.Text.Equals(""))
					MessageBox.Show("Please enter old password");
				else if(newPassTxtBox.Text.Equals(""))
					MessageBox.Show("Please enter new password");
				else if(conPassTxtBox.Text.Equals(""))
					MessageBox.Show("Please enter confirm password");
				else
				{
					sSQL = "SELECT setField FROM settings WHERE id=1";
					this.db.openConn();

					SqlCeDataReader reader = this.db.executeQuery(sSQL);

					string passChk="";

					// If several rows match, the last one read wins; with none, passChk stays
					// empty.
					while(reader.Read())
					{
						passChk = reader.GetString(0);
					}

					reader.Close();
					this.db.closeConn();

					// Exact, case-sensitive comparison with the stored password.
					if(oldPassTxtBox.Text.Equals(passChk))
					{
						if(conPassTxtBox.Text.Equals(newPassTxtBox.Text))
						{
							// Single quotes are doubled so the password stays one SQL string
							// literal, e.g. it's becomes it''s.
							sSQL = "UPDATE Settings SET setField='" + newPassTxtBox.Text.Replace("'", "''") + "' WHERE id=1";

							db.openConn();
							db.executeUpdate(sSQL);
							db.closeConn();

							sSQL = "UPDATE Settings SET setField='" + chkP + "' WHERE id=2";

							db.openConn();
							db.executeUpdate(sSQL);
							db.closeConn();

							try
							{
								if(System.Convert.ToInt32(secTxtBox.Text) > 60)
								{
									MessageBox.Show("Max. recording time is 60 seconds");
									this.secTxtBox.Text = "60";
								}
								else
								{
									this.recordMax = System.Convert.ToInt32(secTxtBox.Text);
									this.calMain.Show();
									this.Hide();
								}
							}
							catch(Exception )
							{
								MessageBox.Show("Only numbers are allowed for max. recording time");
							}
						}
						else
							MessageBox.Show("New Password Does Not Match");
					}
					else
						MessageBox.Show("Invalid Old Password");
				}
			}
		}

		/// <summary>
		/// Public so it can be called again before reshowing the form; loads the flag from row id=2
		/// and shows recordMax in secTxtBox.
		/// </summary>
		public void Settings_Load(object sender, System.EventArgs e)
		{
			string sSQL;

			sSQL = "SELECT setField FROM Settings WHERE id=2";
			this.db.openConn();

			SqlCeDataReader reader = this.db.executeQuery(sSQL);

			string chkP="";

			while(reader.Read())
			{
				chkP = reader.GetString(0);
			}

			this.db.closeConn();

			if(chkP.Equals("Y"))
				privateChk.Checked = true;
			else
				privateChk.Checked = false;

			// Setting privateChk.Checked above may raise privateChk_CheckedChanged, which can open
			// the panel and disable controls; these resets run afterwards so the form opens with
			// the panel hidden and every control enabled.
			this.oldPassTxtBox.Text = "";
			this.newPassTxtBox.Text = "";
			this.conPassTxtBox.Text = "";
			this.panel1.Visible = false;

			saveIcon.Enabled = true;
			newPassTxtBox.Enabled = true;
			oldPassTxtBox.Enabled = true;
			conPassTxtBox.Enabled = true;
			privateChk.Enabled = true;

			secTxtBox.Text = recordMax.ToString();
		}

		/// <summary>
		/// Checking asks for the password and locks the other controls until okBtn or cancelBtn
		/// closes the panel; unchecking needs no password and only marks toRefresh.
		/// </summary>
		private void privateChk_CheckedChanged(object sender, System.EventArgs e)
		{
			if(privateChk.Checked)
			{
				saveIcon.Enabled = false;
				newPassTxtBox.Enabled = false;
				oldPassTxtBox.Enabled = false;
				conPassTxtBox.Enabled = false;
				privateChk.Enabled = false;
				enterPassTxtBox.Text = "";
				panel1.Visible = true;

			}
			else
			{
				this.toRefresh = true;
				panel1.Visible = false;
			}
		}

		/// <summary>
		/// Checks the text typed in the panel against the stored password in row id=1, then unlocks
		/// the controls and hides the panel.
		/// </summary>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			if(this.calMain.checkExpire(7) == false)
			{
				// Set before the check, so the next save reloads views whatever the comparison
				// gives.
				this.toRefresh = true;

				string sSQL = "SELECT setField FROM settings WHERE id=1";
				this.db.openConn();

				SqlCeDataReader reader = this.db.executeQuery(sSQL);

				string passChk="";

				while(reader.Read())
				{
					passChk = reader.GetString(0);
				}

				reader.Close();
				this.db.closeConn();

				if(enterPassTxtBox.Text.Equals(passChk)==false)
				{
					MessageBox.Show("Invalid Password");
					panel1.Visible = false;
					privateChk.Checked = false;
				}
			
				saveIcon.Enabled = true;
				newPassTxtBox.Enabled = true;
				oldPassTxtBox.Enabled = true;
				conPassTxtBox.Enabled = true;
				privateChk.Enabled = true;
				panel1.Visible = false;
				privateChk.Checked = true;
			}
		}

		/// <summary>
		/// Unchecks the box and unlocks the controls; the uncheck also runs
		/// privateChk_CheckedChanged.
		/// </summary>
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{	
			if(this.calMain.checkExpire(7) == false)
			{
				this.toRefresh = false;

				saveIcon.Enabled = true;
				newPassTxtBox.Enabled = true;
				oldPassTxtBox.Enabled = true;
				conPassTxtBox.Enabled = true;
				privateChk.Enabled = true;
				privateChk.Checked = false;
				panel1.Visible = false;
			}
		}


		/// <summary>
		/// Buttons by position: 0 calendar, 1 recorder, 2 notes, 3 task, 4 wallet. Sibling forms
		/// live on calMain, are created on first use and reused, reloaded through their load
		/// handler and shown in place of this form.
		/// </summary>
		private void mainToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(this.calMain.checkExpire(7) == false)
			{
				switch(this.mainToolBar.Buttons.IndexOf(e.Button))
				{
					case 0:
						this.calMain.getHighLightDates();
						this.calMain.dailyTab.SelectedIndex = 0;
						this.calMain.Show();
						this.Hide();
						break;
					case 1:
					
						if(this.calMain.recordMain == null)
							this.calMain.recordMain = new RecorderMain(this.calMain);
						
						this.calMain.recordMain.RecorderMain_Load(sender, e);
				
						this.calMain.recordMain.Show();
						this.Hide();
						break;
					case 2:
				
						if(this.calMain.noteMain == null)
							this.calMain.noteMain = new NotesMain(this.calMain);
						
						this.calMain.noteMain.NotesMain_Load(sender, e);
				
						this.calMain.noteMain.Show();
						this.Hide();
						break;
					case 3:

						if(this.calMain.taskMain == null)
							this.calMain.taskMain = new TaskMain(this.calMain);
						
						this.calMain.taskMain.TaskMain_Load(sender, e);
				
						this.calMain.taskMain.Show();
						this.Hide();
						break;

					// Opens calMain's Password form with preFormIndex 6 and, unlike the other
					// buttons, leaves this form visible.
					case 4:
						if(this.calMain.passForm == null)
							this.calMain.passForm = new Password(this.calMain);
						this.calMain.passForm.preFormIndex = 6;
						this.calMain.passForm.Password_Load(sender, e);
				
						this.calMain.passForm.Show();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Shows calMain's trialForm without the checkExpire test the other handlers use.
		/// </summary>
		private void unlockLbl_Click(object sender, System.EventArgs e)
		{
			this.calMain.trialForm.Show();
			this.Hide();
		}

		/// <summary>
		/// Re-evaluated on each focus: the unlock label is hidden once calMain.exitTrial is true.
		/// </summary>
		public void Settings_GotFocus(object sender, System.EventArgs e)
		{
			if(this.calMain.exitTrial)
			{
				this.unlockLbl.Visible = false;
			}
			else
			{
				this.unlockLbl.Visible = true;
			}
		}
	}
}
