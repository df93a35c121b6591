/*
 * Drives the intercept tab through the Ui helpers: intercept groups are added, renamed and
 * deleted, a name is refused when empty or taken by another group, and numbers move between the
 * department's list and a group's list. The constructor empties InterceptGroup and Intercept
 * before every test; the last test also reseeds users and a group phone of its own. The Intercept
 * rows the tab writes are read back with SQL to check what is stored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Перехват вызова: intercept groups and the numbers in them.</summary>
	public class InterceptTests : IClassFixture<Database>
	{
		readonly Database db;

		public InterceptTests(Database db)
		{
			this.db = db;
			db.Exec("DELETE FROM InterceptGroup; DELETE FROM Intercept;");
		}

		string[] Sorted(Form main, string list)
		{
			// Orders rows ordinally so that the assertions do not depend on the order the list
			// shows them in.
			return Ui.Rows(main, list).OrderBy(r => r, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void InterceptGroupIsAddedEditedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageIntercept");
				Ui.When<EditInterceptGroup>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxName").Text = "Бухгалтерия";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddGrInter");
				int id = (int)db.Scalar("SELECT Id FROM InterceptGroup");
				Assert.Equal(new[] { "Бухгалтерия | " + id + " | 1", "..." }, Ui.Rows(main, "listViewIntercept"));

				Ui.Select(main, "listViewIntercept", "Бухгалтерия");
				Ui.When<EditInterceptGroup>(f =>
				{
					Assert.Equal("Бухгалтерия", Ui.Get<TextBox>(f, "textBoxName").Text);
					// Saving a group under its unchanged name raises no message.
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewIntercept");
				Assert.Empty(Ui.Messages);

				Ui.When<EditInterceptGroup>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxName").Text = "Касса";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditGrInter");
				Assert.Equal(new[] { "Касса | " + id + " | 1", "..." }, Ui.Rows(main, "listViewIntercept"));

				// A number is put into the group directly so that the delete below has to remove
				// it too; the count at the end covers both tables.
				db.Exec("INSERT INTO Intercept (GroupId, Phone, DepartmentId) VALUES (@p0, '101', 1)", id);
				Ui.Select(main, "listViewIntercept", "Касса");
				Ui.Key(main, "listViewIntercept", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewIntercept"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM InterceptGroup") + (int)db.Scalar("SELECT COUNT(*) FROM Intercept"));
		}

		[Fact]
		public void InterceptGroupNeedsANameNoOtherGroupHas()
		{
			db.Exec(@"INSERT INTO InterceptGroup (GroupName, DepartmentId) VALUES (N'Бухгалтерия', 1);
				INSERT INTO InterceptGroup (GroupName, DepartmentId) VALUES (N'Касса', 1);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageIntercept");
				Ui.Select(main, "listViewIntercept", "Касса");
				Ui.When<EditInterceptGroup>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxName").Text = "";
					// An empty name is refused, and so is the other group's name on the next save;
					// the dialog stays open after each refusal.
					Ui.Click(f, "buttonSave");
					Ui.Get<TextBox>(f, "textBoxName").Text = "Бухгалтерия";
					Ui.Click(f, "buttonSave");
					// its own name is no duplicate
					Ui.Get<TextBox>(f, "textBoxName").Text = "Касса";
					Ui.Click(f, "buttonSave");
					// Only the third save closes the dialog with OK.
					Assert.Equal(DialogResult.OK, f.DialogResult);
				});
				Ui.Click(main, "buttonEditGrInter");
			});
			Assert.Equal(new[] { "Введите имя группы перехвата", "Имя группы перехвата 'Бухгалтерия' уже существует, введите другое имя" }, Ui.Messages);
			Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM InterceptGroup WHERE GroupName=N'Касса'"));
		}

		[Fact]
		public void NumbersMoveInAndOutOfTheGroup()
		{
			db.Exec(@"DELETE FROM Users WHERE UserId<>0; DELETE FROM RightGroups; DELETE FROM GroupPhones;
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '101', N'Иванов', 'a', '1', 0, Id FROM RightGroups;
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '102', N'Петров', 'b', '1', 0, Id FROM RightGroups;
				INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);
				INSERT INTO InterceptGroup (GroupName, DepartmentId) VALUES (N'Секретари', 1);");
			int id = (int)db.Scalar("SELECT Id FROM InterceptGroup");
			// Lists the group's stored numbers in department 1, ordered and joined by commas, so
			// "" means none.
			Func<string> stored = () => string.Join(",", db.Table("SELECT Phone FROM Intercept WHERE GroupId=@p0 AND DepartmentId=1 ORDER BY Phone", id)
				.Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageIntercept");
				Ui.Select(main, "listViewIntercept", "Секретари");
				// The department list offers subscribers with their names and group phones marked
				// Груп. вызов.
				Assert.Equal(new[] { "101 (Иванов) | 101", "102 (Петров) | 102", "200 (Груп. вызов) | 200" }, Sorted(main, "listViewDeptInter"));
				Assert.Empty(Ui.Rows(main, "listViewUserInter"));

				Ui.Select(main, "listViewDeptInter", "101 (Иванов)");
				Ui.Click(main, "buttonAddInter");
				Ui.Select(main, "listViewDeptInter", "200 (Груп. вызов)");
				// A number is added by the button or by a double-click, and each writes its
				// Intercept row at once.
				Ui.DoubleClick(main, "listViewDeptInter");
				Assert.Equal(new[] { "101 (Иванов) | 101", "200 (Груп. вызов) | 200" }, Sorted(main, "listViewUserInter"));
				Assert.Equal("101,200", stored());

				Ui.Select(main, "listViewUserInter", "101 (Иванов)");
				// Removal works the same way, by the button or by a double-click, deleting the
				// stored row at once.
				Ui.Click(main, "buttonSubInter");
				Assert.Equal("200", stored());
				Ui.Select(main, "listViewUserInter", "200 (Груп. вызов)");
				Ui.DoubleClick(main, "listViewUserInter");
				Assert.Equal("", stored());
				Assert.Empty(Ui.Rows(main, "listViewUserInter"));

				// Written straight to the table; selecting the add row and then the group again
				// reloads both lists.
				db.Exec("INSERT INTO Intercept (GroupId, Phone, DepartmentId) VALUES (@p0, '102', 1)", id);
				Ui.Select(main, "listViewIntercept", "...");
				Ui.Select(main, "listViewIntercept", "Секретари");
				Assert.Equal(new[] { "102 (Петров) | 102" }, Ui.Rows(main, "listViewUserInter"));
				// 102 is now in the group, so the department list shows only the other two
				// numbers.
				Assert.Equal(2, Ui.Rows(main, "listViewDeptInter").Length);
			});
			Assert.Empty(Ui.Messages);
		}
	}
}
