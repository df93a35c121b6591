/*
 * Drives the incoming-routes tab of the main window and its two dialogs through the Ui helpers
 * against a shared Database, then checks both the rows the lists show and the rows the tables
 * hold. Each test registers a dialog's steps with Ui.When before the click, key or activation that
 * opens the dialog, so the steps run while the modal form is shown and the assertions after it see
 * the saved state. The constructor resets the tables to two incoming numbers and subscriber 101,
 * and the small helpers turn names and rows into the values the assertions compare. Expected rows
 * join the columns with " | " and end with the row id, and the add row "..." stays last.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>
	/// Входящие маршруты: the incoming numbers, the routes of a number with their time profiles
	/// (EditInRoute) and the department's holiday calendar (EditInRouteCalendar).
	/// </summary>
	public class InRoutesTests : IClassFixture<Database>
	{
		/// <summary>
		/// Shared by all tests of the class through the xUnit class fixture, so each test starts
		/// from the reset in the constructor, not from an empty database.
		/// </summary>
		readonly Database db;

		public InRoutesTests(Database db)
		{
			this.db = db;
			// xUnit builds a new instance for each test, so this runs before every test: it keeps
			// time profile 1, user 0 and department 1, which the tests treat as built-in rows, and
			// seeds one rights group, subscriber 101 bound to it through MAX(Id), and the numbers
			// 4950002 (city) and 4950001 (mts).
			db.Exec(@"DELETE FROM InCallRoute; DELETE FROM InCallRouteTimeProfiles WHERE id<>1; DELETE FROM InCallRouteCalendar;
				DELETE FROM InPhones; DELETE FROM Users WHERE UserId<>0; DELETE FROM RightGroups; DELETE FROM Departments WHERE id<>1;
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '101', N'Иванов', 'ivanov', '1', 0, MAX(Id) FROM RightGroups;
				INSERT INTO InPhones (Phone, GwName) VALUES ('4950002', 'city');
				INSERT INTO InPhones (Phone, GwName) VALUES ('4950001', 'mts');");
		}

		int PhoneId(string phone)
		{
			// Ids come from the database, so expected rows look them up by phone instead of fixing
			// them; the cast throws if the phone is not there.
			return (int)db.Scalar("SELECT Id FROM InPhones WHERE Phone=@p0", phone);
		}

		/// <summary>Activates a row of a list as a double-click or Enter on it does.</summary>
		static void Activate(Form form, string list, string text, int times = 1)
		{
			// Each activation moves the row one state on, so times is the number of steps from its
			// current state; in the week profile one step turns Рабочий into Короткий, two into
			// Выходной and three back to Рабочий.
			for (int i = 0; i < times; i++)
			{
				// Selecting first makes the activation apply to that row only.
				Ui.Select(form, list, text);
				Ui.Raise(Ui.Get<ListView>(form, list), "OnItemActivate", EventArgs.Empty);
			}
		}

		static void ClickColumn(Form form, string list, int column)
		{
			// Raises the same handler a header click does, with the given column index.
			Ui.Raise(Ui.Get<ListView>(form, list), "OnColumnClick", new ColumnClickEventArgs(column));
		}

		static MaskedTextBox Time(Form f, string name)
		{
			// The suffix is passed as it stands, so "WDB" reaches maskedTextBoxWDB.
			return Ui.Get<MaskedTextBox>(f, "maskedTextBox" + name);
		}

		[Fact]
		public void InRouteWithItsOwnTimeProfileIsAddedEditedListedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Assert.Equal(new[] { "4950001 | mts | " + PhoneId("4950001"), "4950002 | city | " + PhoneId("4950002") },
					Ui.Rows(main, "listViewInPhones"));
				Ui.Select(main, "listViewInPhones", "4950002");
				// A number without routes still shows the add row "...".
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewInRoute"));

				// Registered before buttonAddInRoute is clicked so that it runs inside the modal
				// dialog; a new route starts with its profile box unchecked.
				Ui.When<EditInRoute>(f =>
				{
					Assert.False(Ui.Get<CheckBox>(f, "checkBoxTimeProfile").Checked);
					Ui.Get<TextBox>(f, "textBoxAni").Text = "8916";
					Ui.Choose(f, "comboBoxUser", "101 (Иванов)");
					Ui.Get<CheckBox>(f, "checkBoxCallBack").Checked = true;
					Ui.Get<TextBox>(f, "textBoxForward").Text = "101";
					Ui.Get<CheckBox>(f, "checkBoxTimeProfile").Checked = true;
					// Friday takes one step (Короткий), Saturday two (Выходной), Sunday three and
					// so ends back at Рабочий; the saved row holds these as 1, 2 and 0.
					Activate(f, "listViewWeekProfile", "Пятница");
					Activate(f, "listViewWeekProfile", "Суббота", 2);
					Activate(f, "listViewWeekProfile", "Воскресенье", 3);
					// Times are stored as minutes after midnight: 08:30 gives 8*60+30 = 510, 17:45
					// gives 1065, 16:00 gives 960 and 10:05 gives 605, the values checked in the
					// saved profile.
					Time(f, "WDB").Text = "08:30";
					Time(f, "WDE").Text = "17:45";
					Time(f, "SDE").Text = "16:00";
					Time(f, "HDB").Text = "10:05";
					Ui.Get<CheckBox>(f, "checkBoxUseHolydays").Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddInRoute");
				// The new route has the largest id, which its expected row ends with.
				int routeId = (int)db.Scalar("SELECT MAX(Id) FROM InCallRoute");
				Assert.Equal(new[] { "8916 | 101 (Иванов) | 101 | " + routeId, "..." }, Ui.Rows(main, "listViewInRoute"));
				// Checking the profile box gives the route a profile row of its own, reached
				// through TimeProfileId, so its id is not 1.
				var profile = db.Table("SELECT p.* FROM InCallRouteTimeProfiles p JOIN InCallRoute r ON r.TimeProfileId=p.id WHERE r.Id=@p0", routeId).Rows[0];
				Assert.NotEqual(1, (int)profile["id"]);
				// After the id column come the seven day types Monday to Sunday, then times in
				// minutes, where 510, 1065, 960 and 605 are the four fields set in the dialog.
				Assert.Equal(new object[] { 0, 0, 0, 0, 1, 2, 0, 510, 1065, 540, 1080, 540, 960, 605, 1080, "time_profile", true },
					profile.ItemArray.Skip(1).ToArray());

				// The values come back as saved; the route goes to an external user.
				Ui.When<EditInRoute>(f =>
				{
					Assert.Equal("8916", Ui.Get<TextBox>(f, "textBoxAni").Text);
					// SelectedValue holds the UserId, so it is compared with the id of subscriber
					// 101, not with the shown text.
					Assert.Equal(db.Scalar("SELECT UserId FROM Users WHERE PhoneNumber='101'"), Ui.Get<ComboBox>(f, "comboBoxUser").SelectedValue);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxCallBack").Checked);
					Assert.Equal("101", Ui.Get<TextBox>(f, "textBoxForward").Text);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxTimeProfile").Checked);
					Assert.Equal(new[] { "Понедельник | Рабочий", "Вторник | Рабочий", "Среда | Рабочий", "Четверг | Рабочий",
						"Пятница | Короткий", "Суббота | Выходной", "Воскресенье | Рабочий" }, Ui.Rows(f, "listViewWeekProfile"));
					Assert.Equal(new[] { "08:30", "17:45", "16:00", "10:05" },
						new[] { Time(f, "WDB").Text, Time(f, "WDE").Text, Time(f, "SDE").Text, Time(f, "HDB").Text });
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxUseHolydays").Checked);
					// With External user the route forwards to the typed number 84951234567
					// instead of a subscriber.
					Ui.Choose(f, "comboBoxUser", "External user");
					Ui.Get<CheckBox>(f, "checkBoxCallBack").Checked = false;
					Ui.Get<TextBox>(f, "textBoxForward").Text = "84951234567";
					// 12:00 is stored as 720 minutes in OfficeTime2Work of the same profile row,
					// checked after the save.
					Time(f, "ODE").Text = "12:00";
					Ui.Click(f, "buttonSave");
				});
				Ui.Select(main, "listViewInRoute", "8916");
				// A double-click on the selected row opens the editor for that route.
				Ui.DoubleClick(main, "listViewInRoute");
				Assert.Equal(new[] { "8916 | External user | 84951234567 | " + routeId, "..." }, Ui.Rows(main, "listViewInRoute"));
				Assert.Equal(720, (int)db.Scalar("SELECT OfficeTime2Work FROM InCallRouteTimeProfiles WHERE id=@p0", profile["id"]));
				Assert.False((bool)db.Scalar("SELECT CallBack FROM InCallRoute WHERE Id=@p0", routeId));

				// A route without a profile of its own keeps profile 1; "..." with Enter adds it.
				Ui.Select(main, "listViewInRoute", "...");
				// Saved with the profile box unchecked, so the route is written with TimeProfileId
				// 1.
				Ui.When<EditInRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxForward").Text = "102";
					Ui.Click(f, "buttonSave");
				});
				// Enter on the add row opens the same dialog as the add button; the new route has
				// no ANI, so its row starts with an empty column and is listed above 8916.
				Ui.Key(main, "listViewInRoute", Keys.Enter);
				Assert.Equal(new[] { " | External user | 102 | " + (routeId + 1), "8916 | External user | 84951234567 | " + routeId, "..." },
					Ui.Rows(main, "listViewInRoute"));
				Assert.Equal(1, (int)db.Scalar("SELECT TimeProfileId FROM InCallRoute WHERE Id=@p0", routeId + 1));

				// Deleting removes the profile no route uses any more, never profile 1.
				Ui.Select(main, "listViewInRoute", "8916");
				// Delete removes route 8916 together with its own profile; the check after the
				// window closes shows only profile 1 left.
				Ui.Key(main, "listViewInRoute", Keys.Delete);
				Assert.Equal(new[] { " | External user | 102 | " + (routeId + 1), "..." }, Ui.Rows(main, "listViewInRoute"));
				// The route with an empty ANI is selected by its empty first column.
				Ui.Select(main, "listViewInRoute", "");
				Ui.Click(main, "buttonDelInRoute");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewInRoute"));

				// Switching to the other number shows only that number's routes, here none.
				Ui.Select(main, "listViewInPhones", "4950001");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewInRoute"));
			});
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM InCallRoute"));
			// Every route is gone, while profile 1 stays.
			Assert.Equal(new object[] { 1 }, db.Table("SELECT id FROM InCallRouteTimeProfiles").Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray());
			// No message box was shown during the whole run.
			Assert.Empty(Ui.Messages);
		}

		[Fact]
		public void ColumnClickSortsBothListsAndKeepsTheAddRowLast()
		{
			int phone = PhoneId("4950002");
			// Inserted out of order so that the sorting is visible.
			db.Exec(@"INSERT INTO InCallRoute (PhoneId, ANI, UserId, Forward) VALUES (@p0, '8903', 0, '300');
				INSERT INTO InCallRoute (PhoneId, ANI, UserId, Forward) VALUES (@p0, '8901', 0, '100');
				INSERT INTO InCallRoute (PhoneId, ANI, UserId, Forward) VALUES (@p0, '8902', 0, '200');", phone);
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.Select(main, "listViewInPhones", "4950002");
				// Column 1 holds the gateway name and city sorts before mts, so 4950002 comes
				// first; the selection stays on 4950002, so the route list is still that number's.
				ClickColumn(main, "listViewInPhones", 1);
				Assert.Equal(new[] { "4950002", "4950001" }, Ui.Rows(main, "listViewInPhones").Select(r => r.Split(' ')[0]));
				// The routes come sorted by ANI with "..." last.
				Assert.Equal(new[] { "8901", "8902", "8903", "..." }, Ui.Rows(main, "listViewInRoute").Select(r => r.Split(' ')[0]));

				Ui.Select(main, "listViewInRoute", "8901");
				ClickColumn(main, "listViewInRoute", 2);
				// Two clicks on column 2, the forward number, give the descending order 300, 200,
				// 100, so the ANIs run 8903, 8902, 8901 while the add row stays last.
				ClickColumn(main, "listViewInRoute", 2);
				Assert.Equal(new[] { "8903", "8902", "8901", "..." }, Ui.Rows(main, "listViewInRoute").Select(r => r.Split(' ')[0]));

				// After the sorts the selected number and route are still the ones edited.
				string edited = null;
				Ui.When<EditInRoute>(f =>
				{
					// The group box caption names the incoming number, and the ANI shows which
					// route was opened.
					edited = Ui.Get<GroupBox>(f, "groupBox1").Text + Ui.Get<TextBox>(f, "textBoxAni").Text;
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonEditInRoute");
				Assert.Equal("Входящий номер '4950002 (city)' 8901", edited);
			});
		}

		[Fact]
		public void RouteIsRefusedWithoutForwardNumberAndWithATimeOutOfBoundsAndNothingIsWritten()
		{
			// An existing route on 4950002 with forward number 200 and profile 1, edited in the
			// second half.
			db.Exec("INSERT INTO InCallRoute (PhoneId, ANI, UserId, CallBack, Forward, TimeProfileId) VALUES (@p0, '', 0, 0, '200', 1)", PhoneId("4950002"));
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.Select(main, "listViewInPhones", "4950001");
				// Stays true only if the dialog is still visible after each refused save.
				bool open = true;
				Ui.When<EditInRoute>(f =>
				{
					// The first save has no forward number and is refused.
					Ui.Click(f, "buttonSave");
					open &= f.Visible;
					Ui.Get<TextBox>(f, "textBoxForward").Text = "101";
					Ui.Get<CheckBox>(f, "checkBoxTimeProfile").Checked = true;
					// 25:00 lies outside the hours 0 to 23, so both saves are refused with the
					// same message.
					Time(f, "WDB").Text = "25:00";
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonSave");
					open &= f.Visible;
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddInRoute");
				Assert.True(open);

				// An existing route keeps its number when the time is refused.
				Ui.Select(main, "listViewInPhones", "4950002");
				Ui.When<EditInRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxForward").Text = "300";
					Ui.Get<CheckBox>(f, "checkBoxTimeProfile").Checked = true;
					// 24:00 is refused too, so the forward number typed as 300 is never written.
					Time(f, "HDE").Text = "24:00";
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Select(main, "listViewInRoute", "");
				// The existing route has an empty ANI and is selected by it; the double-click
				// opens the dialog registered above.
				Ui.DoubleClick(main, "listViewInRoute");
			});
			// The repeated hours message is folded into one by Distinct.
			Assert.Equal(new[] { "Введите вызываемый номер", "Параметр 'часы' изменяется в пределах [0;23]." }, Ui.Messages.Distinct());
			// The only route still forwards to 200 and no route was added to 4950001.
			Assert.Equal(new object[] { "200" }, db.Table("SELECT Forward FROM InCallRoute").Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray());
		}

		string[] Days(int department)
		{
			// Returns a department's calendar rows as day.month=type ordered by month, then day; 8
			// March of type 2 gives "8.3=2".
			return db.Table("SELECT Day, Month, Type FROM InCallRouteCalendar WHERE DepartmentId=@p0 ORDER BY Month, Day", department)
				.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "." + r[1] + "=" + r[2]).ToArray();
		}

		static string Day(Form f, string day)
		{
			// First throws when no row starts with the day, so each lookup also asserts that the
			// day is listed.
			return Ui.Rows(f, "listViewCalendar").First(r => r.StartsWith(day + " | "));
		}

		/// <summary>Opens the calendar of another department than the main window's.</summary>
		static void Calendar(Database db, int department, Action<EditInRouteCalendar> step)
		{
			// Messages are cleared and the step registered before ShowDialog, so the step runs
			// while the modal form is open and the messages afterwards come from this dialog only.
			Ui.Run(() =>
			{
				Ui.Messages.Clear();
				Ui.When(step);
				// The form gets the department id and the shared connection; using disposes it
				// after the dialog closes.
				using (EditInRouteCalendar f = new EditInRouteCalendar(department, db.Connection))
					f.ShowDialog();
			});
		}

		[Fact]
		public void CalendarDaysAreSavedAndComeBackOnReopening()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.When<EditInRouteCalendar>(f =>
				{
					// One row per day of the current UTC year: the day before 1 January of next
					// year has day number 365, or 366 in a leap year.
					Assert.Equal(new DateTime(DateTime.UtcNow.Year + 1, 1, 1).AddDays(-1).DayOfYear, Ui.Rows(f, "listViewCalendar").Length);
					// Calendar days cycle По умолчанию, Рабочий, Короткий, Выходной, Праздник and
					// back; one step from the default gives Рабочий (0), three give Выходной (2),
					// four give Праздник (3).
					Activate(f, "listViewCalendar", "1 Январь");
					Activate(f, "listViewCalendar", "8 Март", 3);
					Activate(f, "listViewCalendar", "9 Май", 4);
					Assert.Equal("9 Май | Праздник", Day(f, "9 Май"));
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonCalendar");
				// Only days moved off the default are stored, under department 1 of the main
				// window.
				Assert.Equal(new[] { "1.1=0", "8.3=2", "9.5=3" }, Days(1));

				Ui.When<EditInRouteCalendar>(f =>
				{
					Assert.Equal(new[] { "1 Январь | Рабочий", "2 Январь | По умолчанию", "8 Март | Выходной", "9 Май | Праздник" },
						new[] { Day(f, "1 Январь"), Day(f, "2 Январь"), Day(f, "8 Март"), Day(f, "9 Май") });
					// One more step turns 1 January into Короткий (1) and 9 May from Праздник back
					// to the default, which removes its row.
					Activate(f, "listViewCalendar", "1 Январь");
					Activate(f, "listViewCalendar", "9 Май");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonCalendar");
			});
			Assert.Equal(new[] { "1.1=1", "8.3=2" }, Days(1));
			Assert.Empty(Ui.Messages);
		}

		[Fact]
		public void CalendarSaveKeepsToItsOwnDepartmentAndShowsTheCommonCalendar()
		{
			// Department 1 has 9 May as Рабочий, department 2 as Праздник, and the common rows
			// with DepartmentId -1 hold 9 May and 1 May.
			db.Exec(@"INSERT INTO Departments (id, Description) VALUES (2, N'Подразделение 2');
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (9, 5, 3, 2);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (9, 5, 2, -1);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (1, 5, 3, -1);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (9, 5, 0, 1);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.When<EditInRouteCalendar>(f =>
				{
					// The department's own row wins over the common one, and 1 May, found only in
					// the common calendar, shows as the default while that calendar is hidden.
					Assert.Equal("9 Май | Рабочий", Day(f, "9 Май"));
					Assert.Equal("1 Май | По умолчанию", Day(f, "1 Май"));
					// One step turns Рабочий (0) into Короткий (1); saving rewrites department 1's
					// rows only.
					Activate(f, "listViewCalendar", "9 Май");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonCalendar");
			});
			Assert.Equal(new[] { "9.5=1" }, Days(1));
			Assert.Equal(new[] { "9.5=3" }, Days(2));
			Assert.Equal(new[] { "1.5=3", "9.5=2" }, Days(-1));

			// Department 2's calendar opened directly: two steps from Праздник pass the default
			// and reach Рабочий (0).
			Calendar(db, 2, f =>
			{
				Assert.Equal("9 Май | Праздник", Day(f, "9 Май"));
				Activate(f, "listViewCalendar", "9 Май", 2);
				Ui.Click(f, "buttonSave");
			});
			Assert.Equal(new[] { "9.5=1" }, Days(1));
			Assert.Equal(new[] { "9.5=0" }, Days(2));
			Assert.Equal(new[] { "1.5=3", "9.5=2" }, Days(-1));

			// The common calendar shows where the department has no day of its own; a change of
			// such a day is the department's, the common row stays.
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.When<EditInRouteCalendar>(f =>
				{
					// With the common calendar shown, 1 May shows the common Праздник, while 9 May
					// still shows department 1's own Короткий.
					Ui.Get<CheckBox>(f, "checkBoxAllDepCalendarShow").Checked = true;
					Assert.Equal(new[] { "1 Май | Праздник", "9 Май | Короткий" }, new[] { Day(f, "1 Май"), Day(f, "9 Май") });
					// Two steps from Праздник pass the default to Рабочий, saved as department 1's
					// own row 1.5=0 while the common row 1.5=3 stays.
					Activate(f, "listViewCalendar", "1 Май", 2);
					Assert.Equal("1 Май | Рабочий", Day(f, "1 Май"));
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonCalendar");
			});
			Assert.Equal(new[] { "1.5=0", "9.5=1" }, Days(1));
			Assert.Equal(new[] { "9.5=0" }, Days(2));
			Assert.Equal(new[] { "1.5=3", "9.5=2" }, Days(-1));
			Assert.Empty(Ui.Messages);
		}

		[Fact]
		public void CalendarImportsAnotherDepartmentAndIsClearedOnlyAfterYes()
		{
			db.Exec(@"INSERT INTO Departments (id, Description) VALUES (2, N'Подразделение 2');
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (9, 5, 3, 2);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (10, 5, 2, 2);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (9, 5, 1, 1);
				INSERT INTO InCallRouteCalendar (Day, Month, Type, DepartmentId) VALUES (1, 1, 1, -1);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageInRoutes");
				Ui.When<EditInRouteCalendar>(f =>
				{
					Ui.Choose(f, "comboBoxChooseDepartment", "Подразделение 2");
					// Applying department 2's settings copies its days into the list, replacing
					// department 1's own 9 May.
					Ui.Click(f, "buttonApplaySettings");
					Assert.Equal(new[] { "9 Май | Праздник", "10 Май | Выходной" }, new[] { Day(f, "9 Май"), Day(f, "10 Май") });
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonCalendar");
				// After the save department 1 holds exactly department 2's rows.
				Assert.Equal(new[] { "9.5=3", "10.5=2" }, Days(1));

				Ui.When<EditInRouteCalendar>(f =>
				{
					// Ui.Answer sets the reply to the next confirmation; after No the stored rows
					// are unchanged.
					Ui.Answer(DialogResult.No);
					Ui.Click(f, "buttonClearCalendar");
					Assert.Equal(new[] { "9.5=3", "10.5=2" }, Days(1));
					Ui.Answer(DialogResult.Yes);
					// After Yes the rows are deleted at once, before the dialog closes, and the
					// list falls back to the default.
					Ui.Click(f, "buttonClearCalendar");
					Assert.Equal("9 Май | По умолчанию", Day(f, "9 Май"));
					// Cancel does not bring the cleared rows back.
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonCalendar");
			});
			Assert.Empty(Days(1));
			Assert.Equal(new[] { "9.5=3", "10.5=2" }, Days(2));
			Assert.Equal(new[] { "1.1=1" }, Days(-1));
			// Both clear clicks asked for confirmation, the one answered No and the one answered
			// Yes.
			Assert.Equal(2, Ui.Messages.Count);
			Assert.All(Ui.Messages, m => Assert.StartsWith("Все текущие настройки каендаря", m));
		}
	}
}
