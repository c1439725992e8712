namespace voiceCal
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.SqlServerCe;

	/// <summary>
	/// The calendar, the main screen that every other screen returns to: a month calendar with the
	/// dates of appointments in bold, and the appointments of the day, the seven days and the month
	/// from the date picked on it.
	/// </summary>
	public class VCal : System.Windows.Forms.Form
	{
		public bool exitTrial;
		public Trial trialForm;
		public Settings setForm;
		public Password passForm;
		public NotesMain noteMain;
		public RecorderMain recordMain;
		public TaskMain taskMain;
		public System.Windows.Forms.Form apptForm;
		public System.Windows.Forms.TabControl dailyTab;
		private System.Windows.Forms.MonthCalendar monthCalendar;
		private System.Windows.Forms.ListBox dayList;
		private System.Windows.Forms.ListBox weekList;
		private System.Windows.Forms.ListBox monthList;
		private System.Windows.Forms.ImageList toolBarImageList;
		private database db;
		private bool toReload;

		public VCal(Trial trialIn)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.InitializeComponent();
			this.db = new database();
			this.trialForm = trialIn;
			this.toReload = false;
			this.getHighLightDates();
			Cursor.Current = Cursors.Default;
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VCal));
			this.dailyTab = new System.Windows.Forms.TabControl();
			this.monthCalendar = new System.Windows.Forms.MonthCalendar();
			this.dayList = new System.Windows.Forms.ListBox();
			this.weekList = new System.Windows.Forms.ListBox();
			this.monthList = new System.Windows.Forms.ListBox();
			this.toolBarImageList = new System.Windows.Forms.ImageList();
			//
			// dailyTab
			//
			this.dailyTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dailyTab.TabPages.Add("Calendar");
			this.dailyTab.TabPages.Add("Day");
			this.dailyTab.TabPages.Add("Week");
			this.dailyTab.TabPages.Add("Month");
			this.dailyTab.TabPages[0].Controls.Add(this.monthCalendar);
			this.dailyTab.TabPages[1].Controls.Add(this.dayList);
			this.dailyTab.TabPages[2].Controls.Add(this.weekList);
			this.dailyTab.TabPages[3].Controls.Add(this.monthList);
			this.dailyTab.SelectedIndexChanged += new System.EventHandler(this.dailyTab_SelectedIndexChanged);
			this.monthCalendar.Font = new System.Drawing.Font("Tahoma", 8F);
			this.dayList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.weekList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthList.Dock = System.Windows.Forms.DockStyle.Fill;
			//
			// toolBarImageList: calendar, recorder, notes, tasks, wallet, settings
			//
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.toolBarImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			//
			// VCal
			//
			this.BackColor = System.Drawing.Color.FloralWhite;
			this.Controls.Add(this.dailyTab);
			this.addToolBar(this, 0, 0, 1, 2, 3, 4, 5);
			this.Text = "VOICE-CAL";
			this.VisibleChanged += new System.EventHandler(this.VCal_VisibleChanged);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VCal_FormClosed);
		}

		/// <summary>
		/// Puts a toolbar like Settings' mainToolBar on a screen, a button for each picture named
		/// (0 calendar, 1 recorder, 2 notes, 3 tasks, 4 wallet, 5 settings). A click goes through
		/// checkExpire(formIndex) first; the wallet's password prompt gets walletIndex.
		/// </summary>
		public void addToolBar(Form screen, int formIndex, int walletIndex, params int[] pictures)
		{
			ToolBar toolBar = new ToolBar();
			toolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			toolBar.ImageList = this.toolBarImageList;
			foreach (int picture in pictures)
			{
				ToolBarButton button = new ToolBarButton();
				button.ImageIndex = picture;
				toolBar.Buttons.Add(button);
			}
			toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
			{
				if (this.checkExpire(formIndex) == false)
					this.openScreen(screen, e.Button.ImageIndex, walletIndex);
			};
			screen.Controls.Add(toolBar);
		}

		private void openScreen(Form from, int picture, int walletIndex)
		{
			Form next = this;
			switch (picture)
			{
				case 0:
					this.getHighLightDates();
					this.dailyTab.SelectedIndex = 0;
					break;
				case 1:
					if (this.recordMain == null)
						this.recordMain = new RecorderMain(this);
					this.recordMain.RecorderMain_Load(from, EventArgs.Empty);
					next = this.recordMain;
					break;
				case 2:
					if (this.noteMain == null)
						this.noteMain = new NotesMain(this);
					this.noteMain.NotesMain_Load(from, EventArgs.Empty);
					next = this.noteMain;
					break;
				case 3:
					if (this.taskMain == null)
						this.taskMain = new TaskMain(this);
					this.taskMain.TaskMain_Load(from, EventArgs.Empty);
					next = this.taskMain;
					break;
				case 4:
					if (this.passForm == null)
						this.passForm = new Password(this);
					this.passForm.preFormIndex = walletIndex;
					this.passForm.Password_Load(from, EventArgs.Empty);
					this.passForm.Show();
					return;
				case 5:
					if (this.setForm == null)
						this.setForm = new Settings(this);
					this.setForm.Settings_Load(from, EventArgs.Empty);
					this.setForm.Settings_GotFocus(from, EventArgs.Empty);
					next = this.setForm;
					break;
			}
			next.Show();
			if (next != from)
				from.Hide();
		}

		/// <summary>
		/// In a trial after its expiry date, hides the form named (0 the calendar, 1 notes, 2 the
		/// recorder, 3 tasks, 4 the password prompt, 5 the wallet, 7 settings), shows the trial
		/// screen as expired and returns true; otherwise returns false.
		/// </summary>
		public bool checkExpire(int formIndex)
		{
			if (this.exitTrial)
				return false;

			DateTime now = DateTime.Today;
			DateTime exp = now;
			this.db.openConn();
			SqlCeDataReader reader = this.db.executeQuery("SELECT expDate FROM Settings WHERE id=8");
			while (reader.Read())
				exp = reader.GetDateTime(0);
			this.db.closeConn();

			if (now.CompareTo(exp) <= 0)
				return false;

			switch (formIndex)
			{
				case 0:
					this.Hide();
					break;
				case 1:
					this.noteMain.Hide();
					break;
				case 2:
					this.recordMain.Hide();
					break;
				case 3:
					this.taskMain.Hide();
					break;
				case 4:
					this.passForm.Hide();
					break;
				case 5:
					this.passForm.walletMain.Hide();
					break;
				case 7:
					this.setForm.Hide();
					break;
			}
			this.trialForm.trialLbl.Text = "Your trial had expired";
			this.trialForm.trialBtn.Visible = false;
			this.trialForm.exitBtn.Visible = true;
			this.trialForm.exitBtn.Location = new Point(96, 48);
			this.trialForm.Show();
			return true;
		}

		/// <summary>
		/// Settings row 2: true when private items are shown.
		/// </summary>
		public bool showPrivate()
		{
			string chkP = "";
			this.db.openConn();
			SqlCeDataReader reader = this.db.executeQuery("SELECT setField FROM Settings WHERE id=2");
			while (reader.Read())
				chkP = reader.GetString(0);
			this.db.closeConn();
			return chkP.Equals("Y");
		}

		/// <summary>
		/// The appointments that may be shown, each its date and subject: a private one only when
		/// Show Private is on.
		/// </summary>
		private ArrayList readAppointments()
		{
			bool showAll = this.showPrivate();
			ArrayList appts = new ArrayList();
			this.db.openConn();
			SqlCeDataReader reader = this.db.executeQuery("SELECT apptDate, subject, private FROM Appointments ORDER BY apptDate");
			while (reader.Read())
			{
				if (showAll || reader.GetString(2).Equals("Y") == false)
					appts.Add(new DictionaryEntry(reader.GetDateTime(0), reader.GetString(1)));
			}
			this.db.closeConn();
			return appts;
		}

		public void getHighLightDates()
		{
			ArrayList dates = new ArrayList();
			foreach (DictionaryEntry appt in this.readAppointments())
				dates.Add(((DateTime)appt.Key).Date);
			this.monthCalendar.BoldedDates = (DateTime[])dates.ToArray(typeof(DateTime));
		}

		private void listAppointments(ListBox list, DateTime end)
		{
			DateTime start = this.monthCalendar.SelectionStart.Date;
			list.Items.Clear();
			foreach (DictionaryEntry appt in this.readAppointments())
			{
				DateTime date = (DateTime)appt.Key;
				if (date >= start && date < end)
					list.Items.Add(date.ToString("d/M HH:mm ") + appt.Value);
			}
		}

		/// <summary>
		/// The day's appointments.
		/// </summary>
		public void loadDayList(object sender, System.EventArgs e)
		{
			this.listAppointments(this.dayList, this.monthCalendar.SelectionStart.Date.AddDays(1));
		}

		/// <summary>
		/// The seven days' appointments.
		/// </summary>
		public void loadWeekList(object sender, System.EventArgs e)
		{
			this.listAppointments(this.weekList, this.monthCalendar.SelectionStart.Date.AddDays(7));
		}

		/// <summary>
		/// The month's appointments.
		/// </summary>
		public void loadMonthList(object sender, System.EventArgs e)
		{
			this.listAppointments(this.monthList, this.monthCalendar.SelectionStart.Date.AddMonths(1));
		}

		private void dailyTab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (this.dailyTab.SelectedIndex)
			{
				case 0:
					this.getHighLightDates();
					break;
				case 1:
					this.loadDayList(sender, e);
					break;
				case 2:
					this.loadWeekList(sender, e);
					break;
				case 3:
					this.loadMonthList(sender, e);
					break;
			}
		}

		/// <summary>
		/// Settings calls it when Show Private has changed: the views are filled afresh the next
		/// time the calendar is shown.
		/// </summary>
		public void reload()
		{
			this.toReload = true;
		}

		private void VCal_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible && this.toReload)
			{
				this.toReload = false;
				this.dailyTab_SelectedIndexChanged(sender, e);
			}
		}

		private void VCal_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Closing any other screen's window hides it, as on the handheld, so that it opens again.
		/// </summary>
		public static void hideOnClose(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				((Form)sender).Hide();
			}
		}
	}
}
