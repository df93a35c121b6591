/*
 * Exercises the PTT-group tab. It covers adding, editing and deleting groups, managing the members
 * of the selected group, and the editor's refusals. The constructor runs before each test: it
 * empties the tables involved, then seeds two external gateways, one rights group and two
 * subscribers. That way every test starts from the same rows although the Database fixture is
 * shared. Group inserts a group straight into the database; each test then opens the main window,
 * switches to the conf tab, works through Ui and checks list rows and database counts.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>PTT группы: PTT groups and, for the selected group, its members.</summary>
	public class PttTests : IClassFixture<Database>
	{
		readonly Database db;

		public PttTests(Database db)
		{
			this.db = db;
			// The Users row with UserId 0 is kept while every other subscriber goes. city is
			// inserted before radio, so it has the lower Id that Group picks.
			db.Exec(@"DELETE FROM ConfPttPhones; DELETE FROM ConfPttRoutes; DELETE FROM ExtGateways; DELETE FROM Users WHERE UserId<>0; DELETE FROM RightGroups; DELETE FROM GroupPhones;
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, DepartmentId) VALUES ('city', '', 1720, 1, 0, 1);
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, DepartmentId) VALUES ('radio', '', 5060, 1, 1, 1);
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) VALUES ('101', N'Иванов', '', '', 1, (SELECT MIN(Id) FROM RightGroups));
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) VALUES ('102', N'Петров', '', '', 1, (SELECT MIN(Id) FROM RightGroups));");
		}

		/// <summary>
		/// Inserts a group with the given number on the lowest-Id external gateway and returns its
		/// Id as text, the form in which it appears in list rows.
		/// </summary>
		string Group(string number)
		{
			db.Exec("INSERT INTO ConfPttPhones (ConfPhoneNumber, DisplayInfo, MaxConfTime, GwId, DepartmentId) VALUES (@p0, '', 60, (SELECT MIN(Id) FROM ExtGateways), 1)", number);
			return db.Scalar("SELECT Id FROM ConfPttPhones WHERE ConfPhoneNumber=@p0", number).ToString();
		}

		[Fact]
		public void GroupIsAddedEditedAndDeletedWithItsMembers()
		{
			string other = Group("310");
			// Group 310 gets the subscriber with the highest UserId, the one inserted last as 102,
			// so a second group with a member exists before the window opens.
			db.Exec("INSERT INTO ConfPttRoutes (PhoneId, UserId) VALUES (@p0, (SELECT MAX(UserId) FROM Users))", other);
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageConf");
				// The editor's actions are registered before the click that opens it.
				Ui.When<EditConfPhone>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNumber").Text = "300";
					Ui.Get<TextBox>(f, "textBoxName").Text = "Охрана";
					Ui.Get<TextBox>(f, "textBoxTime").Text = "60";
					Ui.Choose(f, "comboBoxGw", "city");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddConfPh");
				string id = db.Scalar("SELECT Id FROM ConfPttPhones WHERE ConfPhoneNumber='300'").ToString();
				// Both sides are sorted, since only the set of group rows is checked, not their
				// order.
				Assert.Equal(new[] { "300 | Охрана | 60 | city | " + id + " | 1", "310 |  | 60 | city | " + other + " | 1", "..." }.OrderBy(r => r),
					Ui.Rows(main, "listViewConfPhones").OrderBy(r => r));

				Ui.Select(main, "listViewConfPhones", "300");
				// A newly added group has no members, only the "..." row.
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewUserConf"));
				Ui.When<EditCnfPhUser>(f =>
				{
					Ui.Choose(f, "comboBoxUser", "101 (Иванов)");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddUserConf");
				// The member's ConfPttRoutes Id is the last column of its row.
				string member = db.Scalar("SELECT Id FROM ConfPttRoutes WHERE PhoneId=@p0", id).ToString();
				Assert.Equal(new[] { "101 (Иванов) | " + member, "..." }, Ui.Rows(main, "listViewUserConf"));

				// The selected member is what buttonEditUserConf opens, and the editor shows it in
				// the combo box.
				Ui.Select(main, "listViewUserConf", "101 (Иванов)");
				Ui.When<EditCnfPhUser>(f =>
				{
					Assert.Equal("101 (Иванов)", Ui.Get<ComboBox>(f, "comboBoxUser").Text);
					Ui.Choose(f, "comboBoxUser", "102 (Петров)");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditUserConf");
				Assert.Equal(new[] { "102 (Петров) | " + member, "..." }, Ui.Rows(main, "listViewUserConf"));

				// Switching groups reloads the member list; group 310 still shows its own member.
				Ui.Select(main, "listViewConfPhones", "310");
				Assert.Equal(new[] { "102 (Петров) | " + db.Scalar("SELECT Id FROM ConfPttRoutes WHERE PhoneId=@p0", other), "..." }, Ui.Rows(main, "listViewUserConf"));

				Ui.Select(main, "listViewConfPhones", "300");
				Ui.When<EditConfPhone>(f =>
				{
					Assert.Equal("300", Ui.Get<TextBox>(f, "textBoxNumber").Text);
					Assert.Equal("Охрана", Ui.Get<TextBox>(f, "textBoxName").Text);
					Assert.Equal("60", Ui.Get<TextBox>(f, "textBoxTime").Text);
					Assert.Equal("city", Ui.Get<ComboBox>(f, "comboBoxGw").Text);
					Ui.Get<TextBox>(f, "textBoxTime").Text = "90";
					Ui.Choose(f, "comboBoxGw", "radio");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditConfPh");
				// The edited group keeps its Id, now with time 90 and gateway radio.
				Assert.Contains("300 | Охрана | 90 | radio | " + id + " | 1", Ui.Rows(main, "listViewConfPhones"));

				Ui.Select(main, "listViewUserConf", "102 (Петров)");
				// Delete on the member list removes only the selected member.
				Ui.Key(main, "listViewUserConf", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewUserConf"));

				Ui.Select(main, "listViewConfPhones", "300");
				// Deleting group 300 leaves group 310 in place.
				Ui.Key(main, "listViewConfPhones", Keys.Delete);
				Assert.Equal(new[] { "310 |  | 60 | city | " + other + " | 1", "..." }, Ui.Rows(main, "listViewConfPhones"));
			});
			Assert.Empty(Ui.Messages);
			// The one remaining ConfPttRoutes row is the 310 member.
			Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM ConfPttRoutes"));
		}

		[Fact]
		public void ReloadLeavesNoGroupSelected()
		{
			Group("300");
			Group("310");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageConf");
				// 310 is selected before the add. After the add reloads the list nothing is
				// selected, so buttonDelConfPh deletes nothing.
				Ui.Select(main, "listViewConfPhones", "310");
				Ui.When<EditConfPhone>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNumber").Text = "320";
					Ui.Get<TextBox>(f, "textBoxTime").Text = "60";
					Ui.Choose(f, "comboBoxGw", "city");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddConfPh");
				Ui.Click(main, "buttonDelConfPh");
				// Groups 300, 310 and the new 320, plus the "..." row.
				Assert.Equal(4, Ui.Rows(main, "listViewConfPhones").Length);
			});
			Assert.Equal(3, (int)db.Scalar("SELECT COUNT(*) FROM ConfPttPhones"));
		}

		[Fact]
		public void TakenNumberAndMissingGatewayAreRefused()
		{
			Group("300");
			db.Exec("INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1)");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageConf");
				Ui.When<EditConfPhone>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNumber").Text = "320";
					Ui.Get<TextBox>(f, "textBoxTime").Text = "60";
					// Save with no gateway chosen is refused first; the gateway is then chosen for
					// the number checks.
					Ui.Click(f, "buttonSave");
					Ui.Choose(f, "comboBoxGw", "city");
					// Each number is already taken, in turn by a PTT group, a subscriber and a
					// group call, giving one message each in this order.
					foreach (string number in new[] { "300", "101", "200" })
					{
						Ui.Get<TextBox>(f, "textBoxNumber").Text = number;
						Ui.Click(f, "buttonSave");
					}
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddConfPh");
			});
			Assert.Equal(new[] { "Выберите внешний шлюз",
				"Номер PTT группы '300' уже существует, введите другой номер",
				"Номер абонента '101' уже существует, введите другой номер",
				"Номер группового вызова '200' уже существует, введите другой номер" }, Ui.Messages);
			// Every attempt was refused and Cancel saved nothing, so only group 300 remains.
			Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM ConfPttPhones"));
		}
	}
}
