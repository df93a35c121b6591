/*
 * Exercises the CDR tab in two ways. The first fact moves every field between listViewSelYes and
 * listViewSelNo and checks the select text this builds. That text decides which columns a search
 * returns. The second fact runs a date-range search, extends the condition text by double-clicking
 * a grid cell, and exports the result as semicolon-separated text. Seeded CallDataRecords rows use
 * the fixture's positional parameters, and the results are read from the grid by column name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>CDR: the call records the exchange writes, chosen by field, date range and condition.</summary>
	public class CdrTests : IClassFixture<Database>
	{
		/// <summary>
		/// All 30 columns in order. The export header must equal this with ';' for ',', and row
		/// indexes follow it: Phone is 8, Called 10, Duration 21.
		/// </summary>
		const string Fields = "Id,LegId,InitLegId,SqlData,DataTime,UserId,DepartmentId,DisplayName,Phone,Ani,Called,"
			+ "Calling,Incoming,CallBack,GwName,IPaddr,IPport,InitUserId,InitDisplayName,"
			+ "InitPhone,InitAni,Duration,PayUserID,Codec,Fax,TrmtPack,TrmtOctet,RecvPack,RecvOctet,UserData";
		readonly Database db;

		public CdrTests(Database db)
		{
			this.db = db;
		}

		[Fact]
		public void EveryFieldIsMovedOutAndBackAndTheSelectShowsTheChosenColumns()
		{
			string[] fields = Fields.Split(',');
			Ui.MainWindow(db, main =>
			{
				Ui.Tab(main, "tabPageCDR");
				Ui.Click(main, "buttonSelect");
				foreach (string field in fields)
				{
					Ui.Select(main, "listViewSelYes", field);
					Ui.DoubleClick(main, "listViewSelYes");
					// The moved field becomes the selected item of the other list.
					Assert.Equal(field, Ui.Get<ListView>(main, "listViewSelNo").SelectedItems[0].Text);
				}
				// Moved fields are appended, so listViewSelNo keeps the original order, and with
				// nothing chosen textBoxSelect is empty.
				Assert.Equal(fields, Ui.Rows(main, "listViewSelNo"));
				Assert.Empty(Ui.Rows(main, "listViewSelYes"));
				Assert.Equal("", Ui.Get<TextBox>(main, "textBoxSelect").Text);

				// Fields come back in reverse, so the select text proves it follows the order of
				// choosing: "UserData,RecvOctet,...,Id".
				string[] chosen = Enumerable.Reverse(fields).ToArray();
				foreach (string field in chosen)
				{
					Ui.Select(main, "listViewSelNo", field);
					// Both ways of moving are covered: a double-click for Id and buttonAdd for the
					// rest.
					if (field == "Id")
						Ui.DoubleClick(main, "listViewSelNo");
					else
						Ui.Click(main, "buttonAdd");
					Assert.Equal(field, Ui.Get<ListView>(main, "listViewSelYes").SelectedItems[0].Text);
				}
				Assert.Empty(Ui.Rows(main, "listViewSelNo"));
				Assert.Equal(string.Join(",", chosen), Ui.Get<TextBox>(main, "textBoxSelect").Text);

				// UserData is first in chosen, so once it is removed the grid columns must equal
				// chosen.Skip(1), in that order.
				Ui.Select(main, "listViewSelYes", "UserData");
				Ui.Click(main, "buttonSub");
				Ui.Click(main, "buttonCDRfind");
				Assert.Equal(chosen.Skip(1), Ui.Get<DataGridView>(main, "dataGridViewCDR").Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
			});
			Assert.Empty(Ui.Messages);
		}

		[Fact]
		public void RecordsOfTheDatesAreShownFilteredAndWrittenToAFile()
		{
			// Records fall at midnight of the start day, 23:30 of the end day, noon of the start
			// day (phone 102), midnight after the end day and 23:59 before the start day. Only the
			// first two match both the range and Phone='101', so the end date covers its whole day
			// but not the next midnight.
			db.Exec(@"INSERT INTO CallDataRecords (SqlData, Phone, Called, Duration) VALUES (@p0, '101', '200', 30);
				INSERT INTO CallDataRecords (SqlData, Phone, Called, Duration) VALUES (@p1, '101', '300', 45);
				INSERT INTO CallDataRecords (SqlData, Phone, Called, Duration) VALUES (@p2, '102', '200', 10);
				INSERT INTO CallDataRecords (SqlData, Phone, Called, Duration) VALUES (@p3, '101', '200', 60);
				INSERT INTO CallDataRecords (SqlData, Phone, Called, Duration) VALUES (@p4, '101', '200', 5);",
				new DateTime(2025, 3, 1, 0, 0, 0), new DateTime(2025, 3, 2, 23, 30, 0), new DateTime(2025, 3, 1, 12, 0, 0),
				new DateTime(2025, 3, 3, 0, 0, 0), new DateTime(2025, 2, 28, 23, 59, 0));
			// A unique temp name, deleted in finally even when an assertion fails.
			string file = Path.Combine(Path.GetTempPath(), "cdr-" + Guid.NewGuid().ToString("N") + ".csv");
			try
			{
				Ui.MainWindow(db, main =>
				{
					Ui.Tab(main, "tabPageCDR");
					DataGridView grid = Ui.Get<DataGridView>(main, "dataGridViewCDR");
					Ui.Get<DateTimePicker>(main, "dateTimePickerCDRBeg").Value = new DateTime(2025, 3, 1);
					Ui.Get<DateTimePicker>(main, "dateTimePickerCDREnd").Value = new DateTime(2025, 3, 2);
					Ui.Get<TextBox>(main, "textBoxCond").Text = "AND Phone='101' ";
					Ui.Click(main, "buttonCDRfind");
					Assert.Equal(new[] { "200", "300" }, Column(grid, "Called"));

					// Double-clicking a cell appends "AND Called='200' ", trailing space included,
					// so that later additions join cleanly.
					grid.CurrentCell = grid["Called", 0];
					Ui.Raise(grid, "OnDoubleClick", EventArgs.Empty);
					Assert.Equal("AND Phone='101' AND Called='200' ", Ui.Get<TextBox>(main, "textBoxCond").Text);
					Ui.Click(main, "buttonCDRfind");
					// The condition now leaves one record, the 30-second call.
					Assert.Equal(new[] { "30" }, Column(grid, "Duration"));

					// Under Mono the save dialog is a form of its own, owned by the SaveFileDialog.
					Ui.When<Form>(f =>
					{
						// The dialog form's "owner" field holds the FileDialog; its private name
						// box and save button are reached by reflection through Field.
						FileDialog dialog = Ui.Get<FileDialog>(f, "owner");
						Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
						Field<Button>(dialog, "openSaveButton").PerformClick();
					});
					Ui.Click(main, "buttonCDRexp");
				});
				Assert.Empty(Ui.Messages);
				string[] lines = File.ReadAllText(file).Split(new[] { "\r\n" }, StringSplitOptions.None);
				// Header, one record, and the empty string after the final "\r\n": only the
				// filtered record is exported, and each line ends in CRLF.
				Assert.Equal(3, lines.Length);
				Assert.Equal(Fields.Replace(',', ';'), lines[0]);
				string[] cells = lines[1].Split(';');
				// All 30 columns are written, as the chosen fields were never narrowed in this
				// fact.
				Assert.Equal(30, cells.Length);
				Assert.Equal(new[] { "101", "200", "30" }, new[] { cells[8], cells[10], cells[21] });
				Assert.Equal("", lines[2]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Values of one column, skipping the grid's new-row placeholder; Convert.ToString turns
		/// null and DBNull into "".
		/// </summary>
		static string[] Column(DataGridView grid, string name)
		{
			return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[name].Value)).ToArray();
		}

		/// <summary>
		/// Reads a non-public instance field declared on FileDialog itself.
		/// </summary>
		static T Field<T>(FileDialog dialog, string name)
		{
			return (T)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
		}
	}
}
