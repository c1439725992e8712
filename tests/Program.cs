using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace voiceCal.Tests
{
	/// <summary>
	/// Starts the program as Main does, on a new data file unless seeded, and runs each step inside
	/// its message loop, one a tick; a second timer closes each message box that a step opens
	/// (a timer does not tick again while its own Tick waits) and keeps its text in messages.
	/// </summary>
	public class Program
	{
		public const string dataFile = @"\Windows\VOICE-CAL\voiceCal.sdf";
		public ArrayList messages = new ArrayList();
		private Action[] steps;
		private int next;
		private Exception failure;

		public Program()
		{
			if (File.Exists(dataFile))
				File.Delete(dataFile);
		}

		/// <summary>
		/// Runs SQL on the data file, made first if need be (SQLite's functions work, through the stand-in).
		/// </summary>
		public void seed(params string[] sql)
		{
			Directory.CreateDirectory(@"\Windows\VOICE-CAL\");
			database db = new database();
			db.createDB();
			db.openConn();
			foreach (string s in sql)
				db.executeUpdate(s);
			db.closeConn();
		}

		/// <summary>
		/// The first value that the query selects.
		/// </summary>
		public static string value(string sql)
		{
			database db = new database();
			db.openConn();
			System.Data.SqlServerCe.SqlCeDataReader reader = db.executeQuery(sql);
			reader.Read();
			string value = reader.GetString(0);
			db.closeConn();
			return value;
		}

		/// <summary>
		/// Runs the steps; the program ends after the last unless a step ends it.
		/// </summary>
		public void run(params Action[] steps)
		{
			this.steps = steps;
			this.next = 0;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += this.tick;
			timer.Start();
			Timer boxTimer = new Timer();
			boxTimer.Interval = 100;
			boxTimer.Tick += this.closeBox;
			boxTimer.Start();
			new Trial();
			timer.Dispose();
			boxTimer.Dispose();
			if (this.failure != null)
				throw new Exception("step " + this.next, this.failure);
			Assert.AreEqual(steps.Length, this.next, "the program ended before its last step");
		}

		private void tick(object sender, EventArgs e)
		{
			if (this.next == this.steps.Length)
			{
				Application.Exit();
				return;
			}
			try
			{
				this.steps[this.next++]();
			}
			catch (Exception ex)
			{
				this.failure = ex;
				Application.Exit();
			}
		}

		private void closeBox(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.GetType().Name == "MessageBoxForm")
				{
					this.messages.Add(get(form, "msgbox_text"));
					form.Close();
					return;
				}
			}
		}

		/// <summary>
		/// The form of that type that is open, shown or not.
		/// </summary>
		public static T form<T>() where T : Form
		{
			foreach (Form f in Application.OpenForms)
				if (f is T)
					return (T)f;
			return null;
		}

		public static bool shown<T>() where T : Form
		{
			return form<T>() != null && form<T>().Visible;
		}

		/// <summary>
		/// A field of the object, private ones and those of its base classes too.
		/// </summary>
		public static object get(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (field != null)
					return field.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		public static void click(object o, string control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(get(o, control), new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Clicks a button of the form's toolbar.
		/// </summary>
		public static void tool(Form f, int button)
		{
			foreach (Control c in f.Controls)
			{
				ToolBar bar = c as ToolBar;
				if (bar != null && bar.Buttons.Count > 0)
					typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[button]) });
			}
		}

		public static void type(object o, string textBox, string text)
		{
			((TextBox)get(o, textBox)).Text = text;
		}

		/// <summary>
		/// The items of a list, each on a line.
		/// </summary>
		public static string items(object o, string list)
		{
			string s = "";
			foreach (object item in ((ListBox)get(o, list)).Items)
				s += item + "\n";
			return s;
		}
	}
}
