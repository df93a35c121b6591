/*
 * Covers a department's external gateways in the main window tab through the Ui helper. The tests
 * add, edit and delete gateways and check what each dialog shows. They check the name rules: a
 * name is required and must be unique within its department. They also check how a deletion
 * behaves when the gateway is gone, protected, or in use. Dialog handlers are set before the
 * action that opens them, queued Ui.Answer replies settle confirmation questions, and Ui.Messages
 * is compared with the exact texts shown, in order.
 */
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Внешние шлюзы: a department's external gateways and the confirmations of their deletion.</summary>
	public class ExtGatewayTests : IClassFixture<Database>
	{
		readonly Database db;

		public ExtGatewayTests(Database db)
		{
			this.db = db;
		}

		/// <summary>
		/// A list row reads name, DNS, port, protocol, codec and department; jitter buffer, NAT
		/// flag and ANI set appear only in the dialog, which Fields reads.
		/// </summary>
		[Fact]
		public void GatewayIsAddedEditedAndDeleted()
		{
			// Codec classes are seeded so that comboBoxCodec has entries to choose.
			db.Exec("INSERT INTO CodecClass (ClassName) VALUES ('G711'); INSERT INTO CodecClass (ClassName) VALUES ('G729');");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabExtGateway");
				string shown = null;
				// A new gateway is SIP; no ANI transform set exists yet, so it is saved "Без преобразования".
				Ui.When<EditExtGateway>(f =>
				{
					// Read before any change: the ANI choice the dialog offers when no set exists.
					shown = Ui.Get<ComboBox>(f, "comboBoxAni").Text;
					Ui.Get<TextBox>(f, "textBoxName").Text = "city";
					Ui.Get<TextBox>(f, "textBoxDns").Text = "10.0.0.1";
					Ui.Get<TextBox>(f, "textBoxPort").Text = "1720";
					Ui.Choose(f, "comboBoxCodec", "G729");
					Ui.Get<TextBox>(f, "textBoxJittBuf").Text = "60";
					Ui.Get<CheckBox>(f, "checkBoxNoNat").Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddExtGw");
				Assert.Equal("Без преобразования", shown);
				Assert.Equal(new[] { "city | 10.0.0.1 | 1720 | SIP 2.0 | G729 | 1", "..." }, Ui.Rows(main, "listViewExtGateways"));

				// The set is added after the list loaded, yet the edit dialog offers it, so the
				// dialog loads sets each time it opens.
				db.Exec("INSERT INTO AniTransform (Description, DepartmentId) VALUES (N'Город', 0)");
				Ui.Select(main, "listViewExtGateways", "city");
				Ui.When<EditExtGateway>(f =>
				{
					shown = Fields(f);
					Ui.Get<TextBox>(f, "textBoxName").Text = "city2";
					Ui.Choose(f, "comboBoxProto", "H323 (FastStart)");
					Ui.Choose(f, "comboBoxAni", "Город");
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewExtGateways");
				// The reopened dialog shows the stored jitter 60 and NAT flag.
				Assert.Equal("city | 10.0.0.1 | 1720 | SIP 2.0 | G729 | 60 | True | Без преобразования", shown);
				Assert.Equal(new[] { "city2 | 10.0.0.1 | 1720 | H323 (FastStart) | G729 | 1", "..." }, Ui.Rows(main, "listViewExtGateways"));

				Ui.Select(main, "listViewExtGateways", "city2");
				Ui.When<EditExtGateway>(f =>
				{
					shown = Fields(f);
					// Cancel only reads the fields, which confirm that the protocol and ANI set
					// chosen in the previous edit were stored.
					Ui.Click(f, "buttonCancel");
				});
				Ui.Key(main, "listViewExtGateways", Keys.Enter);
				Assert.Equal("city2 | 10.0.0.1 | 1720 | H323 (FastStart) | G729 | 60 | True | Город", shown);
				// Deleting a gateway that no route uses asks no question.
				Ui.Key(main, "listViewExtGateways", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewExtGateways"));
			});
			Assert.Empty(Ui.Messages);
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM ExtGateways"));
		}

		/// <summary>What the gateway dialog shows, field by field.</summary>
		static string Fields(Form f)
		{
			// The bool Checked is joined as "True" or "False".
			return string.Join(" | ", Ui.Get<TextBox>(f, "textBoxName").Text, Ui.Get<TextBox>(f, "textBoxDns").Text,
				Ui.Get<TextBox>(f, "textBoxPort").Text, Ui.Get<ComboBox>(f, "comboBoxProto").Text, Ui.Get<ComboBox>(f, "comboBoxCodec").Text,
				Ui.Get<TextBox>(f, "textBoxJittBuf").Text, Ui.Get<CheckBox>(f, "checkBoxNoNat").Checked, Ui.Get<ComboBox>(f, "comboBoxAni").Text);
		}
	}

	/// <summary>Внешние шлюзы: the rules of a gateway's name, what deleting one asks, and the protected "Default".</summary>
	public class ExtGatewayRulesTests : IClassFixture<Database>
	{
		readonly Database db;

		public ExtGatewayRulesTests(Database db)
		{
			this.db = db;
		}

		[Fact]
		public void NameIsRequiredAndUniqueInItsDepartment()
		{
			// Seeds 'mine' in department 1, the one the dialog adds to, and 'other' in department
			// 2 only.
			db.Exec(@"INSERT INTO CodecClass (ClassName) VALUES ('G711');
				INSERT INTO ExtGateways (GwName, Dns, DepartmentId) VALUES ('mine', '', 1);
				INSERT INTO ExtGateways (GwName, Dns, DepartmentId) VALUES ('other', '', 2);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabExtGateway");
				Ui.When<EditExtGateway>(f =>
				{
					// An empty name is refused first; the dialog stays open after each refusal, so
					// the handler keeps working on the same form.
					Ui.Click(f, "buttonSave");
					Ui.Choose(f, "comboBoxCodec", "G711");
					Ui.Get<TextBox>(f, "textBoxName").Text = "mine";
					Ui.Click(f, "buttonSave");
					Ui.Get<TextBox>(f, "textBoxName").Text = "other";
					// 'other' is taken only in another department, so this save goes through.
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddExtGw");
			});
			Assert.Equal(new[] { "Введите имя шлюза", "Шлюз с именем 'mine' уже существует, введите другое имя" }, Ui.Messages);
			// Two 'other' rows: the seeded one and the new one.
			Assert.Equal(2, (int)db.Scalar("SELECT COUNT(*) FROM ExtGateways WHERE GwName='other'"));
		}

		[Fact]
		public void GatewayGoneSinceTheListWasLoadedIsReportedAndTheDialogCloses()
		{
			db.Exec("INSERT INTO ExtGateways (GwName, Dns, DepartmentId) VALUES ('gone', '', 1)");
			object id = db.Scalar("SELECT Id FROM ExtGateways WHERE GwName='gone'");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabExtGateway");
				// The row is removed after the list was loaded, so the list still offers it.
				db.Exec("DELETE FROM ExtGateways WHERE GwName='gone'");
				Ui.Select(main, "listViewExtGateways", "gone");
				Ui.Click(main, "buttonEditExtGw");
				// The list is not reloaded after the failed edit.
				Assert.Contains(Ui.Rows(main, "listViewExtGateways"), r => r.StartsWith("gone |"));
			});
			Assert.Equal(new[] { "Не найден внешний шлюз с Id=" + id }, Ui.Messages);
		}

		[Fact]
		public void GatewayInUseIsDeletedOnlyAfterBothConfirmationsAndDefaultIsKept()
		{
			// 'used' is referred to by an ExtRoutes row and by a ConfPttPhones row.
			db.Exec(@"INSERT INTO ExtGateways (GwName, Dns, DepartmentId) VALUES ('Default', '', 1);
				INSERT INTO ExtGateways (GwName, Dns, DepartmentId) VALUES ('used', 'used.local', 1);
				INSERT INTO ExtRoutes (RightId, Prefix, GwId) VALUES (1, '8', (SELECT Id FROM ExtGateways WHERE GwName='used'));
				INSERT INTO ConfPttPhones (ConfPhoneNumber, GwId, DepartmentId) VALUES ('300', (SELECT Id FROM ExtGateways WHERE GwName='used'), 1);");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabExtGateway");
				Ui.Select(main, "listViewExtGateways", "Default");
				// 'Default' is refused by name, with a message and no question.
				Ui.Click(main, "buttonDelExtGw");
				Assert.Equal(new[] { "Шлюз 'Default' удалять нельзя" }, Ui.Messages);

				Ui.Select(main, "listViewExtGateways", "used");
				// No to the first question ends the attempt, so only that question is recorded.
				Ui.Answer(DialogResult.No);
				Ui.Click(main, "buttonDelExtGw");
				// Yes and then No: both questions are asked, outgoing routing first and PTT
				// second.
				Ui.Answer(DialogResult.Yes);
				Ui.Answer(DialogResult.No);
				Ui.Click(main, "buttonDelExtGw");
				Assert.Contains(Ui.Rows(main, "listViewExtGateways"), r => r.StartsWith("used |"));
				// The route survives, so nothing is deleted before the second answer.
				Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM ExtRoutes"));

				Ui.Answer(DialogResult.Yes);
				Ui.Answer(DialogResult.Yes);
				// With both answers Yes the gateway goes, and its ExtRoutes row with it.
				Ui.Click(main, "buttonDelExtGw");
				Assert.DoesNotContain(Ui.Rows(main, "listViewExtGateways"), r => r.StartsWith("used |"));
				Assert.Contains(Ui.Rows(main, "listViewExtGateways"), r => r.StartsWith("Default |"));
			});
			Assert.Equal(new[] { "Шлюз 'Default' удалять нельзя",
				"Шлюз задействован в исходящей маршрутизации. Продолжить удаление ?",
				"Шлюз задействован в исходящей маршрутизации. Продолжить удаление ?", "Шлюз задействован в PTT маршрутизации. Продолжить удаление ?",
				"Шлюз задействован в исходящей маршрутизации. Продолжить удаление ?", "Шлюз задействован в PTT маршрутизации. Продолжить удаление ?" },
				Ui.Messages);
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM ExtRoutes"));
		}
	}
}
