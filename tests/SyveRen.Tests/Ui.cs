using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace SyveRen.Tests
{
	/// <summary>
	/// Runs test code on one UI thread and drives the modal forms it opens: a timer on that thread
	/// hands every newly shown form to the first waiting step that takes its type. Message boxes
	/// nobody waits for are closed with their default answer; every message text is recorded.
	/// </summary>
	public static class Ui
	{
		static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
		static readonly List<KeyValuePair<Type, Action<Form>>> steps = new List<KeyValuePair<Type, Action<Form>>>();
		static readonly HashSet<Form> seen = new HashSet<Form>();
		public static readonly List<string> Messages = new List<string>();
		static Exception stepError;

		static Ui()
		{
			Thread t = new Thread(() =>
			{
				var timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) => Poll();
				timer.Start();
				foreach (Action a in work.GetConsumingEnumerable())
					a();
			});
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		/// <summary>Runs the action on the UI thread and waits for it, passing on its exception.</summary>
		public static void Run(Action action)
		{
			Exception error = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			work.Add(() =>
			{
				try { action(); }
				catch (Exception e) { error = e; }
				finally
				{
					error = stepError ?? error;
					stepError = null;
					steps.Clear();
					done.Set();
				}
			});
			if (!done.Wait(TimeSpan.FromMinutes(2)))
				throw new TimeoutException("the UI thread is still busy: " + string.Join(" | ", Messages));
			if (error != null)
				throw new Exception("on the UI thread", error);
		}

		/// <summary>The next shown form of type T gets the step (queued in order of the calls).</summary>
		public static void When<T>(Action<T> step) where T : Form
		{
			steps.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => step((T)f)));
		}

		/// <summary>The next message box is answered with the result and its text kept.</summary>
		public static void Answer(DialogResult result)
		{
			steps.Add(new KeyValuePair<Type, Action<Form>>(MessageBoxType, f => f.DialogResult = result));
		}

		static readonly Type MessageBoxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);

		static void Poll()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!f.Visible || seen.Contains(f))
					continue;
				seen.Add(f);
				bool box = f.GetType() == MessageBoxType;
				if (box)
					Messages.Add((string)MessageBoxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
				int i = steps.FindIndex(s => s.Key.IsInstanceOfType(f));
				if (i >= 0)
				{
					Action<Form> step = steps[i].Value;
					steps.RemoveAt(i);
					// A step that fails closes its form, so the test ends with the failure at once.
					f.BeginInvoke((Action)(() =>
					{
						try { step(f); }
						catch (Exception e)
						{
							stepError = stepError ?? e;
							f.Close();
						}
					}));
				}
				else if (box)
					f.BeginInvoke((Action)(() => f.Close()));
			}
			seen.RemoveWhere(f => f.IsDisposed || !f.Visible);
		}

		/// <summary>
		/// Starts the program's main window as Program.Main does, answers its connection dialog
		/// with the database's server, then runs the test in the loaded window and closes it.
		/// </summary>
		public static void MainWindow(Database db, Action<MainForm> test)
		{
			Run(() =>
			{
				Messages.Clear();
				When<ConnectionForm>(f =>
				{
					Get<TextBox>(f, "textBoxServer").Text = db.Server;
					Get<TextBox>(f, "textBoxDatabase").Text = "pbx";
					Get<TextBox>(f, "textBoxLogin").Text = "sa";
					Get<TextBox>(f, "textBoxPassword").Text = "sa";
					Click(f, "buttonOk");
				});
				MainForm main = new MainForm();
				Show(main, () => test(main));
			});
		}

		/// <summary>
		/// On the UI thread: shows the form modally, runs the test in it once shown, then closes it
		/// and passes on what the test threw.
		/// </summary>
		public static void Show(Form form, Action test)
		{
			ExceptionDispatchInfo error = null;
			form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
			{
				try { test(); }
				catch (Exception x) { error = ExceptionDispatchInfo.Capture(x); }
				finally { form.Close(); }
			}));
			form.ShowDialog();
			form.Dispose();
			if (error != null)
				error.Throw();
		}

		/// <summary>The texts of a list's rows, each row's cells joined by " | ".</summary>
		public static string[] Rows(Form form, string list)
		{
			return Get<ListView>(form, list).Items.Cast<ListViewItem>()
				.Select(i => string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).ToArray();
		}

		/// <summary>Selects the row whose first cell has the text, as a click on it does.</summary>
		public static void Select(Form form, string list, string text)
		{
			ListView lv = Get<ListView>(form, list);
			ListViewItem item = lv.Items.Cast<ListViewItem>().First(i => i.Text == text);
			item.Selected = true;
			item.Focused = true;
		}

		/// <summary>Brings a tab page of the main window to the front, as a click on its tab does.</summary>
		public static void Tab(Form main, string page)
		{
			Get<TabControl>(main, "tabControlMain").SelectedTab = Get<TabPage>(main, page);
		}

		/// <summary>Picks the combo box entry that shows the text, as the user does.</summary>
		public static void Choose(Form form, string combo, string text)
		{
			ComboBox cb = Get<ComboBox>(form, combo);
			cb.SelectedIndex = cb.Items.Cast<object>().ToList().FindIndex(i => cb.GetItemText(i) == text);
		}

		/// <summary>Presses a key on a control; its KeyDown handlers run as for a real key.</summary>
		public static void Key(Form form, string control, Keys key)
		{
			Raise(Get<Control>(form, control), "OnKeyDown", new KeyEventArgs(key));
		}

		/// <summary>Double-clicks a control; its MouseDoubleClick handlers run as for a real click.</summary>
		public static void DoubleClick(Form form, string control)
		{
			Raise(Get<Control>(form, control), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
		}

		/// <summary>Raises a control's event through its protected On… method, as the control itself does.</summary>
		public static void Raise(Control c, string method, EventArgs e)
		{
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
		}

		/// <summary>A private field of a form, such as one of its controls.</summary>
		public static T Get<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		/// <summary>Clicks a button of the form as the user does.</summary>
		public static void Click(Form form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}
	}
}
