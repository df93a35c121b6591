/*
 * Drives the internal gateways tab with its lines, the internal routes tab and the voice greetings
 * tab through the Ui helpers against a shared Database, checking the rows shown and the table
 * counts. The constructor empties the tables before every test and seeds two rights groups and two
 * codec classes. Gateway and Subscriber insert rows that take the first codec and rights group by
 * MIN(Id), and Count reads table sizes back. Each dialog's steps are registered with Ui.When
 * before the click that opens it, so they run while the modal form is shown, and refusals are
 * checked through Ui.Messages after the window closes.
 */
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Внутренние шлюзы (gateways and their lines), Внутренние маршруты, Голосовые приветствия.</summary>
	public class IntGatewayTests : IClassFixture<Database>
	{
		readonly Database db;

		public IntGatewayTests(Database db)
		{
			this.db = db;
			// Runs before each test, since xUnit makes a new instance per test; user 0 is kept,
			// and the seeded names Сотрудники, Охрана, G711 and G729 are the ones the dialogs are
			// expected to offer.
			db.Exec(@"DELETE FROM IntGateways; DELETE FROM Lines; DELETE FROM IntRoutes; DELETE FROM WavFiles; DELETE FROM Users WHERE UserId<>0;
				DELETE FROM RightGroups; DELETE FROM CodecClass;
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Сотрудники');
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 0, N'Охрана');
				INSERT INTO CodecClass (ClassName) VALUES ('G711');
				INSERT INTO CodecClass (ClassName) VALUES ('G729');");
		}

		int Gateway(string name, string login)
		{
			// Proto 1 is what the list shows as "(SIP)"; the port is fixed at 5060.
			db.Exec("INSERT INTO IntGateways (GwName, Dns, ipPort, Login, Password, CodecClassId, Proto, RightId) "
				+ "VALUES (@p0, '', 5060, @p1, '', (SELECT MIN(Id) FROM CodecClass), 1, (SELECT MIN(Id) FROM RightGroups))", name, login);
			// Returns the id the database gave the gateway, looked up by its name.
			return (int)db.Scalar("SELECT Id FROM IntGateways WHERE GwName=@p0", name);
		}

		void Subscriber()
		{
			// Subscriber 101 with login ivanov, a login the gateway dialog must refuse as well.
			db.Exec("INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId) "
				+ "VALUES ('101', N'Иванов', 'ivanov', '', (SELECT MIN(Id) FROM CodecClass), (SELECT MIN(Id) FROM RightGroups))");
		}

		int Count(string table)
		{
			// Used at the end of tests to check what was written or deleted.
			return (int)db.Scalar("SELECT COUNT(*) FROM " + table);
		}

		[Fact]
		public void GatewayIsAddedEditedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabIntGateway");
				// Every field is filled so that the reopened dialog can check that each one came
				// back.
				Ui.When<EditIntGateways>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxName").Text = "gw1";
					Ui.Get<TextBox>(f, "textBoxDns").Text = "gw1.local";
					Ui.Get<TextBox>(f, "textBoxPort").Text = "1720";
					Ui.Get<TextBox>(f, "textBoxLogin").Text = "gwl";
					Ui.Get<TextBox>(f, "textBoxPass").Text = "gwp";
					Ui.Choose(f, "comboBoxProto", "H323");
					Ui.Get<CheckBox>(f, "checkBoxFast").Checked = true;
					Ui.Get<CheckBox>(f, "checkBoxNoNat").Checked = true;
					Ui.Get<TextBox>(f, "textBoxJitt").Text = "40";
					Ui.Choose(f, "comboBoxCodec", "G729");
					Ui.Choose(f, "comboBoxRights", "Охрана");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddIntGw");
				string id = db.Scalar("SELECT Id FROM IntGateways").ToString();
				// The first column joins name and protocol, and login and password share one
				// column as "login / password".
				Assert.Equal(new[] { "gw1 (H323) | gw1.local | 1720 | gwl / gwp | " + id, "..." }, Ui.Rows(main, "listViewIntGateway"));

				Ui.Select(main, "listViewIntGateway", "gw1 (H323)");
				Ui.When<EditIntGateways>(f =>
				{
					Assert.Equal("gw1", Ui.Get<TextBox>(f, "textBoxName").Text);
					Assert.Equal("gw1.local", Ui.Get<TextBox>(f, "textBoxDns").Text);
					Assert.Equal("1720", Ui.Get<TextBox>(f, "textBoxPort").Text);
					Assert.Equal("gwl", Ui.Get<TextBox>(f, "textBoxLogin").Text);
					Assert.Equal("gwp", Ui.Get<TextBox>(f, "textBoxPass").Text);
					Assert.Equal("H323", Ui.Get<ComboBox>(f, "comboBoxProto").Text);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxFast").Checked);
					Assert.True(Ui.Get<CheckBox>(f, "checkBoxNoNat").Checked);
					Assert.Equal("40", Ui.Get<TextBox>(f, "textBoxJitt").Text);
					Assert.Equal("G729", Ui.Get<ComboBox>(f, "comboBoxCodec").Text);
					Assert.Equal("Охрана", Ui.Get<ComboBox>(f, "comboBoxRights").Text);
					// Renaming and switching to SIP change only the first column; the other fields
					// stay as saved.
					Ui.Get<TextBox>(f, "textBoxName").Text = "gw2";
					Ui.Choose(f, "comboBoxProto", "SIP");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditIntGw");
				Assert.Equal(new[] { "gw2 (SIP) | gw1.local | 1720 | gwl / gwp | " + id, "..." }, Ui.Rows(main, "listViewIntGateway"));

				Ui.Select(main, "listViewIntGateway", "gw2 (SIP)");
				// A gateway without lines is deleted with no confirmation, so no message is
				// expected.
				Ui.Key(main, "listViewIntGateway", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewIntGateway"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, Count("IntGateways"));
		}

		[Fact]
		public void LinesAreAddedBoundToSubscriberReleasedAndDeleted()
		{
			// The id is turned into a string for the SQL parameter and the expected rows.
			string gw = Gateway("gw1", "").ToString();
			Subscriber();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabIntGateway");
				Ui.Select(main, "listViewIntGateway", "gw1 (SIP)");
				Ui.When<EditLine>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPort").Text = "1";
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Порт";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddLine");
				string line = db.Scalar("SELECT Id FROM Lines WHERE GwId=@p0", gw).ToString();
				// A free line shows an empty subscriber column between the port with its
				// description and the id.
				Assert.Equal(new[] { "1 (Порт) |  | " + line, "..." }, Ui.Rows(main, "listViewLines"));

				Ui.Select(main, "listViewLines", "1 (Порт)");
				Ui.When<EditLine>(f =>
				{
					Assert.Equal("1", Ui.Get<TextBox>(f, "textBoxPort").Text);
					Assert.Equal("Порт", Ui.Get<TextBox>(f, "textBoxDescr").Text);
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Порт 1";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditLine");
				Assert.Equal(new[] { "1 (Порт 1) |  | " + line, "..." }, Ui.Rows(main, "listViewLines"));

				Ui.Tab(main, "tabPageUser");
				Ui.Select(main, "listViewUsers", "101");
				Ui.When<EditUser>(f =>
				{
					// The line is bound from the user dialog, which lists it as gateway : port
					// (description).
					Ui.Choose(f, "comboBoxLine", "gw1 : 1 (Порт 1)");
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditUser");

				// Binding writes the subscriber's UserId into the line row.
				Assert.Equal(db.Scalar("SELECT UserId FROM Users WHERE PhoneNumber='101'"), db.Scalar("SELECT UserId FROM Lines"));

				Ui.Tab(main, "tabIntGateway");
				Ui.Select(main, "listViewIntGateway", "...");
				// Selecting the add row and then the gateway again reloads the line list so that
				// it shows the binding made on the users tab.
				Ui.Select(main, "listViewIntGateway", "gw1 (SIP)");
				Assert.Equal(new[] { "1 (Порт 1) | 101 (Иванов) | " + line, "..." }, Ui.Rows(main, "listViewLines"));
				Ui.Select(main, "listViewLines", "1 (Порт 1)");
				// Release sets UserId to NULL and keeps the line.
				Ui.Click(main, "buttonRelLine");
				Assert.Equal(new[] { "1 (Порт 1) |  | " + line, "..." }, Ui.Rows(main, "listViewLines"));
				Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM Lines WHERE UserId IS NULL"));

				Ui.Select(main, "listViewLines", "1 (Порт 1)");
				Ui.Click(main, "buttonDelLine");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewLines"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, Count("Lines"));
		}

		[Fact]
		public void GatewayWithLinesIsDeletedOnlyAfterYesAndFaxVoiceServerNever()
		{
			int gw = Gateway("gw1", "");
			db.Exec("INSERT INTO Lines (GwId, PortNumber, Description) VALUES (@p0, '1', ''); INSERT INTO IntRoutes (Prefix, GwId, ReplacePrefix, DepartmentId) VALUES ('5', @p0, '', 1)", gw);
			Gateway("FaxVoiceServer", "");
			// FaxVoiceServer gets Proto 0, which the list shows as "(H323)".
			db.Exec("UPDATE IntGateways SET Proto=0 WHERE GwName='FaxVoiceServer'");
			string caption = null;
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabIntGateway");
				Ui.Select(main, "listViewIntGateway", "gw1 (SIP)");
				// Catches the confirmation box to read its caption and answer No, so the first
				// delete leaves both gateways and the add row, three rows.
				Ui.When<Form>(f => { caption = f.Text; f.DialogResult = DialogResult.No; });
				Ui.Click(main, "buttonDelIntGw");
				Assert.Equal(3, Ui.Rows(main, "listViewIntGateway").Length);

				// Yes to the next confirmation deletes gw1 together with its line and its internal
				// route.
				Ui.Answer(DialogResult.Yes);
				Ui.Click(main, "buttonDelIntGw");
				Assert.Equal(2, Ui.Rows(main, "listViewIntGateway").Length);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewIntRoutes"));

				Ui.Select(main, "listViewIntGateway", "FaxVoiceServer (H323)");
				// FaxVoiceServer is refused with a message and stays.
				Ui.Click(main, "buttonDelIntGw");
				Assert.Equal(2, Ui.Rows(main, "listViewIntGateway").Length);
			});
			Assert.Equal("Удаление шлюза 'gw1 (SIP)'", caption);
			// The confirmation text is recorded once for each attempt, the one answered No and the
			// one answered Yes.
			Assert.Equal(new[] { "За шлюзом закреплены линии. Продолжить удаление ?", "За шлюзом закреплены линии. Продолжить удаление ?",
				"Шлюз 'FaxVoiceServer' удалять нельзя" }, Ui.Messages);
			Assert.Equal(0, Count("Lines"));
			Assert.Equal(0, Count("IntRoutes"));
			Assert.Equal("FaxVoiceServer", db.Scalar("SELECT GwName FROM IntGateways"));
		}

		[Fact]
		public void IntRouteIsAddedEditedAndDeleted()
		{
			string gw1 = Gateway("gw1", "").ToString(), gw2 = Gateway("gw2", "").ToString();
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageIntRoutes");
				Ui.When<EditIntRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPref").Text = "5";
					Ui.Choose(f, "comboBoxGw", "gw1");
					Ui.Get<TextBox>(f, "textBoxRepl").Text = "05";
					// The replacement "05" is stored as typed.
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddIntRoutes");
				string id = db.Scalar("SELECT Id FROM IntRoutes").ToString();
				Assert.Equal(new[] { "5 | gw1 | 05 | " + id, "..." }, Ui.Rows(main, "listViewIntRoutes"));

				Ui.Select(main, "listViewIntRoutes", "5");
				Ui.When<EditIntRoute>(f =>
				{
					Assert.Equal("5", Ui.Get<TextBox>(f, "textBoxPref").Text);
					Assert.Equal("gw1", Ui.Get<ComboBox>(f, "comboBoxGw").Text);
					Assert.Equal("05", Ui.Get<TextBox>(f, "textBoxRepl").Text);
					Ui.Choose(f, "comboBoxGw", "gw2");
					Ui.Click(f, "buttonSave");
				});
				// A double-click on the selected route opens the editor.
				Ui.DoubleClick(main, "listViewIntRoutes");
				Assert.Equal(new[] { "5 | gw2 | 05 | " + id, "..." }, Ui.Rows(main, "listViewIntRoutes"));

				// Delete acts on the route still selected from before.
				Ui.Key(main, "listViewIntRoutes", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewIntRoutes"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, Count("IntRoutes"));
		}

		[Fact]
		public void GreetingIsAddedEditedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageWav");
				Ui.When<EditWav>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPhone").Text = "400";
					Ui.Get<TextBox>(f, "textBoxFile").Text = "hello.wav";
					Ui.Get<TextBox>(f, "textBoxForward").Text = "101";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddWav");
				string id = db.Scalar("SELECT Id FROM WavFiles").ToString();
				Assert.Equal(new[] { "400 | hello.wav | 101 | " + id, "..." }, Ui.Rows(main, "listViewWav"));

				Ui.Select(main, "listViewWav", "400");
				Ui.When<EditWav>(f =>
				{
					Assert.Equal("400", Ui.Get<TextBox>(f, "textBoxPhone").Text);
					Assert.Equal("hello.wav", Ui.Get<TextBox>(f, "textBoxFile").Text);
					Assert.Equal("101", Ui.Get<TextBox>(f, "textBoxForward").Text);
					Ui.Get<TextBox>(f, "textBoxFile").Text = "night.wav";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonEditWav");
				Assert.Equal(new[] { "400 | night.wav | 101 | " + id, "..." }, Ui.Rows(main, "listViewWav"));

				// Delete removes the greeting still selected from before without a confirmation.
				Ui.Key(main, "listViewWav", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewWav"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, Count("WavFiles"));
		}

		[Fact]
		public void TakenNamesAndNumbersAreRefused()
		{
			int gw = Gateway("gw1", "");
			Subscriber();
			// Each table gets one row whose name or number the dialogs below try to take again.
			db.Exec(@"INSERT INTO Lines (GwId, PortNumber, Description) VALUES (@p0, '1', '');
				INSERT INTO IntRoutes (Prefix, GwId, ReplacePrefix, DepartmentId) VALUES ('5', @p0, '', 1);
				INSERT INTO WavFiles (Phone, WavFileName, Forward, DepartmentId) VALUES ('400', 'hello.wav', '', 1);", gw);
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabIntGateway");
				Ui.When<EditIntGateways>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxName").Text = "gw1";
					Ui.Choose(f, "comboBoxCodec", "G711");
					Ui.Choose(f, "comboBoxRights", "Сотрудники");
					// Saving under the taken name gw1 is refused and the dialog stays open for the
					// next try.
					Ui.Click(f, "buttonSave");
					Ui.Get<TextBox>(f, "textBoxName").Text = "gw2";
					// gw2 is free, but the login ivanov belongs to subscriber 101, so this save is
					// refused too and Cancel leaves without writing.
					Ui.Get<TextBox>(f, "textBoxLogin").Text = "ivanov";
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddIntGw");

				Ui.Select(main, "listViewIntGateway", "gw1 (SIP)");
				Ui.When<EditLine>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPort").Text = "1";
					// Port 1 already exists on gw1.
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddLine");

				Ui.Tab(main, "tabPageIntRoutes");
				Ui.When<EditIntRoute>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPref").Text = "5";
					Ui.Choose(f, "comboBoxGw", "gw1");
					// Prefix 5 is already routed.
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddIntRoutes");

				Ui.Tab(main, "tabPageWav");
				Ui.When<EditWav>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxPhone").Text = "400";
					Ui.Get<TextBox>(f, "textBoxFile").Text = "other.wav";
					// Number 400 already has a greeting.
					Ui.Click(f, "buttonSave");
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(main, "buttonAddWav");
			});
			Assert.Equal(new[] {
				"Шлюз с именем 'gw1' уже существует, введите другое имя",
				"Логин 'ivanov' уже существует, введите другой логин",
				"Порт '1' уже существует, введите другой номер порта",
				"Маршрут с префиксом '5' уже существует, введите другой префикс",
				"Номер '400' уже существует, введите другой номер" }, Ui.Messages);
			// Each table still holds only its seeded row.
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Count("IntGateways"), Count("Lines"), Count("IntRoutes"), Count("WavFiles") });
		}
	}
}
