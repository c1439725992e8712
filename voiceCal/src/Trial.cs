/*
 * Decides at startup whether to show a trial screen or go straight to VCal, using a settings row
 * with id 9 that holds "N" until a key is accepted. On the trial path, a settings row with id 8
 * holds the expiry date: a sentinel date means it is not set yet, so it becomes today plus 14
 * days; otherwise today is compared with it, and the label and buttons are set to match. The user
 * can continue to VCal, exit, or enter a key. A matching key stores "Y" in row 9, so later
 * launches skip this form. VCal's exitTrial flag is false on the trial path and becomes true when
 * a key matches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace voiceCal
{
	public class Trial : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		public System.Windows.Forms.PictureBox trialBtn;
		public System.Windows.Forms.Label trialLbl;
		public System.Windows.Forms.PictureBox exitBtn;
		private VCal calMain;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox licTxtBx;
		public System.Windows.Forms.Button okBtn;
		private database db;		private System.Windows.Forms.ToolBar toolBar1;
		/// <summary>
		/// The constructor does all startup work and blocks inside Application.Run, so Main only
		/// has to construct it.
		/// </summary>
		private string[] keys;		public Trial()
		{
           db = new database(); 
           DirectoryInfo newDir = new DirectoryInfo(@"\Windows\VOICE-CAL\");
           if(newDir.Exists == false)
               newDir.Create();            
            
            db.createDB(); //Initialise db
						
			calMain = new VCal(this);
			
			string queryString = "SELECT setField FROM Settings WHERE id=9";
           db.openConn ();
           SqlCeDataReader reader = db.executeQuery (queryString);
			// If row 9 is missing, full stays empty, does not equal "N", and VCal runs directly.
			string full="";
           while (reader.Read()) 
			{
				full = reader.GetString(0);
			}
           db.closeConn ();

			// Controls exist only after InitializeComponent, so only this branch touches them.
			if(full.Equals("N"))			{
				InitializeComponent();		

				calMain.exitTrial = false;
			
				keys = new string[10];
				keys[0]="<LICENSE_KEY_1>";
				keys[1]="<LICENSE_KEY_2>";
				keys[2]="<LICENSE_KEY_3>";
				keys[3]="<LICENSE_KEY_4>";
				keys[4]="<LICENSE_KEY_5>";
				keys[5]="<LICENSE_KEY_6>";
				keys[6]="<LICENSE_KEY_7>";
				keys[7]="<LICENSE_KEY_8>";
				keys[8]="<LICENSE_KEY_9>";
				keys[9]="<LICENSE_KEY_10>";

				// Dropping the time of day makes the comparison whole-day: an expiry of the 15th
				// still counts as in trial on the 15th and as expired on the 16th.
				DateTime now = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
				queryString = "SELECT expDate FROM Settings WHERE id=8";
				db.openConn ();
				reader = db.executeQuery (queryString);
				while (reader.Read()) 
				{
					// The 1990-01-01 value marks a first run, so a first run on the 1st stores the
					// 15th.
					if(reader.GetDateTime(0).Equals(new DateTime(1990,1,1)))
					{
						DateTime exp = now.AddDays(14);
						queryString ="UPDATE Settings SET expDate='"+exp.Year+"-"+exp.Month+"-"+exp.Day+"'";
                        db.executeUpdate(queryString);
						trialBtn.Visible=true;
						exitBtn.Visible=false;
						trialLbl.Text = "Your Trial will expire on "+exp.Day+"/"+exp.Month+"/"+exp.Year;
					}
					else if(now.CompareTo(reader.GetDateTime(0))>0)
					{
						trialLbl.Text = "Your trial had expired";
										
						trialBtn.Visible=false;
						exitBtn.Visible=true;
						// Moves exit into the row where the hidden trial button sat.
						exitBtn.Location = new Point(96,48);
					}			
					else
					{
						trialBtn.Visible=true;
						exitBtn.Visible=false;			
						trialLbl.Text = "Your Trial will expire on "+reader.GetDateTime(0).Day+"/"+reader.GetDateTime(0).Month+"/"+reader.GetDateTime(0).Year;
					}
				}
				
				db.closeConn ();
				
				// This form becomes the main form of the message loop, so hiding it later keeps
				// the application alive while VCal is shown.
				Application.Run(this);
			}
			else
			{
				calMain.exitTrial = true;
			
				Application.Run(calMain);
			}
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			new Trial();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Trial));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.trialLbl = new System.Windows.Forms.Label();
			this.trialBtn = new System.Windows.Forms.PictureBox();
			this.exitBtn = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.licTxtBx = new System.Windows.Forms.TextBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(240, 272);
			// 
			// trialLbl
			// 
			this.trialLbl.Location = new System.Drawing.Point(8, 24);
			this.trialLbl.Size = new System.Drawing.Size(224, 24);
			this.trialLbl.Text = "Your Trial will expire on DD/MM/YYYY";
			this.trialLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// trialBtn
			// 
			this.trialBtn.Image = ((System.Drawing.Image)(resources.GetObject("trialBtn.Image")));
			this.trialBtn.Location = new System.Drawing.Point(64, 48);
			this.trialBtn.Size = new System.Drawing.Size(120, 24);
			this.trialBtn.Click += new System.EventHandler(this.trialBtn_Click);
			// 
			// exitBtn
			// 
			this.exitBtn.Image = ((System.Drawing.Image)(resources.GetObject("exitBtn.Image")));
			this.exitBtn.Location = new System.Drawing.Point(184, 48);
			this.exitBtn.Size = new System.Drawing.Size(32, 24);
			this.exitBtn.Visible = false;
			this.exitBtn.Click += new System.EventHandler(this.exitBtn_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 80);
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.Text = "Enter a license key:";
			// 
			// licTxtBx
			// 
			this.licTxtBx.Location = new System.Drawing.Point(8, 104);
			this.licTxtBx.Size = new System.Drawing.Size(224, 22);
			this.licTxtBx.Text = "";
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(96, 136);
			this.okBtn.Size = new System.Drawing.Size(32, 24);
			this.okBtn.Text = "OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// Trial
			// 
			this.BackColor = System.Drawing.Color.FloralWhite;
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.licTxtBx);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.trialLbl);
			this.Controls.Add(this.exitBtn);
			this.Controls.Add(this.trialBtn);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.toolBar1);
			this.Text = "VOICE-CAL Trial Version";
		}
		#endregion
		

		private void trialBtn_Click(object sender, System.EventArgs e)
		{
			calMain.Show();
			this.Hide();
		}

		private void exitBtn_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// The match is exact and case-sensitive against the ten keys set in the constructor.
			for(int i=0;i<10;i++)
			{
				if(licTxtBx.Text.Equals(keys[i]))
				{
					string queryString = "UPDATE Settings SET setField='"+"Y"+"' WHERE id=9";
					db.openConn();
					db.executeUpdate (queryString);
					db.closeConn();

					calMain.exitTrial = true;
					calMain.Show();
					this.Hide();

					// Setting i to 10 ends the loop after the first match.
					i=10;
				}
			}
			
			// exitTrial is still false, as the constructor left it, only when no key matched.
			if(calMain.exitTrial == false)
			{
				MessageBox.Show("This is not a valid key.");
			}
		}
	}

}
