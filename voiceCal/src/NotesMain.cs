/*
 * Notes screen that lists Notes titles through ListScreen, with checkExpire index 1 and password
 * index 3.
 */
namespace voiceCal
{
	using System;

	public class NotesMain : ListScreen
	{
		public System.Windows.Forms.Form noteForm;

		public NotesMain(VCal calMainIn)
			: base(calMainIn, "Notes", "SELECT title, private FROM Notes", 1, 3, 0, 1, 2, 3, 4)
		{
		}

		public void NotesMain_Load(object sender, System.EventArgs e)
		{
			this.fill();
		}
	}
}
