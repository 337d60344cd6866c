using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Roulette.Tests
{
	// Makes a RouletteWindow as Main makes it, reaches its private members, and answers the modal dialogs it opens
	static class Ui
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
		public static readonly Action<Form> Cancel = f => f.DialogResult = DialogResult.Cancel;

		static Ui()
		{
			// Points Mono's registry at a new temp folder, so each run starts with no stored
			// settings.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "valnerel-tests-" + Guid.NewGuid()));
		}

		// Runs action; each modal dialog opened meanwhile goes to the next answer (Cancel past the last).
		// Returns what each dialog said: a message box's text, another dialog's title.
		public static List<string> Modal(Action action, params Action<Form>[] answers)
		{
			List<string> said = new List<string>();
			HashSet<Form> seen = new HashSet<Form>();
			// A Forms timer ticks on the UI thread, including inside the loop of a modal dialog,
			// so it can answer dialogs while action is blocked.
			Timer timer = new Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					// A dialog that is still open on a later tick must not be answered twice.
					if (!f.Modal || !f.Visible || !seen.Add(f)) continue;
					// This private field holds the text of a Mono message box. Other dialogs are
					// told apart by their title.
					FieldInfo text = f.GetType().GetField("msgbox_text", Members);
					said.Add(text != null ? (string)text.GetValue(f) : f.Text);
					(said.Count <= answers.Length ? answers[said.Count - 1] : Cancel)(f);
					// Only one dialog is answered per tick.
					break;
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
			return said;
		}

		public static RouletteWindow NewWindow()
		{
			RouletteWindow rw = null;
			// The constructor shows the trial notice modally, so it is answered OK here.
			List<string> said = Modal(() => { rw = new RouletteWindow(); rw.TopMost = true; }, Ok);
			Assert.StartsWith("This is the trial version of Valnerel 2.0.", Assert.Single(said));
			rw.Show();
			return rw;
		}

		// Save, Save As, Page Setup, Print Preview, Print and More Systems are disabled; the License menu is not
		public static void AssertTrial(RouletteWindow rw)
		{
			foreach (string item in new[] { "mFileSave", "mFileSaveAs", "mFilePageSetup", "mFilePrintPreview", "mFilePrint", "mHelpMoreSystems" })
				Assert.False(Get<MenuItem>(rw, item).Enabled, item);
			Assert.True(Get<MenuItem>(rw, "mLicenseMenu").Enabled);
		}

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, Members).GetValue(o);
		}

		public static object Call(object o, string method, params object[] args)
		{
			// Methods are matched by name and parameter count, so two overloads with the same
			// count would throw.
			return o.GetType().GetMethods(Members).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
		}

		// Raises a handler of the window as the control's event does
		public static void Click(RouletteWindow rw, string handler)
		{
			// The sender is null. Handlers used here must not read it.
			Call(rw, handler, null, EventArgs.Empty);
		}

		public static string Text(RouletteWindow rw, string control)
		{
			return Get<Control>(rw, control).Text;
		}

		// Types a spin into the Add Spin box and presses Enter
		public static List<string> Spin(RouletteWindow rw, string spin, params Action<Form>[] answers)
		{
			Get<TextBox>(rw, "mSpinText").Text = spin;
			return Modal(() => Call(rw, "mSpinText_KeyDown", null, new KeyEventArgs(Keys.Enter)), answers);
		}

		// Where the table draws what a test clicks
		public static readonly Point N5 = new Point(175, 73), N17 = new Point(175, 180), Column1 = new Point(121, 367), Red = new Point(25, 166);

		public static void MouseDown(Control control, Point p)
		{
			Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
		}

		// Answers a line dialog: clicks its table at the points, sets Green On, OK
		public static Action<Form> Line(int greenOn, params Point[] clicks)
		{
			return f =>
			{
				foreach (Point p in clicks) MouseDown(f.Controls.OfType<RouletteChooser>().Single(), p);
				// Setting a value outside the control's range throws.
				f.Controls.OfType<NumericUpDown>().Single().Value = greenOn;
				((Button)f.AcceptButton).PerformClick();
			};
		}

		// Add Line, answered as Line answers
		public static List<string> AddLine(RouletteWindow rw, int greenOn, params Point[] clicks)
		{
			return Modal(() => Click(rw, "mAddLineButton_Click"), Line(greenOn, clicks));
		}

		// A line's value as the grid binds it
		public static object Cell(RouletteWindow rw, int row, string property)
		{
			CurrencyManager cm = Lines(rw);
			// The value is read through the same property descriptors the grid binds to.
			return cm.GetItemProperties()[property].GetValue(cm.List[row]);
		}

		public static CurrencyManager Lines(RouletteWindow rw)
		{
			DataGrid grid = Get<DataGrid>(rw, "mDataGrid");
			// This is the same CurrencyManager the grid uses, so its Position is the grid's
			// current row.
			return (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember];
		}
	}
}
