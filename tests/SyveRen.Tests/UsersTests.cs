/*
 * Exercises the subscribers tab. It covers every field of the subscriber editor through add, edit
 * and delete, the checks on number and login, login generation, the codec-class editor opened from
 * the subscriber, and refresh. The constructor empties the subscriber tables and those that point
 * at subscribers, keeping only the Users row with UserId 0. Seed then adds the rows most tests
 * need. Values saved through the editor are read back both from a reopened editor and straight
 * from the database. Deleting a subscriber must also clear its line, group-call membership and
 * intercept entry.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Внутренние абоненты: subscribers, their login, and the codec classes edited from them.</summary>
	public class UsersTests : IClassFixture<Database>
	{
		readonly Database db;

		public UsersTests(Database db)
		{
			this.db = db;
			// Runs before every test. UserId 0 survives the delete, which is why the count checks
			// below exclude it.
			db.Exec(@"DELETE FROM Users WHERE UserId<>0; DELETE FROM RightGroups; DELETE FROM IntGateways; DELETE FROM Lines;
				DELETE FROM CodecClass; DELETE FROM GroupPhones; DELETE FROM GroupRoutes; DELETE FROM Intercept; DELETE FROM InterceptGroup;");
		}

		/// <summary>
		/// Runs a scalar query and casts the result to int, for Id lookups passed on as parameters.
		/// </summary>
		int Id(string sql, params object[] values)
		{
			return (int)db.Scalar(sql, values);
		}

		/// <summary>Two rights groups, two codec classes, a gateway with two free lines of the department.</summary>
		void Seed()
		{
			db.Exec(@"INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 1, N'Сотрудники');
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 3, N'Руководство');
				INSERT INTO CodecClass (ClassName, Codec1, Frame1) VALUES ('G711', 2, 20);
				INSERT INTO CodecClass (ClassName, Codec1, Frame1) VALUES ('G729', 6, 2);");
			// The gateway takes the G711 class and the Сотрудники group by Id; its login gwlogin
			// later counts as a taken subscriber login.
			db.Exec(@"INSERT INTO IntGateways (GwName, Dns, ipPort, Login, Password, CodecClassId, Proto, RightId) VALUES ('gw1', 'gw1.local', 5060, 'gwlogin', 'p', @p0, 1, @p1);",
				Id("SELECT Id FROM CodecClass WHERE ClassName='G711'"), Id("SELECT Id FROM RightGroups WHERE Description=N'Сотрудники'"));
			// Two lines of gw1 with no UserId, free for a subscriber to take.
			db.Exec(@"INSERT INTO Lines (GwId, PortNumber, Description) VALUES (@p0, '1', N'Порт 1');
				INSERT INTO Lines (GwId, PortNumber, Description) VALUES (@p0, '2', N'Порт 2');", Id("SELECT Id FROM IntGateways"));
		}

		[Fact]
		public void SubscriberIsAddedEditedAndDeleted()
		{
			Seed();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				Ui.When<EditUser>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNum").Text = "101";
					Ui.Get<TextBox>(f, "textBoxName").Text = "Иванов";
					Ui.Get<TextBox>(f, "textBoxLogin").Text = "ivanov";
					Ui.Get<TextBox>(f, "textBoxPass").Text = "secret";
					// Each field gets a value other than its default, so the reopened editor shows
					// whether each one was saved.
					Ui.Choose(f, "comboBoxRights", "Руководство");
					Ui.Choose(f, "comboBoxLine", "gw1 : 1 (Порт 1)");
					Ui.Choose(f, "comboBoxCodecs", "G729");
					Ui.Get<CheckBox>(f, "checkBoxInternal").Checked = false;
					Ui.Get<TextBox>(f, "textBoxJittBuf").Text = "60";
					Ui.Get<TextBox>(f, "textBoxMobile").Text = "89001234567";
					Ui.Get<TextBox>(f, "textBoxMail").Text = "ivanov@example.org";
					Ui.Get<TextBox>(f, "textBoxForward").Text = "102";
					Ui.Choose(f, "comboBoxLineDelay", "15");
					Ui.Choose(f, "comboBoxMobDelay", "30");
					Ui.Choose(f, "comboBoxSpDelay", "5");
					Ui.Choose(f, "comboBoxMailDelay", "45");
					Ui.Get<CheckBox>(f, "checkBoxLineGr").Checked = false;
					Ui.Get<CheckBox>(f, "checkBoxMobGr").Checked = true;
					Ui.Get<CheckBox>(f, "checkBoxSpGr").Checked = true;
					Ui.Get<RadioButton>(f, "radioButtonLine").Checked = true;
					Ui.Get<CheckBox>(f, "checkBoxCallBack").Checked = true;
					Ui.Get<CheckBox>(f, "checkBoxSecRing").Checked = true;
					Ui.Get<CheckBox>(f, "checkBoxNoExtCall").Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddUser");
				int id = Id("SELECT UserId FROM Users WHERE PhoneNumber='101'");
				// The row shows the rights group and line as text and an empty expiry column, as
				// no gateway registration exists.
				Assert.Equal(new[] { "101 | Иванов | Руководство | gw1 : 1 (Порт 1) | 89001234567 | ivanov@example.org |  | " + id + " | 1", "..." },
					Ui.Rows(main, "listViewUsers"));

				Ui.Select(main, "listViewUsers", "101");
				Ui.When<EditUser>(f =>
				{
					Assert.Equal(new[] { "101", "Иванов", "ivanov", "secret", "60", "89001234567", "ivanov@example.org", "102" },
						new[] { "textBoxNum", "textBoxName", "textBoxLogin", "textBoxPass", "textBoxJittBuf", "textBoxMobile", "textBoxMail", "textBoxForward" }
							.Select(n => Ui.Get<TextBox>(f, n).Text));
					// Combo boxes are compared by the text of their selected item.
					Assert.Equal(new[] { "Руководство", "gw1 : 1 (Порт 1)", "G729", "15", "30", "5", "45" },
						new[] { "comboBoxRights", "comboBoxLine", "comboBoxCodecs", "comboBoxLineDelay", "comboBoxMobDelay", "comboBoxSpDelay", "comboBoxMailDelay" }
							.Select(n => Ui.Get<ComboBox>(f, n)).Select(c => c.GetItemText(c.SelectedItem)));
					Assert.Equal(new[] { false, false, true, true, true, true, true },
						new[] { "checkBoxInternal", "checkBoxLineGr", "checkBoxMobGr", "checkBoxSpGr", "checkBoxCallBack", "checkBoxSecRing", "checkBoxNoExtCall" }
							.Select(n => Ui.Get<CheckBox>(f, n).Checked));
					Assert.Equal(new[] { false, true, false }, new[] { "radioButtonSoftPh", "radioButtonLine", "radioButtonMob" }
						.Select(n => Ui.Get<RadioButton>(f, n).Checked));
					Ui.Get<TextBox>(f, "textBoxName").Text = "Иванов И.";
					Ui.Choose(f, "comboBoxLine", "gw1 : 2 (Порт 2)");
					Ui.Get<RadioButton>(f, "radioButtonMob").Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewUsers");
				// Only the first four columns are checked: the new name and the line moved to port
				// 2.
				Assert.Equal("101 | Иванов И. | Руководство | gw1 : 2 (Порт 2)", string.Join(" | ", Ui.Rows(main, "listViewUsers")[0].Split(new[] { " | " }, 0).Take(4)));
				// Booleans are turned into 1 or 0. The delays 15, 30, 5 and 45 are stored as 3, 6,
				// 1 and 9, each divided by five. With radioButtonMob checked, PttMode is 2, and
				// the group boxes land in GroupSoftPh 1, GroupLine 0 and GroupMob 1.
				Assert.Equal("ivanov|secret|G729|0|60|89001234567|ivanov@example.org|102|1|1|3|6|1|9|1|0|1|2|1",
					string.Join("|", db.Table(@"SELECT Login, Password, ClassName, Internal, MinJittBuf, MobileNumber, EMail, Forward, DisableExtCall, SecondRing,
						IndProfLineBeg, IndProfMobBeg, IndProfSoftPhBeg, IndProfVoiceMail, GroupSoftPh, GroupLine, GroupMob, PttMode, CallBack
						FROM Users, CodecClass WHERE CodecClassId=Id AND UserId=@p0", id).Rows[0].ItemArray
						.Select(v => v is bool ? ((bool)v ? "1" : "0") : v.ToString())));
				// The subscriber now holds the port 2 line.
				Assert.Equal("2", db.Scalar("SELECT PortNumber FROM Lines WHERE UserId=@p0", id));

				// A group-call membership and an intercept entry are added directly in the
				// database, so the delete below has rows to remove.
				db.Exec(@"INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);
					INSERT INTO GroupRoutes (PhoneId, UserId) VALUES (1, @p0);
					INSERT INTO InterceptGroup (GroupName, DepartmentId) VALUES (N'Секретари', 1);
					INSERT INTO Intercept (GroupId, Phone, DepartmentId) VALUES (1, '101', 1);", id);
				Ui.Select(main, "listViewUsers", "101");
				Ui.Key(main, "listViewUsers", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewUsers"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM Users WHERE UserId<>0"));
			// Deleting the subscriber frees its line and removes the rows that pointed at it.
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM Lines WHERE UserId IS NOT NULL"));
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM GroupRoutes"));
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM Intercept"));
		}

		[Fact]
		public void SubscriberNumberAndLoginMustBeFree()
		{
			Seed();
			// Adds a second department holding subscriber 102, subscriber 101 in department 1 and
			// the group call 200.
			db.Exec(@"INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (2, 0, N'Другой отдел');
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '101', N'Иванов', 'ivanov', '1', 0, Id FROM RightGroups WHERE Description=N'Сотрудники';
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '102', N'Чужой', 'other', '1', 0, Id FROM RightGroups WHERE DepartmentId=2;
				INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				Ui.When<EditUser>(f =>
				{
					TextBox num = Ui.Get<TextBox>(f, "textBoxNum"), login = Ui.Get<TextBox>(f, "textBoxLogin");
					Ui.Get<TextBox>(f, "textBoxName").Text = "Петров";
					Ui.Choose(f, "comboBoxRights", "Сотрудники");
					// Each attempt fails on one check: number 101 taken in the department, 200
					// used by a group call, the login of subscriber 101, and the gateway's login.
					foreach (string[] attempt in new[] { new[] { "101", "" }, new[] { "200", "" }, new[] { "102", "ivanov" }, new[] { "102", "gwlogin" } })
					{
						num.Text = attempt[0];
						login.Text = attempt[1];
						Ui.Click(f, "buttonSave");
					}
					// Number 102 with a free login is accepted, since 102 is used only in
					// department 2.
					login.Text = "other2";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddUser");
				// Ordinal sort puts "..." first. Department 2's 102 is not listed, so the 102 row
				// is the new subscriber.
				Assert.Equal(new[] { "...", "101", "102" }, Ui.Rows(main, "listViewUsers").Select(r => r.Split(' ')[0]).OrderBy(r => r, System.StringComparer.Ordinal));
			});
			Assert.Equal(new[] {
				"Номер '101' уже существует, введите другой номер абонента",
				"Номер группового вызова '200' уже существует, введите другой номер",
				"Логин 'ivanov' уже существует, введите другой логин",
				"Логин 'gwlogin' уже существует, введите другой логин" }, Ui.Messages);
		}

		[Fact]
		public void LoginIsGeneratedAndChecked()
		{
			Seed();
			db.Exec("INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '101', N'Иванов', 'ivanov', '1', 0, MIN(Id) FROM RightGroups");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				Ui.When<EditUser>(f =>
				{
					// Checking the empty login gives the first message.
					Ui.Click(f, "buttonCheckLog");
					Ui.Click(f, "buttonGenLog");
					// Generation fills a six-digit login and a four-digit password; the next check
					// finds the login unique.
					Assert.Matches("^[0-9]{6}$", Ui.Get<TextBox>(f, "textBoxLogin").Text);
					Assert.Matches("^[0-9]{4}$", Ui.Get<TextBox>(f, "textBoxPass").Text);
					Ui.Click(f, "buttonCheckLog");
					Ui.Get<TextBox>(f, "textBoxLogin").Text = "ivanov";
					// This login belongs to the seeded subscriber, giving the third message;
					// Cancel then saves nothing.
					Ui.Click(f, "buttonCheckLog");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddUser");
			});
			Assert.Equal(new[] {
				"Логин пустой, введите логин или нажмите кнопку 'Создать логин/пароль'",
				"Проверка пройдена успешно. Логин уникален",
				"Такой логин уже закреплен за другим договором" }, Ui.Messages);
		}

		[Fact]
		public void CodecClassesAreEditedFromTheSubscriber()
		{
			Seed();
			// G711 gets a second codec, so the class starts with codecs 2 and 3, listed as G711m
			// and G711a.
			db.Exec("UPDATE CodecClass SET Codec2=3, Frame2=20 WHERE ClassName='G711'");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				Ui.When<EditUser>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxNum").Text = "101";
					Ui.Get<TextBox>(f, "textBoxName").Text = "Иванов";
					Ui.Choose(f, "comboBoxRights", "Сотрудники");
					Ui.When<EditCodecs>(c =>
					{
						// The trailing "..." row has an empty codec column.
						Assert.Equal(new[] { "G711 | G711m (20), G711a (20)", "G729 | G729 (2)", "... | " }, Ui.Rows(c, "listViewCodecs"));
						// G711: G711m goes out and back in behind G711a
						Ui.Select(c, "listViewCodecs", "G711");
						Ui.Select(c, "listViewCodecsYes", "G711m (20)");
						// Removing G711m and adding it back puts it after G711a, so the class is
						// stored as codec 3 then 2.
						Ui.DoubleClick(c, "listViewCodecsYes");
						Ui.Select(c, "listViewCodecsNo", "G711m (20)");
						Ui.DoubleClick(c, "listViewCodecsNo");
						// a new class: G711a with frame 30, and fax over G711
						Ui.Click(c, "buttonAdd");
						Ui.Get<TextBox>(c, "textCodecName").Text = "Факс";
						Ui.Select(c, "listViewCodecsNo", "G711a (20)");
						Ui.DoubleClick(c, "listViewCodecsNo");
						Ui.Choose(c, "comboBoxFrame", "30");
						Ui.Get<CheckBox>(c, "checkBoxFaxG711").Checked = true;
						Ui.Select(c, "listViewCodecs", "G729");
						// Deleting G729 leaves two classes in the table.
						Ui.Click(c, "buttonDel");
						// a class begun through "..." and left unnamed keeps the name to type over, so
						// "..." adds no second one and Delete there removes nothing; then it is deleted
						Ui.Select(c, "listViewCodecs", "...");
						Ui.Select(c, "listViewCodecs", "G711");
						Ui.Select(c, "listViewCodecs", "...");
						Ui.Click(c, "buttonDel");
						Ui.Select(c, "listViewCodecs", "Введите имя класса кодеков");
						Ui.Click(c, "buttonDel");
						// Trailing separators are trimmed before comparing.
						Assert.Equal(new[] { "G711 | G711a (20), G711m (20)", "Факс | G711a (30), FaxG711 (0)", "..." },
							Ui.Rows(c, "listViewCodecs").Select(r => r.TrimEnd(' ', '|')));
						Ui.Click(c, "buttonOK");
					});
					// Choosing Редактировать opens the codec editor handled above; afterwards the
					// combo box is reloaded with the classes that remain.
					Ui.Choose(f, "comboBoxCodecs", "Редактировать");
					ComboBox codecs = Ui.Get<ComboBox>(f, "comboBoxCodecs");
					Assert.Equal(new[] { "Редактировать", "G711", "Факс" }, codecs.Items.Cast<object>().Select(i => codecs.GetItemText(i)));
					// the class the list comes back with may be gone: with none chosen, Save asks for one
					codecs.SelectedIndex = -1;
					// Save with no class chosen gives the last expected message; Факс is then
					// chosen and the save goes through.
					Ui.Click(f, "buttonSave");
					Ui.Choose(f, "comboBoxCodecs", "Факс");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddUser");
			});
			Assert.Equal(new[] { "Класс кодеков должен содержать хотя бы один кодек",
				"Введите уникальное имя класса кодеков для добавленного ранее кодека",
				"Класс кодеков должен содержать хотя бы один кодек",
				"Выберите класс кодеков для софтфона или шлюза" }, Ui.Messages);
			// Columns are the class name, then four codec/frame pairs; unused pairs stay 0.
			Assert.Equal(new[] { "G711 3 20 2 20 0 0 0 0", "Факс 3 30 4 0 0 0 0 0" }, db.Table("SELECT ClassName, Codec1, Frame1, Codec2, Frame2, Codec3, Frame3, Codec4, Frame4 FROM CodecClass ORDER BY ClassName")
				.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
			// The new subscriber is stored with the Факс class.
			Assert.Equal("Факс", db.Scalar("SELECT ClassName FROM Users, CodecClass WHERE CodecClassId=Id AND PhoneNumber='101'"));
		}

		[Fact]
		public void SubscriberEditorRefusesADepartmentWithoutRightsGroups()
		{
			// The only rights group belongs to department 2, as the constructor removed all
			// others.
			db.Exec("INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (2, 0, N'Другой отдел')");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				// No editor opens: the add is refused with a message and the list stays empty.
				Ui.Click(main, "buttonAddUser");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewUsers"));
			});
			Assert.Equal(new[] { "Не определены права абонентов для данного подразделения" }, Ui.Messages);
		}

		[Fact]
		public void RefreshShowsSubscribersSavedElsewhere()
		{
			Seed();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageUser");
				// A subscriber inserted while the window is open is not listed until
				// buttonRefreshUsers reloads the list.
				db.Exec("INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) SELECT '105', N'Сидоров', 's', '1', 0, MIN(Id) FROM RightGroups");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewUsers"));
				Ui.Click(main, "buttonRefreshUsers");
				Assert.Equal(new[] { "105", "..." }, Ui.Rows(main, "listViewUsers").Select(r => r.Split(' ')[0]));
			});
		}
	}
}
