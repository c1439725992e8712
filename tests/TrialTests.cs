/*
 * Checks the trial screen the program starts on: its expiry label, which buttons it offers, and
 * that a wrong key is refused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace voiceCal.Tests
{
	[TestFixture]
	public class TrialTests
	{
		/// <summary>
		/// Builds the text as the label shows it, with day and month unpadded.
		/// </summary>
		private static string expires(int days)
		{
			DateTime exp = DateTime.Today.AddDays(days);
			return "Your Trial will expire on " + exp.Day + "/" + exp.Month + "/" + exp.Year;
		}

		[Test]
		public void FirstStartGivesFourteenDaysAndLaterStartsKeepTheDate()
		{
			Program program = new Program();
			program.run(() =>
			{
				Trial trial = Program.form<Trial>();
				Assert.AreEqual(expires(14), trial.trialLbl.Text);
				Assert.IsTrue(trial.trialBtn.Visible);
				Assert.IsFalse(trial.exitBtn.Visible);
			});
			// Eleven days on, a start reads the date that the data file holds.
			program.seed("UPDATE Settings SET expDate=date('now', 'localtime', '+3 days') WHERE id=8");
			// The same Program is reused, so its data file survives, and the label follows the
			// stored date instead of a fresh fourteen days.
			program.run(() => Assert.AreEqual(expires(3), Program.form<Trial>().trialLbl.Text));
		}

		[Test]
		public void ExpiredTrialOffersOnlyExit()
		{
			Program program = new Program();
			program.seed("UPDATE Settings SET expDate='2000-1-1' WHERE id=8");
			program.run(() =>
			{
				Trial trial = Program.form<Trial>();
				Assert.AreEqual("Your trial had expired", trial.trialLbl.Text);
				Assert.IsFalse(trial.trialBtn.Visible);
				Assert.IsTrue(trial.exitBtn.Visible);
				// This is the spot that checkExpire moves the Exit button to.
				Assert.AreEqual(new Point(96, 48), trial.exitBtn.Location);
				Program.click(trial, "exitBtn");
				Assert.AreEqual(0, Application.OpenForms.Count);
			});
		}

		[Test]
		public void WrongKeyIsRefused()
		{
			Program program = new Program();
			program.run(() =>
			{
				Trial trial = Program.form<Trial>();
				trial.licTxtBx.Text = "not-a-key";
				trial.okBtn.PerformClick();
				Assert.IsFalse(Program.shown<VCal>());
			});
			Assert.AreEqual(new object[] { "This is not a valid key." }, program.messages.ToArray());
			// Settings row 9 stays 'N' after the refusal.
			Assert.AreEqual("N", Program.value("SELECT setField FROM Settings WHERE id=9"));
		}
	}
}
