/*
 * Tasks screen that lists Tasks subjects through ListScreen, with checkExpire index 3 and password
 * index 8.
 */
namespace voiceCal
{
	using System;

	public class TaskMain : ListScreen
	{
		public System.Windows.Forms.Form taskForm;

		public TaskMain(VCal calMainIn)
			: base(calMainIn, "Tasks", "SELECT subject, private FROM Tasks", 3, 8, 0, 1, 2, 3, 4)
		{
		}

		public void TaskMain_Load(object sender, System.EventArgs e)
		{
			this.fill();
		}
	}
}
