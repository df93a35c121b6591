/*
 * Exercises the rights-groups tab and the outgoing routes edited inside a rights group. The
 * fixture is shared and this constructor clears nothing, so each test removes what it adds: the
 * first and third delete through the UI, and the second deletes in a finally block. The first test
 * reads a single Id from RightGroups, so it depends on the table being empty when it starts.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Права доступа: rights groups and, inside a group, its outgoing routes.</summary>
	public class RightsTests : IClassFixture<Database>
	{
		readonly Database db;

		public RightsTests(Database db)
		{
			this.db = db;
		}

		[Fact]
		public void RightsGroupIsAddedEditedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabDepartment");
				Ui.When<EditRights>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Сотрудники";
					// Checkboxes 0 and 2 set bits 0 and 2, giving mask 5, which shows as
					// 0000000000000101.
					Ui.Get<CheckBox[]>(f, "checkBox")[0].Checked = true;
					Ui.Get<CheckBox[]>(f, "checkBox")[2].Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddRight");
				string id = db.Scalar("SELECT Id FROM RightGroups").ToString();
				Assert.Equal(new[] { "Сотрудники | 0000000000000101 | " + id, "..." }, Ui.Rows(main, "listViewRight"));

				Ui.Select(main, "listViewRight", "Сотрудники");
				Ui.When<EditRights>(f =>
				{
					Assert.True(Ui.Get<CheckBox[]>(f, "checkBox")[2].Checked);
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Руководство";
					Ui.Click(f, "buttonSave");
				});
				// Double-clicking the selected row opens the editor for it, as the edit button
				// does.
				Ui.DoubleClick(main, "listViewRight");
				Assert.Equal(new[] { "Руководство | 0000000000000101 | " + id, "..." }, Ui.Rows(main, "listViewRight"));
				// After the save the edited row is selected again, which the Delete key below
				// relies on.
				Assert.True(Ui.Get<ListView>(main, "listViewRight").Items[0].Selected);

				Ui.Key(main, "listViewRight", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewRight"));
			});
			// Deleting through the list also removes the row from the database.
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM RightGroups"));
		}

		[Fact]
		public void DescriptionIsRequiredAndUniqueInTheDepartment()
		{
			db.Exec(@"INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (2, 0, N'Гости');");
			try
			{
				Ui.MainWindow(db, main =>
				{
					Ui.Tab(main, "tabDepartment");
					Ui.When<EditRights>(f =>
					{
						// An empty description is refused first.
						Ui.Click(f, "buttonSave");
						Ui.Get<TextBox>(f, "textBoxDescr").Text = "Сотрудники";
						Ui.Click(f, "buttonSave");
						// A description used only in department 2 is accepted, adding a second
						// group to department 1.
						Ui.Get<TextBox>(f, "textBoxDescr").Text = "Гости";
						Ui.Click(f, "buttonSave");
					});
					Ui.Click(main, "buttonAddRight");
					Assert.Equal(new[] { "Введите описание прав доступа",
						"Права доступа  'Сотрудники' уже существуют, введите другое описание прав доступа" }, Ui.Messages);

					// The group's own description does not count against it.
					Ui.Select(main, "listViewRight", "Сотрудники");
					// Saving the group unchanged adds no message, so its own description is left
					// out of the uniqueness check.
					Ui.When<EditRights>(f => Ui.Click(f, "buttonSave"));
					Ui.Click(main, "buttonEditRight");
					Assert.Equal(2, Ui.Messages.Count);
				});
				Assert.Equal(2, (int)db.Scalar("SELECT COUNT(*) FROM RightGroups WHERE DepartmentId=1"));
			}
			finally
			{
				// Removes both groups whatever the outcome, so the other tests find RightGroups
				// empty.
				db.Exec("DELETE FROM RightGroups");
			}
		}

		[Fact]
		public void OutgoingRoutesOfAGroupAreAddedEditedAndDeleted()
		{
			db.Exec(@"INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 1, N'Связь');
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, fastStart, DepartmentId) VALUES ('city', 'city.local', 1720, 1, 0, 1, 1);
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, fastStart, DepartmentId) VALUES ('mobile', 'gsm.local', 5060, 1, 1, 0, 1);
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, fastStart, DepartmentId) VALUES ('far', 'far.local', 5060, 1, 1, 0, 2);");
			// The only rights group's Id; the route inserted next belongs to it and uses the city
			// gateway.
			int right = (int)db.Scalar("SELECT Id FROM RightGroups");
			db.Exec("INSERT INTO ExtRoutes (RightId, Prefix, GwId, Priority, ReplacePrefix) VALUES (@p0, '9', (SELECT Id FROM ExtGateways WHERE GwName='city'), 1, '')", right);
			string kept = db.Scalar("SELECT Id FROM ExtRoutes").ToString();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabDepartment");
				Ui.Select(main, "listViewRight", "Связь");
				Ui.When<EditRights>(f =>
				{
					Ui.When<EditExtRoutes>(r =>
					{
						ComboBox gw = Ui.Get<ComboBox>(r, "comboBoxGw");
						// Only department 1's gateways are offered; far belongs to department 2.
						Assert.Equal(new[] { "city", "mobile" }, gw.Items.Cast<object>().Select(gw.GetItemText));
						Ui.Get<TextBox>(r, "textBoxPref").Text = "8";
						Ui.Choose(r, "comboBoxGw", "mobile");
						Ui.Get<TextBox>(r, "textBoxPrior").Text = "5";
						Ui.Get<TextBox>(r, "textBoxRepl").Text = "98";
						Ui.Click(r, "buttonSave");
					});
					Ui.Click(f, "buttonAddRoute");
					string id = db.Scalar("SELECT Id FROM ExtRoutes WHERE Prefix='8'").ToString();
					// Columns are prefix, gateway, priority, replacement and Id; the new route 8
					// is listed before route 9.
					Assert.Equal(new[] { "8 | mobile | 5 | 98 | " + id, "9 | city | 1 |  | " + kept, "..." }, Ui.Rows(f, "listViewExtRoutes"));

					Ui.Select(f, "listViewExtRoutes", "8");
					Ui.When<EditExtRoutes>(r =>
					{
						Assert.Equal("mobile", Ui.Get<ComboBox>(r, "comboBoxGw").Text);
						Ui.Choose(r, "comboBoxGw", "city");
						Ui.Get<TextBox>(r, "textBoxPrior").Text = "7";
						Ui.Click(r, "buttonSave");
					});
					// Double-click opens the selected route; gateway and priority change while the
					// replacement 98 stays.
					Ui.DoubleClick(f, "listViewExtRoutes");
					Assert.Equal(new[] { "8 | city | 7 | 98 | " + id, "9 | city | 1 |  | " + kept, "..." }, Ui.Rows(f, "listViewExtRoutes"));

					// sorted by priority the selected route moves down, and it is still the one deleted
					Ui.Select(f, "listViewExtRoutes", "8");
					// Sorting on column 2, priority, puts route 9 (priority 1) above route 8
					// (priority 7). Delete must still remove route 8, and route 9 is checked by
					// its Id.
					Ui.Raise(Ui.Get<ListView>(f, "listViewExtRoutes"), "OnColumnClick", new ColumnClickEventArgs(2));
					Ui.Key(f, "listViewExtRoutes", Keys.Delete);
					Assert.Equal(new[] { "9 | city | 1 |  | " + kept, "..." }, Ui.Rows(f, "listViewExtRoutes"));
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonEditRight");

				// Deleting the group takes its remaining routes with it.
				Ui.Select(main, "listViewRight", "Связь");
				// Deleting the group also removes route 9, leaving ExtRoutes empty.
				Ui.Click(main, "buttonDelRight");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewRight"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM ExtRoutes"));
		}
	}
}
