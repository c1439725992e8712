/*
 * A text label control that draws itself. Each paint draws the background, an optional border and
 * the text into an offscreen bitmap, copies that bitmap to the screen, then raises labelPaint.
 * Clicks raise labelClick before the base click handling. Changing the border style, alignment,
 * border color, text or font, or resizing the control, invalidates the client area so the next
 * paint uses the new values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VELMETO.Windows.Forms.Labels
{
	public class ClickLabel : System.Windows.Forms.Control
	{
		private BorderStyle borderStyle = BorderStyle.None;
		private ContentAlignment textAlignment = ContentAlignment.TopLeft;
		private Color lineColor = Color.Red;
		/// <summary>
		/// Holds the bitmap only while a paint runs; OnPaint creates and disposes it each time, so
		/// it is not usable between paints.
		/// </summary>
		private System.Drawing.Image m_bmpOffscreen;
		//********************************************** Delegates *********************************************  
		public event EventHandler labelClick;
		public event PaintEventHandler labelPaint;

		public ClickLabel()
		{
		}

		//********************************************** onPaint **********************************************  
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// If any drawing step throws, the remaining steps are skipped silently, including
			// labelPaint, but base.OnPaint below still runs.
			try
			{
				Graphics graphicEngine;
				Pen linePen = new Pen(this.BorderColor);
				SolidBrush textBrush = new SolidBrush(this.ForeColor);
				SolidBrush backBrush = new SolidBrush(this.BackColor);
				SizeF textSize = new SizeF();
				// A new bitmap every paint, drawn whole then copied to the screen in one call, so
				// the half-drawn label is never shown; it is released once it is on screen.
				m_bmpOffscreen = new Bitmap(this.Width, this.Height);
				graphicEngine = Graphics.FromImage(m_bmpOffscreen);
				graphicEngine.FillRectangle(backBrush, 0, 0, this.Width, this.Height);
				// FixedSingle takes one off the width and height so the right and bottom edges
				// fall on the last pixel column and row. Fixed3D starts at -1,-1, which puts the
				// left and top edges off the bitmap, so only the right and bottom edges show; for
				// example, Width 100 gives a right edge at x 99.
				if (this.BorderStyle == BorderStyle.FixedSingle)
					graphicEngine.DrawRectangle(linePen, 0, 0, this.Width - 1, this.Height - 1);
				else if (this.BorderStyle == BorderStyle.Fixed3D)
					graphicEngine.DrawRectangle(linePen, new Rectangle(-1, -1, this.Width, this.Height));
				// The measured size sets the placement, and each handled alignment centers the
				// text vertically; for example, Height 30 and a text height of 14 give y 8.
				textSize = graphicEngine.MeasureString(this.Text, this.Font);
				switch (this.textAlignment)
				{
					// TopCenter also centers the text horizontally: Width 100 and a text width of
					// 40 give x 30. Any alignment other than these three Top values draws no text.
					case ContentAlignment.TopCenter:
						graphicEngine.DrawString(this.Text, this.Font, textBrush, 
												(this.Width - textSize.Width) / 2,
												(this.Height - textSize.Height) / 2);
						break;
					// TopLeft and TopRight keep a 2-pixel gap from the left or right edge.
					case ContentAlignment.TopLeft:
						graphicEngine.DrawString(this.Text, this.Font, textBrush, 
												2,
												(this.Height - textSize.Height) / 2);
						break;
					case ContentAlignment.TopRight:
						graphicEngine.DrawString(this.Text, this.Font, textBrush, 
												this.Width - textSize.Width - 2,
												(this.Height - textSize.Height) / 2);
						break;
				}
				pe.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
				graphicEngine.Dispose();
				m_bmpOffscreen.Dispose();
				linePen.Dispose();
				textBrush.Dispose();
				backBrush.Dispose();
				// Raised after the bitmap is on screen, so handlers draw over the finished label
				// with the screen Graphics.
				if (labelPaint != null)
					labelPaint(this, pe);
			}
			catch
			{
			}
			base.OnPaint(pe);
		}
		
		//********************************************* onClick **********************************************  

		protected override void OnClick(EventArgs e)
		{
			// labelClick fires before base.OnClick, so its handlers run ahead of the standard
			// Click event.
			if (labelClick != null)
				labelClick(this, e);
			base.OnClick(e);
		}

		//********************************************* onPaintBackGround **********************************************	

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground(pe);
		}

		//********************************************* onResize **********************************************  

		protected override void OnResize(EventArgs e)
		{
			Invalidate(this.ClientRectangle);//We Must Invalidate Here, to avoid "overpainted" borders from previous paint-jobs  
			base.OnResize(e);
		}

		
		//********************************************* properties **********************************************  

		public BorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			// Each setter stores the value and invalidates, so the change appears on the next
			// paint.
			set { this.borderStyle = value; Invalidate(this.ClientRectangle); }
		}

		public ContentAlignment TextAlignment
		{
			get { return this.textAlignment; }
			set { this.textAlignment = value; Invalidate(this.ClientRectangle); }
		}

		public Color BorderColor
		{
			get { return this.lineColor; }
			set { this.lineColor = value; Invalidate(this.ClientRectangle); }
		}
		/// <summary>
		/// Text and Font are overridden only to request a repaint after the base setter runs.
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; Invalidate(this.ClientRectangle); }
		}
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; Invalidate(this.ClientRectangle); }
		}
	} 
}
