/*
 * Drives the main window against a seeded database through the shared Ui helper. It checks what
 * each tab's list shows, how a failed connection is handled, and that the window's size survives
 * between runs. The Database fixture is one instance shared by every test of the class, so rows
 * inserted by one test are still there for the next. The first test seeds every table it reads,
 * and the third reads back a size the window stored itself. Each test ends by checking
 * Ui.Messages, the messages the program showed during the run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>The main window, started past its connection dialog, shows every tab's list.</summary>
	public class MainWindowTests : IClassFixture<Database>
	{
		/// <summary>
		/// Shared fixture: xUnit hands the same instance to every test of this class.
		/// </summary>
		readonly Database db;

		public MainWindowTests(Database db)
		{
			this.db = db;
		}

		[Fact]
		public void EveryTabListsWhatTheDatabaseHolds()
		{
			// Seeds one row or two in each table the tabs read. @p0 and @p1 are the expiry times
			// of the subscriber's two gateway registrations, and only the @p1 value appears in the
			// users row checked below.
			db.Exec(@"INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (1, 5, N'Сотрудники');
				INSERT INTO RightGroups (DepartmentId, RouteMask, Description) VALUES (2, 0, N'Другой отдел');
				INSERT INTO CodecClass (ClassName, Codec1, Frame1) VALUES ('G711', 1, 20);
				INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId, MobileNumber, EMail) VALUES ('101', N'Иванов', 'ivanov', '1', 1, 1, '89001234567', 'ivanov@example.org');
				INSERT INTO UsersGateways (UserId, Expires) VALUES (1, @p0);
				INSERT INTO UsersGateways (UserId, Expires) VALUES (1, @p1);
				INSERT INTO IntGateways (GwName, Dns, ipPort, Login, Password, CodecClassId, Proto, RightId) VALUES ('gw1', 'gw1.local', 5060, 'gwl', 'gwp', 1, 1, 1);
				INSERT INTO Lines (GwId, PortNumber, Description, UserId) VALUES (1, '1', N'Порт 1', 1);
				INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('1', 3, 0, 1, 3, 1, '');
				INSERT INTO Routes (Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref) VALUES ('0', 0, 1, -1, 1, 2, '9');
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, fastStart, DepartmentId) VALUES ('city', 'city.local', 1720, 1, 0, 1, 1);
				INSERT INTO ExtGateways (GwName, Dns, ipPort, CodecClassId, Proto, fastStart, DepartmentId) VALUES ('NextCall', '', 0, 1, 1, 0, 1);
				INSERT INTO GroupPhones (PhoneNumber, DepartmentId) VALUES ('200', 1);
				INSERT INTO ConfPttPhones (ConfPhoneNumber, DisplayInfo, MaxConfTime, GwId, DepartmentId) VALUES ('300', N'Охрана', 60, 1, 1);
				INSERT INTO InterceptGroup (GroupName, DepartmentId) VALUES (N'Бухгалтерия', 1);
				INSERT INTO AniTransform (Description, DepartmentId) VALUES (N'Город', 0);
				INSERT INTO WavFiles (Phone, WavFileName, Forward, DepartmentId) VALUES ('400', 'hello.wav', '101', 1);
				INSERT INTO IntRoutes (Prefix, GwId, ReplacePrefix, DepartmentId) VALUES ('5', 1, '', 1);
				INSERT INTO InPhones (Phone, GwName) VALUES ('4951234567', 'city');",
				new DateTime(2026, 12, 14, 10, 0, 0), new DateTime(2026, 12, 14, 9, 30, 0));

			Ui.MainWindow(db, main =>
			{
				// Rows are joined with " | ". The department 2 group is absent, so only the
				// current department's groups are listed. RouteMask 5 shows as its 16-digit binary
				// form, and a trailing "..." row ends every list except the incoming phones.
				Assert.Equal(new[] { "Сотрудники | 0000000000000101 | 1", "..." }, Ui.Rows(main, "listViewRight"));
				// Both the department route and the global one with DepartmentId -1 are listed.
				// CutPref 0/1 reads нет/да, mask 3 reads 0000000000000011, and RequestId 1 and 2
				// show as call-type names.
				Assert.Equal(new[] { "1 | нет | 3 | 0000000000000011 | Внутренний абонент |  | 1 | 1", "0 | да | 0 | 0000000000000001 | Внешний вызов | 9 | 2 | -1", "..." },
					Ui.Rows(main, "listViewRoutePlan"));
				// Proto 1 shows as (SIP) after the name, and login and password share one column.
				Assert.Equal(new[] { "gw1 (SIP) | gw1.local | 5060 | gwl / gwp | 1", "..." }, Ui.Rows(main, "listViewIntGateway"));
				// The line shows as gateway : port (description). The expiry is compared with
				// DateTime's default string form, so the check follows the current culture.
				Assert.Equal(new[] { "101 | Иванов | Сотрудники | gw1 : 1 (Порт 1) | 89001234567 | ivanov@example.org | "
					+ new DateTime(2026, 12, 14, 9, 30, 0) + " | 1 | 1", "..." }, Ui.Rows(main, "listViewUsers"));
				Assert.Equal(new[] { "200 | 1 | 1", "..." }, Ui.Rows(main, "listViewGrPhones"));
				// The PTT group's GwId resolves against ExtGateways, so the row shows city rather
				// than the internal gateway gw1.
				Assert.Equal(new[] { "300 | Охрана | 60 | city | 1 | 1", "..." }, Ui.Rows(main, "listViewConfPhones"));
				Assert.Equal(new[] { "Бухгалтерия | 1 | 1", "..." }, Ui.Rows(main, "listViewIntercept"));
				Assert.Equal(new[] { "Город | 1", "..." }, Ui.Rows(main, "listViewAniTransform"));
				// Proto 0 with fastStart 1 reads H323 (FastStart), and the codec class is shown by
				// name; the NextCall gateway is not listed.
				Assert.Equal(new[] { "city | city.local | 1720 | H323 (FastStart) | G711 | 1", "..." }, Ui.Rows(main, "listViewExtGateways"));
				Assert.Equal(new[] { "400 | hello.wav | 101 | 1", "..." }, Ui.Rows(main, "listViewWav"));
				Assert.Equal(new[] { "5 | gw1 |  | 1", "..." }, Ui.Rows(main, "listViewIntRoutes"));
				Assert.Equal(new[] { "4951234567 | city | 1" }, Ui.Rows(main, "listViewInPhones"));
				Assert.Equal(30, Ui.Rows(main, "listViewSelYes").Length);
			});
			Assert.Empty(Ui.Messages);
		}

		[Fact]
		public void FailedConnectionKeepsTheDialogAndCancelEndsTheProgram()
		{
			// Runs MainForm directly rather than through Ui.MainWindow, so the connection dialog
			// is shown and answered here.
			Ui.Run(() =>
			{
				// Drops messages from earlier tests so that Assert.Single counts only this run's.
				Ui.Messages.Clear();
				bool stayed = false;
				Ui.When<ConnectionForm>(f =>
				{
					// Port 1 on the local host, in server,port form, makes the connection attempt
					// fail.
					Ui.Get<TextBox>(f, "textBoxServer").Text = "127.0.0.1,1";
					Ui.Click(f, "buttonOk");
					// Read before Cancel: after the failed OK the dialog must still be open.
					stayed = f.Visible;
					Ui.Click(f, "buttonCancel");
				});
				// Nothing else closes the main window: ShowDialog returns because Cancel ended it.
				new MainForm().ShowDialog();
				Assert.True(stayed);
				Assert.Single(Ui.Messages);
			});
		}

		[Fact]
		public void WindowComesBackAtItsSizeAlsoAfterACancelledStart()
		{
			// Without a window manager (Xvfb) a window is never maximized, so only the size is
			// checked here; it differs from run to run, as the settings outlive the test.
			Size size = new Size(850 + db.Port % 100, 700);
			Ui.MainWindow(db, main => main.Size = size);
			Ui.Run(() =>
			{
				// Cancelling at the connection dialog must leave the stored size untouched.
				Ui.When<ConnectionForm>(f => Ui.Click(f, "buttonCancel"));
				new MainForm().ShowDialog();
			});
			// A fresh window opens at the size set two runs earlier.
			Ui.MainWindow(db, main => Assert.Equal(size, main.Size));
		}
	}
}
