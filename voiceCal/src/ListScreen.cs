namespace voiceCal
{
	using System;
	using System.Windows.Forms;
	using System.Data.SqlServerCe;

	/// <summary>
	/// What the Notes, Recorder, Tasks and Wallet screens share: the look of Settings, a list of one
	/// table's rows and a toolbar made by the calendar.
	/// </summary>
	public class ListScreen : System.Windows.Forms.Form
	{
		protected VCal calMain;
		protected System.Windows.Forms.ListBox itemList;
		private database db;
		private string query;
		public bool refresh;

		/// <summary>
		/// query selects the text to list and the row's private flag ('Y' or 'N').
		/// </summary>
		public ListScreen(VCal calMainIn, string title, string query, int formIndex, int walletIndex, params int[] pictures)
		{
			this.calMain = calMainIn;
			this.db = new database();
			this.query = query;
			this.refresh = true;

			this.itemList = new System.Windows.Forms.ListBox();
			this.itemList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BackColor = System.Drawing.Color.FloralWhite;
			this.Controls.Add(this.itemList);
			calMainIn.addToolBar(this, formIndex, walletIndex, pictures);
			this.Text = title;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(VCal.hideOnClose);
		}

		/// <summary>
		/// Fills the list from the database the first time and after refresh was set: a private
		/// row only when Show Private is on.
		/// </summary>
		protected void fill()
		{
			if (this.refresh == false)
				return;
			this.refresh = false;

			bool showAll = this.calMain.showPrivate();
			this.itemList.Items.Clear();
			this.db.openConn();
			SqlCeDataReader reader = this.db.executeQuery(this.query);
			while (reader.Read())
			{
				if (showAll || reader.GetString(1).Equals("Y") == false)
					this.itemList.Items.Add(reader.GetString(0));
			}
			this.db.closeConn();
		}
	}
}
