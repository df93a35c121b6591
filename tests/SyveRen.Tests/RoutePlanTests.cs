/*
 * Exercises the route-plan tab. It covers adding, editing and deleting department routes, the
 * call-type and prefix checks, and the read-only handling of global routes, whose DepartmentId is
 * -1. The constructor empties Routes before each test. Events reads the routes counter from the
 * events table; each test takes it before acting and checks that every saved change, and nothing
 * else, moved it by one.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>План нумерации: the department's routes, and the global routes (DepartmentId -1) beside them.</summary>
	public class RoutePlanTests : IClassFixture<Database>
	{
		readonly Database db;

		public RoutePlanTests(Database db)
		{
			this.db = db;
			db.Exec("DELETE FROM Routes");
		}

		/// <summary>
		/// Returns the current routes value of events, compared before and after the UI actions.
		/// </summary>
		int Events()
		{
			return (int)db.Scalar("SELECT routes FROM events");
		}

		[Fact]
		public void RouteIsAddedEditedAndDeleted()
		{
			int events = Events();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabRoutePlan");
				Ui.When<EditRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPref").Text = "2";
					// With cut prefix, call type, replacement 8 and checkbox 1 below, the route
					// gets mask bit 1, which shows as 0000000000000010.
					Ui.Choose(f, "comboBoxRouteLen", "4");
					Ui.Get<CheckBox>(f, "checkBoxCutPref").Checked = true;
					Ui.Choose(f, "comboBoxRequest", "Внешний вызов");
					Ui.Get<TextBox>(f, "textBoxReplPref").Text = "8";
					Ui.Get<CheckBox[]>(f, "checkBox")[1].Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddRoutePlan");
				string id = db.Scalar("SELECT Id FROM Routes").ToString();
				Assert.Equal(new[] { "2 | да | 4 | 0000000000000010 | Внешний вызов | 8 | " + id + " | 1", "..." }, Ui.Rows(main, "listViewRoutePlan"));
				// The add moved the counter by one.
				Assert.Equal(events + 1, Events());

				Ui.Select(main, "listViewRoutePlan", "2");
				Ui.When<EditRoute>(f =>
				{
					Assert.Equal("4", Ui.Get<ComboBox>(f, "comboBoxRouteLen").Text);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxCutPref").Checked);
					Assert.Equal("Внешний вызов", Ui.Get<ComboBox>(f, "comboBoxRequest").Text);
					Assert.True(Ui.Get<CheckBox[]>(f, "checkBox")[1].Checked);
					Ui.Get<TextBox>(f, "textBoxPref").Text = "3";
					// Length Любая is stored as 0, and the cleared cut box shows нет.
					Ui.Choose(f, "comboBoxRouteLen", "Любая");
					Ui.Get<CheckBox>(f, "checkBoxCutPref").Checked = false;
					Ui.Choose(f, "comboBoxRequest", "Групповой вызов");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditRoutePlan");
				Assert.Equal(new[] { "3 | нет | 0 | 0000000000000010 | Групповой вызов | 8 | " + id + " | 1", "..." }, Ui.Rows(main, "listViewRoutePlan"));
				// The edit counts as a second change.
				Assert.Equal(events + 2, Events());

				Ui.Select(main, "listViewRoutePlan", "3");
				Ui.Key(main, "listViewRoutePlan", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewRoutePlan"));
			});
			Assert.Empty(Ui.Messages);
			// Add, edit and delete make three changes in all.
			Assert.Equal(events + 3, Events());
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM Routes"));
		}

		[Fact]
		public void CallTypeIsRequiredAndPrefixUniqueAmongDepartmentAndGlobalRoutes()
		{
			// One global route with prefix 0, one department 1 route with prefix 1, and one
			// department 2 route with prefix 7.
			db.Exec(@"INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('0', 0, 1, -1, 1, 2, '');
				INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('1', 3, 0, 1, 1, 1, '');
				INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('7', 3, 0, 2, 1, 1, '');");
			int events = Events();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabRoutePlan");
				Ui.When<EditRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPref").Text = "0";
					// Save with no call type is refused before the prefix is looked at.
					Ui.Click(f, "buttonSave");
					Ui.Choose(f, "comboBoxRequest", "Внешний вызов");
					Ui.Click(f, "buttonSave");
					// Prefix 0 was refused for clashing with the global route; prefix 1 clashes
					// with the department's own route.
					Ui.Get<TextBox>(f, "textBoxPref").Text = "1";
					Ui.Click(f, "buttonSave");
					// Another department's prefix is free.
					Ui.Get<TextBox>(f, "textBoxPref").Text = "7";
					// Only this save succeeds, adding a department 1 route with prefix 7.
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddRoutePlan");
				Assert.Equal(new[] { "Выберите тип вызова",
					"маршрут с префиксом '0' уже существует, введите другой префикс",
					"маршрут с префиксом '1' уже существует, введите другой префикс" }, Ui.Messages);

				// A route's own prefix does not count against it.
				Ui.Select(main, "listViewRoutePlan", "1");
				// An unchanged save of route 1 is accepted without a message and still counts as a
				// change.
				Ui.When<EditRoute>(f => Ui.Click(f, "buttonSave"));
				Ui.Click(main, "buttonEditRoutePlan");
				Assert.Equal(3, Ui.Messages.Count);
			});
			// The add of 7 and the edit of route 1; the refused saves did not move the counter.
			Assert.Equal(events + 2, Events());
			Assert.Equal(2, (int)db.Scalar("SELECT COUNT(*) FROM Routes WHERE Prefix='7'"));
		}

		[Fact]
		public void GlobalRouteOpensReadOnlyAndIsNotDeleted()
		{
			db.Exec("INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('0', 0, 1, -1, 1, 2, '9')");
			int events = Events();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabRoutePlan");
				Ui.Select(main, "listViewRoutePlan", "0");
				// A global route is drawn blue, and selecting it disables the delete button.
				Assert.Equal(Color.Blue, Ui.Get<ListView>(main, "listViewRoutePlan").Items[0].ForeColor);
				Assert.False(Ui.Get<Button>(main, "buttonDelRoutePlan").Enabled);
				Ui.When<EditRoute>(f =>
				{
					// The editor shows the route with its fields and Save disabled, so Cancel is
					// the way out.
					Assert.Equal("Нередактируемый маршрут", Ui.Get<GroupBox>(f, "groupBox1").Text);
					Assert.Equal("0", Ui.Get<TextBox>(f, "textBoxPref").Text);
					Assert.Equal("Внешний вызов", Ui.Get<ComboBox>(f, "comboBoxRequest").Text);
					Assert.False(Ui.Get<TextBox>(f, "textBoxPref").Enabled);
					Assert.False(Ui.Get<Button>(f, "buttonSave").Enabled);
					Ui.Click(f, "buttonCancel");
				});
				Ui.DoubleClick(main, "listViewRoutePlan");

				// Delete on a global route removes nothing: both rows stay, the counter is
				// unchanged and the route remains in the database.
				Ui.Key(main, "listViewRoutePlan", Keys.Delete);
				Assert.Equal(2, Ui.Rows(main, "listViewRoutePlan").Length);
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(events, Events());
			Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM Routes"));
		}
	}
}
