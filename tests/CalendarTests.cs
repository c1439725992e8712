/*
 * Drives the calendar and Settings through the Program harness, which starts the program at the
 * trial screen and runs each lambda as one timer tick of its message loop. openSettings and
 * showPrivate are shared steps that ScreenTests also uses, and openSettings comes first in each
 * test because every later step reads forms that it opens. Each test then checks what the screens
 * show, which message boxes the harness closed, and what the data file holds once the loop has
 * ended.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace voiceCal.Tests
{
	[TestFixture]
	public class CalendarTests
	{
		/// <summary>
		/// Continues the trial to the calendar and opens Settings from its toolbar.
		/// </summary>
		public static void openSettings()
		{
			Program.click(Program.form<Trial>(), "trialBtn");
			Assert.IsTrue(Program.shown<VCal>());
			Assert.IsFalse(Program.shown<Trial>());
			// The calendar's toolbar holds pictures 1 to 5, so its button 4 is picture 5
			// (settings), button 0 is the recorder and button 2 is tasks.
			Program.tool(Program.form<VCal>(), 4);
			Assert.IsTrue(Program.shown<Settings>());
			Assert.IsFalse(Program.shown<VCal>());
		}

		/// <summary>
		/// Checks Show Private, confirms it with the password and saves Settings.
		/// </summary>
		public static void showPrivate()
		{
			Settings settings = Program.form<Settings>();
			Program.click(settings, "privateChk");
			Program.type(settings, "enterPassTxtBox", "voicecal");
			((Button)Program.get(settings, "okBtn")).PerformClick();
			Program.click(settings, "saveIcon");
			Assert.IsFalse(Program.shown<Settings>());
			Assert.IsTrue(Program.shown<VCal>());
		}

		[Test]
		public void CalendarListsAndBoldsAppointmentsAndPrivateOnesAfterShowPrivate()
		{
			DateTime today = DateTime.Today;
			Program program = new Program();
			// Seeds a public appointment today and a private one tomorrow, so the private one
			// stays out of the bold dates and the lists until Show Private is saved.
			program.seed("INSERT INTO Appointments VALUES (date('now', 'localtime') || ' 10:00', 'Dentist', 'N')",
				"INSERT INTO Appointments VALUES (date('now', 'localtime', '+1 day') || ' 09:00', 'Surprise', 'Y')");
			program.run(() =>
			{
				openSettings();
				Program.tool(Program.form<Settings>(), 0);
				VCal cal = Program.form<VCal>();
				Assert.AreEqual(new DateTime[] { today }, ((MonthCalendar)Program.get(cal, "monthCalendar")).BoldedDates);
				cal.dailyTab.SelectedIndex = 1;
				// The lists start at the calendar's selected date, today by default, and show each
				// entry as "d/M HH:mm subject".
				Assert.AreEqual(today.ToString("d/M") + " 10:00 Dentist\n", Program.items(cal, "dayList"));
				cal.dailyTab.SelectedIndex = 2;
				Assert.AreEqual(today.ToString("d/M") + " 10:00 Dentist\n", Program.items(cal, "weekList"));
				Program.tool(cal, 4);
				showPrivate();
				// No tab change follows showPrivate, so the week list holds Surprise only if
				// showing the calendar again refilled the selected tab through
				// VCal_VisibleChanged.
				StringAssert.EndsWith(" 09:00 Surprise\n", Program.items(cal, "weekList"));
				cal.dailyTab.SelectedIndex = 0;
				Assert.AreEqual(new DateTime[] { today, today.AddDays(1) }, ((MonthCalendar)Program.get(cal, "monthCalendar")).BoldedDates);
			});
		}

		[Test]
		public void AWrongPasswordLeavesPrivateItemsHidden()
		{
			Program program = new Program();
			program.run(openSettings, () =>
			{
				Settings settings = Program.form<Settings>();
				Program.click(settings, "privateChk");
				Program.type(settings, "enterPassTxtBox", "wrong");
				((Button)Program.get(settings, "okBtn")).PerformClick();
				// The wrong password opens a message box that the harness closes and records,
				// which lets PerformClick return; Save then stays disabled while the password is
				// asked for again.
				Assert.IsFalse(((Control)Program.get(settings, "saveIcon")).Enabled, "asked again");
				((Button)Program.get(settings, "cancelBtn")).PerformClick();
				Program.click(settings, "saveIcon");
			});
			Assert.AreEqual(new object[] { "Invalid Password" }, program.messages.ToArray());
			// Settings row 2 is Show Private, still 'N'.
			Assert.AreEqual("N", Program.value("SELECT setField FROM Settings WHERE id=2"));
		}

		[Test]
		public void SettingsAnswersEachCheckAndStoresARightChange()
		{
			Program program = new Program();
			program.run(openSettings, () =>
			{
				Settings settings = Program.form<Settings>();
				// Each row gives the old password, new, confirm and maximum recording seconds,
				// saved in turn; the first seven are each refused with one message, in order. Row
				// six shows that blank password fields skip the password checks, and that 61 fails
				// because 60 is the limit; only the last row, with the starting password voicecal,
				// saves and closes Settings.
				string[][] entries = {
					new string[] { "", "new", "new", "60" },
					new string[] { "old", "", "", "60" },
					new string[] { "old", "new", "", "60" },
					new string[] { "wrong", "new", "new", "60" },
					new string[] { "voicecal", "new", "other", "60" },
					new string[] { "", "", "", "61" },
					new string[] { "", "", "", "x" },
					new string[] { "voicecal", "new", "new", "30" } };
				foreach (string[] entry in entries)
				{
					Program.type(settings, "oldPassTxtBox", entry[0]);
					Program.type(settings, "newPassTxtBox", entry[1]);
					Program.type(settings, "conPassTxtBox", entry[2]);
					Program.type(settings, "secTxtBox", entry[3]);
					Program.click(settings, "saveIcon");
				}
				Assert.IsFalse(Program.shown<Settings>());
				Assert.IsTrue(Program.shown<VCal>());
				Assert.AreEqual(30, settings.recordMax);
			});
			Assert.AreEqual(new object[] { "Please enter old password", "Please enter new password",
				"Please enter confirm password", "Invalid Old Password", "New Password Does Not Match",
				"Max. recording time is 60 seconds", "Only numbers are allowed for max. recording time" },
				program.messages.ToArray());
			// Row 1 holds the password, now the last row's new one.
			Assert.AreEqual("new", Program.value("SELECT setField FROM Settings WHERE id=1"));
		}

		[Test]
		public void AfterExpiryTheToolbarAndSaveShowTheExpiredTrial()
		{
			Program program = new Program();
			program.run(openSettings, () =>
			{
				program.seed("UPDATE Settings SET expDate='2000-1-1' WHERE id=8");
				Program.click(Program.form<Settings>(), "saveIcon");
				Assert.IsFalse(Program.shown<Settings>());
				Trial trial = Program.form<Trial>();
				Assert.IsTrue(trial.Visible);
				Assert.AreEqual("Your trial had expired", trial.trialLbl.Text);
				Assert.IsFalse(trial.trialBtn.Visible);
				Assert.IsTrue(trial.exitBtn.Visible);
			}, () =>
			{
				Program.form<Trial>().Hide();
				Program.form<VCal>().Show();
				// Button 2 is tasks; checkExpire(0) hides the calendar and shows the trial before
				// openScreen runs, so no TaskMain is ever made.
				Program.tool(Program.form<VCal>(), 2);
				Assert.IsFalse(Program.shown<VCal>());
				Assert.IsFalse(Program.shown<TaskMain>());
				Assert.IsTrue(Program.shown<Trial>());
			});
		}

		[Test]
		public void ClosingAScreenHidesItAndClosingTheCalendarEndsTheProgram()
		{
			Program program = new Program();
			program.run(openSettings, () =>
			{
				// The test expects Close only to hide Settings, since the toolbar shows the same
				// form again below.
				Program.form<Settings>().Close();
				Assert.IsFalse(Program.shown<Settings>());
				Program.form<VCal>().Show();
				Program.tool(Program.form<VCal>(), 4);
				Assert.IsTrue(Program.shown<Settings>());
				// Closing the calendar runs VCal_FormClosed, whose Application.Exit closes every
				// open form.
				Program.form<VCal>().Close();
				Assert.AreEqual(0, Application.OpenForms.Count);
			});
		}
	}
}
