/*
 * Drives the list screens and the wallet from Settings through the Program harness, after
 * CalendarTests.openSettings, on seeded rows. check opens one screen from Settings' toolbar,
 * compares its list and returns to Settings through the calendar, so calls to it can be chained.
 * The last test writes a wave file for the recorder to open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace voiceCal.Tests
{
	[TestFixture]
	public class ScreenTests
	{
		/// <summary>
		/// Opens a screen with Settings' toolbar button, checks its list, and goes back to Settings
		/// through the screen's calendar button.
		/// </summary>
		private static void check<T>(int button, string expected) where T : Form
		{
			Program.tool(Program.form<Settings>(), button);
			Assert.IsTrue(Program.shown<T>(), typeof(T).Name);
			Assert.IsFalse(Program.shown<Settings>());
			Assert.AreEqual(expected, Program.items(Program.form<T>(), "itemList"));
			// Button 0 on each list screen is picture 0, the calendar, and the calendar's button 4
			// is settings, so the next check starts on Settings.
			Program.tool(Program.form<T>(), 0);
			Assert.IsTrue(Program.shown<VCal>());
			Program.tool(Program.form<VCal>(), 4);
		}

		[Test]
		public void SettingsOpensEachScreenAndPrivateRowsShowAfterShowPrivate()
		{
			Program program = new Program();
			// Each table gets one public row and one private row flagged 'Y'.
			program.seed("INSERT INTO Records VALUES ('memo.wav', 'N')", "INSERT INTO Records VALUES ('secret.wav', 'Y')",
				"INSERT INTO Notes VALUES ('Shopping', 'N')", "INSERT INTO Notes VALUES ('Diary', 'Y')",
				"INSERT INTO Tasks VALUES ('Call Bob', 'N')", "INSERT INTO Tasks VALUES ('Party', 'Y')");
			program.run(CalendarTests.openSettings, () =>
			{
				check<RecorderMain>(1, "memo.wav\n");
				check<NotesMain>(2, "Shopping\n");
				check<TaskMain>(3, "Call Bob\n");
				CalendarTests.showPrivate();
				Program.tool(Program.form<VCal>(), 4);
				// fill lists again only when refresh is set, so this second pass needs the Show
				// Private save to mark each screen for refilling.
				check<RecorderMain>(1, "memo.wav\nsecret.wav\n");
				check<NotesMain>(2, "Shopping\nDiary\n");
				check<TaskMain>(3, "Call Bob\nParty\n");
			});
		}

		[Test]
		public void PasswordOpensTheWalletFromSettings()
		{
			Program program = new Program();
			program.seed("INSERT INTO Wallet VALUES ('Bank PIN 1234')");
			program.run(CalendarTests.openSettings, () =>
			{
				Settings settings = Program.form<Settings>();
				Program.tool(settings, 4);
				Password password = Program.form<Password>();
				Assert.IsTrue(password.Visible);
				// openScreen hands the prompt the walletIndex of Settings' toolbar, 6.
				Assert.AreEqual(6, password.preFormIndex);
				((Button)Program.get(password, "cancelBtn")).PerformClick();
				Assert.IsFalse(password.Visible);
				// VCal keeps its Password form and reuses it, so the same instance opens again.
				Program.tool(settings, 4);
				Program.type(password, "passTxtBox", "wrong");
				((Button)Program.get(password, "okBtn")).PerformClick();
				// A wrong password clears the box and opens no wallet, and its message box is
				// recorded in messages.
				Assert.AreEqual("", ((TextBox)Program.get(password, "passTxtBox")).Text);
				Assert.IsNull(Program.form<WalletMain>());
				Program.type(password, "passTxtBox", "voicecal");
				((Button)Program.get(password, "okBtn")).PerformClick();
				Assert.IsFalse(settings.Visible);
				Assert.IsFalse(password.Visible);
				Assert.IsTrue(Program.shown<WalletMain>());
				Assert.AreEqual("Bank PIN 1234\n", Program.items(Program.form<WalletMain>(), "itemList"));
			});
			Assert.AreEqual(new object[] { "Invalid Password" }, program.messages.ToArray());
		}

		[Test]
		public void ChoosingARecordingPlaysIt()
		{
			Program program = new Program();
			program.seed("INSERT INTO Records VALUES ('memo.wav', 'N')");
			// Writes a minimal PCM wave file. The RIFF size is 36: 4 for WAVE, 24 for the fmt
			// chunk and 8 for an empty data header. It has one channel at 8000 samples a second
			// and 8 bits, so 8000 bytes a second and a block of 1.
			using (BinaryWriter wave = new BinaryWriter(File.Create(@"\Windows\VOICE-CAL\memo.wav")))
			{
				wave.Write("RIFF".ToCharArray());
				wave.Write(36);
				wave.Write("WAVEfmt ".ToCharArray());
				wave.Write(16);
				wave.Write((short)1);
				wave.Write((short)1);
				wave.Write(8000);
				wave.Write(8000);
				wave.Write((short)1);
				wave.Write((short)8);
				wave.Write("data".ToCharArray());
				wave.Write(0);
			}
			program.run(() =>
			{
				Program.click(Program.form<Trial>(), "trialBtn");
				// The calendar's button 0 is the recorder. Nothing is asserted, but run rethrows
				// any exception a step raises, so selecting the row must not fail.
				Program.tool(Program.form<VCal>(), 0);
				((ListBox)Program.get(Program.form<RecorderMain>(), "itemList")).SelectedIndex = 0;
			});
		}
	}
}
