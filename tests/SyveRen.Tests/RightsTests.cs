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
					Ui.Get<CheckBox[]>(f, "checkBox")[0].Checked = true;
					Ui.Get<CheckBox[]>(f, "checkBox")[2].Checked = true;
					Ui.Click(f, "buttonSave");
				});
				Ui.Click(main, "buttonAddRight");
				Assert.Equal(new[] { "Сотрудники | 0000000000000101 | 1", "..." }, Ui.Rows(main, "listViewRight"));

				Ui.Select(main, "listViewRight", "Сотрудники");
				Ui.When<EditRights>(f =>
				{
					Assert.True(Ui.Get<CheckBox[]>(f, "checkBox")[2].Checked);
					Ui.Get<TextBox>(f, "textBoxDescr").Text = "Руководство";
					Ui.Click(f, "buttonSave");
				});
				Ui.DoubleClick(main, "listViewRight");
				Assert.Equal(new[] { "Руководство | 0000000000000101 | 1", "..." }, Ui.Rows(main, "listViewRight"));
				Assert.True(Ui.Get<ListView>(main, "listViewRight").Items[0].Selected);

				Ui.Key(main, "listViewRight", Keys.Delete);
				Assert.Equal(new[] { "..." }, Ui.Rows(main, "listViewRight"));
			});
			Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM RightGroups"));
		}
	}
}
