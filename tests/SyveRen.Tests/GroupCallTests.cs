/*
 * Covers group call numbers and their members in the main window tab through the Ui helper and the
 * class's shared Database. The constructor resets the tables before each fact and leaves one right
 * group. AddUsers then fills in subscribers whose numbers start at 101. The facts check the list
 * rows, the stored columns and the messages for invalid numbers, duplicate numbers, and a group
 * that already holds 16 members.
 */
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Групповой вызов: group numbers and their members with ring times.</summary>
	public class GroupCallTests : IClassFixture<Database>
	{
		readonly Database db;

		public GroupCallTests(Database db)
		{
			this.db = db;
			// xUnit builds the class anew for each fact, so this reset runs before each one;
			// UserId 0 is kept, and the single right group lets AddUsers take its Id with a plain
			// SELECT.
			db.Exec(@"DELETE FROM Users WHERE UserId<>0; DELETE FROM RightGroups; DELETE FROM GroupPhones; DELETE FROM GroupRoutes;
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');");
		}

		void AddUsers(int count)
		{
			// User i gets phone and login 100+i and name "Абонент"+i; count 2 gives 101 Абонент1
			// and 102 Абонент2.
			for (int i = 1; i <= count; i++)
				db.Exec("INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT @p0, @p1, @p0, '1', 0, Id FROM RightGroups",
					(100 + i).ToString(), "Абонент" + i);
		}

		int Scalar(string sql, params object[] values)
		{
			return (int)db.Scalar(sql, values);
		}

		[Fact]
		public void GroupNumberAndMembersAreAddedEditedAndDeleted()
		{
			AddUsers(2);
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageGroupCall");
				Ui.When<EditGrPhone>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNumber").Text = "200";
					Ui.Get<CheckBox>(f, "checkBoxRing").Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddGrPhone");
				// A group row reads number, Id and department.
				int id = Scalar("SELECT Id FROM GroupPhones");
				Assert.Equal(new[] { "200 | " + id + " | 1", "..." }, Ui.Rows(main, "listViewGrPhones"));

				Ui.Select(main, "listViewGrPhones", "200");
				Ui.When<EditGrPhone>(f =>
				{
					Assert.Equal("200", Ui.Get<TextBox>(f, "textBoxNumber").Text);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxRing").Checked);
					Ui.Get<TextBox>(f, "textBoxNumber").Text = "201";
					Ui.Get<CheckBox>(f, "checkBoxRing").Checked = false;
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewGrPhones");
				Assert.Equal(new[] { "201 | " + id + " | 1", "..." }, Ui.Rows(main, "listViewGrPhones"));
				// Unchecking checkBoxRing stores ContinueRing as false.
				Assert.False((bool)db.Scalar("SELECT ContinueRing FROM GroupPhones"));

				Ui.Select(main, "listViewGrPhones", "201");
				Ui.When<EditGrPhUser>(f =>
				{
					Ui.Choose(f, "comboBoxUser", "101 (Абонент1)");
					Ui.Choose(f, "comboBoxFirst", "15");
					Ui.Choose(f, "comboBoxLast", "60");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddGrUser");
				int member = Scalar("SELECT Id FROM GroupRoutes");
				// A member row reads "phone (name)", first and last ring time, and the route Id.
				Assert.Equal(new[] { "101 (Абонент1) | 15 | 60 | " + member, "..." }, Ui.Rows(main, "listViewGrPhUser"));
				// The list shows 15 while FirstGroupRing holds 3, and the dialog below turns it
				// back into "15".
				Assert.Equal(3, Scalar("SELECT FirstGroupRing FROM GroupRoutes"));

				Ui.Select(main, "listViewGrPhUser", "101 (Абонент1)");
				Ui.When<EditGrPhUser>(f =>
				{
					Assert.Equal("15", Ui.Get<ComboBox>(f, "comboBoxFirst").Text);
					Ui.Choose(f, "comboBoxUser", "102 (Абонент2)");
					Ui.Choose(f, "comboBoxLast", "180");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditGrUser");
				Assert.Equal(new[] { "102 (Абонент2) | 15 | 180 | " + member, "..." }, Ui.Rows(main, "listViewGrPhUser"));

				Ui.Select(main, "listViewGrPhUser", "102 (Абонент2)");
				// The Delete key removes a member without a question.
				Ui.Key(main, "listViewGrPhUser", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewGrPhUser"));

				// A member is inserted directly, so deleting the group must also remove its
				// GroupRoutes rows, which the final sum checks.
				db.Exec("INSERT INTO GroupRoutes (PhoneId, UserId) SELECT @p0, MIN(UserId) FROM Users WHERE UserId<>0", id);
				Ui.Select(main, "listViewGrPhones", "201");
				Ui.Click(main, "buttonDelGrPhone");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewGrPhones"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, Scalar("SELECT COUNT(*) FROM GroupPhones") + Scalar("SELECT COUNT(*) FROM GroupRoutes"));
		}

		[Fact]
		public void GroupNumberIsDigitsAndFreeAmongGroupsAndSubscribers()
		{
			AddUsers(1);
			// '200' is taken in department 1 and '300' only in department 2.
			db.Exec(@"INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);
				INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('300', 2);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageGroupCall");
				Ui.When<EditGrPhone>(f =>
				{
					TextBox number = Ui.Get<TextBox>(f, "textBoxNumber");
					number.Text = "20a";
					// A non-digit entry is refused whole: the box stays empty, not "20".
					Assert.Equal("", number.Text);
					Ui.Click(f, "buttonSave");
					number.Text = "200";
					Ui.Click(f, "buttonSave");
					// 101 belongs to a subscriber, and group numbers must not clash with
					// subscriber numbers either.
					number.Text = "101";
					Ui.Click(f, "buttonSave");
					// This save succeeds because 300 is taken only in another department.
					number.Text = "300";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddGrPhone");

				Ui.Select(main, "listViewGrPhones", "200");
				// Saving 200 unchanged raises nothing, since a group's own number is no conflict.
				Ui.When<EditGrPhone>(f => Ui.Click(f, "buttonSave"));
				Ui.Click(main, "buttonEditGrPhone");
			});
			Assert.Equal(new[] {
				"Введите имя номера группового вызова",
				"Номер группового вызова '200' уже существует, введите другой номер",
				"Номер абонента '101' уже существует, введите другой номер" }, Ui.Messages);
			// Department 1 now has 200 and the new 300.
			Assert.Equal(2, Scalar("SELECT COUNT(*) FROM GroupPhones WHERE DepartmentId=1"));
		}

		[Fact]
		public void SeventeenthMemberIsRefusedWhateverOtherGroupsHold()
		{
			AddUsers(17);
			db.Exec(@"INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);
				INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('201', 1);");
			int full = Scalar("SELECT Id FROM GroupPhones WHERE PhoneNumber='200'"), group = Scalar("SELECT Id FROM GroupPhones WHERE PhoneNumber='201'");
			// Group 200 gets 16 members, everyone but 117.
			db.Exec("INSERT INTO GroupRoutes (PhoneId, UserId) SELECT @p0, UserId FROM Users WHERE UserId<>0 AND PhoneNumber<>'117'", full);
			// Group 201 gets 101 to 115: the string comparison works because all numbers have
			// three digits.
			db.Exec("INSERT INTO GroupRoutes (PhoneId, UserId) SELECT @p0, UserId FROM Users WHERE UserId<>0 AND PhoneNumber<'116'", group);
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageGroupCall");
				Ui.Select(main, "listViewGrPhones", "201");
				Ui.When<EditGrPhUser>(f =>
				{
					// 116 becomes the 16th member of 201, which is allowed even though group 200
					// is full.
					Ui.Choose(f, "comboBoxUser", "116 (Абонент16)");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddGrUser");
				// 16 members plus the "..." row.
				Assert.Equal(17, Ui.Rows(main, "listViewGrPhUser").Length);
				// A second add is refused with the limit message, and nothing is added.
				Ui.Click(main, "buttonAddGrUser");
				Assert.Equal(17, Ui.Rows(main, "listViewGrPhUser").Length);
			});
			Assert.Equal(new[] { "Количество абонентов группового вызова не может быть более 16" }, Ui.Messages);
			Assert.Equal(16, Scalar("SELECT COUNT(*) FROM GroupRoutes WHERE PhoneId=@p0", group));
		}
	}
}
