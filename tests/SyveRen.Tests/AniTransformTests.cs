/*
 * Drives the ANI transform screens through the Ui helper against the Database fixture, and checks
 * both the rows shown and the tables behind them. Each dialog handler is set with Ui.When before
 * the click or key that opens the dialog. A list is read as rows of column texts joined by " | ",
 * ending in the "..." row. AniRulesJobs is shared because the main window tab and EditTransformAni
 * use the same rules control names. Ui.Answer supplies the replies to confirmation questions, and
 * Ui.Messages records every message text shown, questions included.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>Правила преобразования АОНов: the common transform sets (DepartmentId 0) and their rules.</summary>
	public class AniTransformTests : IClassFixture<Database>
	{
		/// <summary>
		/// One Database per class, shared by its facts, so rows one fact leaves behind are visible
		/// to the next.
		/// </summary>
		readonly Database db;

		public AniTransformTests(Database db)
		{
			this.db = db;
		}

		/// <summary>
		/// Common sets in the main window list show description and Id only, e.g. "Город | 5" when
		/// the new row got Id 5.
		/// </summary>
		[Fact]
		public void SetAndItsRulesAreAddedEditedAndDeleted()
		{
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageANI");
				Ui.When<EditAniTransform>(f =>
				{
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Город";
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddAniTr");
				// The Id is read from the table because the list shows it as the second column.
				object set = db.Scalar("SELECT Id FROM AniTransform WHERE DepartmentId=0");
				Assert.Equal(new[] { "Город | " + set, "..." }, Ui.Rows(main, "listViewAniTransform"));

				// the "..." set takes no rules
				Ui.Select(main, "listViewAniTransform", "...");
				// No EditAniRules handler is set and Ui.Messages stays empty at the end, so adding
				// a rule on "..." opens nothing and warns nothing.
				Ui.Click(main, "buttonAddAniRul");
				Ui.Select(main, "listViewAniTransform", "Город");
				// The set was just created, so its rules list holds only the "..." row, which is
				// what AniRulesJobs requires.
				AniRulesJobs(main);

				string shown = null;
				// shown captures the description the dialog opened with, which proves it loads the
				// saved value before the test overwrites it.
				Ui.When<EditAniTransform>(f =>
				{
					shown = Ui.Get<TextBox>(f, "textBoxDescr").Text;
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Межгород";
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewAniTransform");
				Assert.Equal("Город", shown);
				Assert.Equal(new[] { "Межгород | " + set, "..." }, Ui.Rows(main, "listViewAniTransform"));

				// The Delete key removes the set without a question because no gateway refers to
				// it; a question would appear in Ui.Messages.
				Ui.Key(main, "listViewAniTransform", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewAniTransform"));
			});
			Assert.Empty(Ui.Messages);
			// A count of 0 shows the row left the table and was not just hidden from the list.
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM AniTransform"));
		}

		[Fact]
		public void SetUsedByGatewayIsDeletedOnlyWhenConfirmed()
		{
			// Seeds a set, one rule and a department 1 gateway that points at the set through
			// AniTransId, each found by its description.
			db.Exec(@"INSERT INTO AniTransform (Description, DepartmentId) VALUES (N'Область', 0);
				INSERT INTO AniRules (AniTrId, Prefix, Len, TransformRule) SELECT Id, '8', 11, '+7' FROM AniTransform WHERE Description=N'Область';
				INSERT INTO ExtGateways (GwName, Dns, DepartmentId, AniTransId) SELECT 'city', '', 1, Id FROM AniTransform WHERE Description=N'Область';");
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageANI");
				Ui.Select(main, "listViewAniTransform", "Область");
				// The reply is given before the click because the question is asked during it.
				Ui.Answer(DialogResult.No);
				Ui.Click(main, "buttonDelAniTr");
				// Answering No keeps two rows: the set and "...".
				Assert.Equal(2, Ui.Rows(main, "listViewAniTransform").Length);

				Ui.Answer(DialogResult.Yes);
				Ui.Click(main, "buttonDelAniTr");
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewAniTransform"));
			});
			// The same question is recorded once per click, so both attempts asked.
			Assert.Equal(new[] { "Преобразование АОНа используется при входящих звонках. Продолжить удаление ?",
				"Преобразование АОНа используется при входящих звонках. Продолжить удаление ?" }, Ui.Messages);
			// The seeded rule is gone, so deleting a set also deletes its AniRules rows.
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM AniRules"));
		}

		/// <summary>
		/// On a form whose selected set has no rules yet: a rule is added, edited (its fields come
		/// back as saved) and deleted through the rules list.
		/// </summary>
		internal static void AniRulesJobs(Form form)
		{
			// Precondition: the selected set has no rules yet.
			Assert.Equal(new[] { "..." }, Ui.Rows(form, "listViewAniRules"));
			Ui.When<EditAniRules>(f =>
			{
				Ui.Get<TextBox>(f, "textBoxPref").Text = "8";
				Ui.Get<TextBox>(f, "textBoxLen").Text = "11";
				Ui.Get<TextBox>(f, "textBoxRule").Text = "+7";
				Ui.Click(f, "buttonSave");
			});
			Ui.Click(form, "buttonAddAniRul");
			string[] rows = Ui.Rows(form, "listViewAniRules");
			Assert.Equal(2, rows.Length);
			// A rule row reads prefix, length and rule, then a further column, so only the start
			// is compared.
			Assert.StartsWith("8 | 11 | +7 | ", rows[0]);

			// Rows are picked by their first column, which here is the prefix.
			Ui.Select(form, "listViewAniRules", "8");
			string shown = null;
			Ui.When<EditAniRules>(f =>
			{
				shown = Ui.Get<TextBox>(f, "textBoxPref").Text + " | " + Ui.Get<TextBox>(f, "textBoxLen").Text + " | " + Ui.Get<TextBox>(f, "textBoxRule").Text;
				Ui.Get<TextBox>(f, "textBoxRule").Text = "+78";
				Ui.Click(f, "buttonSave");
			});
			// Enter opens the same edit dialog, and shown must hold "8 | 11 | +7", the values
			// saved above.
			Ui.Key(form, "listViewAniRules", Keys.Enter);
			Assert.Equal("8 | 11 | +7", shown);
			// Only the rule column changes: rows[0] with "+7" made "+78" keeps every other column,
			// the trailing one included.
			Assert.Equal(new[] { rows[0].Replace("+7", "+78"), "..." }, Ui.Rows(form, "listViewAniRules"));

			Ui.Select(form, "listViewAniRules", "8");
			// Deleting a rule asks no question.
			Ui.Click(form, "buttonDelAniRul");
			Assert.Equal(new[] { "..." }, Ui.Rows(form, "listViewAniRules"));
		}
	}

	/// <summary>
	/// EditTransformAni, the per-department ANI editor, opened as the example program opens it:
	/// on a connection of its own, for department 1.
	/// </summary>
	public class EditTransformAniTests : IClassFixture<Database>
	{
		readonly Database db;

		public EditTransformAniTests(Database db)
		{
			this.db = db;
		}

		[Fact]
		public void DepartmentSetAndItsRulesAreAddedEditedAndDeleted()
		{
			// One set of department 0 and one of department 2 show that the form lists department
			// 1 sets only; neither is touched, hence the final count of 2.
			db.Exec(@"INSERT INTO AniTransform (Description, DepartmentId) VALUES (N'Общий', 0);
				INSERT INTO AniTransform (Description, DepartmentId) VALUES (N'Чужой', 2);");
			// The form gets its own open connection, which is disposed only after the UI run ends.
			using (SqlConnection conn = new SqlConnection(db.ConnectionString))
			{
				conn.Open();
				Ui.Run(() =>
				{
					// Cleared here so that the final Assert.Empty sees only what this form shows.
					Ui.Messages.Clear();
					EditTransformAni form = new EditTransformAni(conn, 1);
					Ui.Show(form, () =>
					{
						// Neither seeded set appears, because the department 0 and department 2
						// rows are left out.
						Assert.Equal(new[] { "..." }, Ui.Rows(form, "listViewAniTransform"));
						Ui.Select(form, "listViewAniTransform", "...");
						Ui.Click(form, "buttonAddAniRul");
						Ui.When<EditAniTransform>(f =>
						{
							Ui.Get<TextBox>(f, "textBoxDescr").Text = "Отдел";
							Ui.Click(f, "buttonSave");
						});
						// Insert opens the add dialog; rows here carry a third column, the
						// department, e.g. "Отдел | 7 | 1".
						Ui.Key(form, "listViewAniTransform", Keys.Insert);
						object set = db.Scalar("SELECT Id FROM AniTransform WHERE DepartmentId=1");
						Assert.Equal(new[] { "Отдел | " + set + " | 1", "..." }, Ui.Rows(form, "listViewAniTransform"));

						Ui.Select(form, "listViewAniTransform", "Отдел");
						AniTransformTests.AniRulesJobs(form);

						string shown = null;
						Ui.When<EditAniTransform>(f =>
						{
							shown = Ui.Get<TextBox>(f, "textBoxDescr").Text;
							Ui.Get<TextBox>(f, "textBoxDescr").Text = "Отдел кадров";
							Ui.Click(f, "buttonSave");
						});
						Ui.Click(form, "buttonEditAniTr");
						Assert.Equal("Отдел", shown);
						Assert.Equal(new[] { "Отдел кадров | " + set + " | 1", "..." }, Ui.Rows(form, "listViewAniTransform"));

						// The department set is deleted without a question because no gateway uses
						// it.
						Ui.Click(form, "buttonDelAniTr");
						Assert.Equal(new[] { "..." }, Ui.Rows(form, "listViewAniTransform"));
					});
				});
			}
			Assert.Empty(Ui.Messages);
			Assert.Equal(2, (int)db.Scalar("SELECT COUNT(*) FROM AniTransform"));
		}
	}
}
