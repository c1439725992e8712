/*
 * Lists the Records file names through ListScreen.fill, reloaded only when refresh is set, and
 * plays the chosen file from the data folder.
 */
namespace voiceCal
{
	using System;

	/// <summary>
	/// The recordings: wave files in the data folder. Choosing one plays it.
	/// </summary>
	public class RecorderMain : ListScreen
	{
		public System.Windows.Forms.Form recordForm;

		/// <summary>
		/// 2 is the recorder's checkExpire index; pictures 0 to 4 leave out the settings button.
		/// </summary>
		public RecorderMain(VCal calMainIn)
			: base(calMainIn, "Recorder", "SELECT fileName, private FROM Records", 2, 5, 0, 1, 2, 3, 4)
		{
			this.itemList.SelectedIndexChanged += new System.EventHandler(this.itemList_SelectedIndexChanged);
		}

		public void RecorderMain_Load(object sender, System.EventArgs e)
		{
			this.fill();
		}

		private void itemList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so nothing plays then.
			if (this.itemList.SelectedIndex >= 0)
				new Sound(@"\Windows\VOICE-CAL\" + this.itemList.SelectedItem).Play();
		}
	}
}
