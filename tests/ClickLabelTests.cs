/*
 * Checks ClickLabel's painting and click events by calling its protected OnPaint and OnClick
 * through reflection instead of showing the label. ink paints into a bitmap and measures the box
 * around the dark pixels, and the placement test compares those boxes for several alignments.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using VELMETO.Windows.Forms.Labels;

namespace voiceCal.Tests
{
	[TestFixture]
	public class ClickLabelTests
	{
		/// <summary>
		/// Paints a label 120 by 30 with the alignment and returns the box around its dark pixels.
		/// </summary>
		private static Rectangle ink(ContentAlignment alignment)
		{
			ClickLabel label = new ClickLabel();
			label.Size = new Size(120, 30);
			label.BackColor = Color.White;
			label.ForeColor = Color.Black;
			label.Text = "Unlock";
			label.TextAlignment = alignment;
			Bitmap bitmap = new Bitmap(120, 30);
			using (Graphics g = Graphics.FromImage(bitmap))
				typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { new PaintEventArgs(g, label.ClientRectangle) });
			// Painting leaves its offscreen bitmap in a private field; GetPixel on a disposed
			// Bitmap throws ArgumentException, so this assert proves the paint released it.
			Bitmap offscreen = (Bitmap)typeof(ClickLabel).GetField("m_bmpOffscreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(label);
			Assert.Throws<ArgumentException>(delegate { offscreen.GetPixel(0, 0); }, "the paint's bitmap is released");
			// The starting values make an empty box: with no dark pixel, FromLTRB(120, 30, 0, 0)
			// gives a width of -120.
			int left = 120, right = -1, top = 30, bottom = -1;
			for (int x = 0; x < 120; x++)
				for (int y = 0; y < 30; y++)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5)
					{
						left = Math.Min(left, x);
						right = Math.Max(right, x);
						top = Math.Min(top, y);
						bottom = Math.Max(bottom, y);
					}
			return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		[Test]
		public void TopAlignmentsPlaceTheTextAndOthersDrawNone()
		{
			Rectangle topLeft = ink(ContentAlignment.TopLeft);
			Rectangle topCenter = ink(ContentAlignment.TopCenter);
			Rectangle topRight = ink(ContentAlignment.TopRight);
			Assert.That(topLeft.Left, Is.InRange(2, 6), "TopLeft starts 2 pixels in");
			Assert.That(topRight.Right, Is.InRange(114, 118), "TopRight ends 2 pixels before the edge");
			// Left margin minus right margin; text spanning 40 to 80 gives 40 - 40 = 0.
			Assert.That(topCenter.Left - (120 - topCenter.Right), Is.InRange(-3, 3), "TopCenter centers");
			foreach (Rectangle text in new Rectangle[] { topLeft, topCenter, topRight })
				Assert.That(text.Top + text.Bottom, Is.InRange(26, 34), "centered vertically");
			Assert.That(ink(ContentAlignment.MiddleCenter).Width, Is.LessThanOrEqualTo(0), "no text");
		}

		[Test]
		public void ClickRaisesLabelClickAndClick()
		{
			ClickLabel label = new ClickLabel();
			string raised = "";
			label.labelClick += delegate { raised += "labelClick "; };
			label.Click += delegate { raised += "Click"; };
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
			// labelClick is raised before Click, and each is raised once.
			Assert.AreEqual("labelClick Click", raised);
		}
	}
}
