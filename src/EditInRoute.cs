/*
 * This dialog edits one incoming call route in SQL Server. It can load an existing route or a
 * blank template for a new one, and it edits the subscriber, ANI, callback flag, forward number
 * and an optional time and weekday profile. On Load, InitInRoute fills a DataSet with the
 * department's users and the route row, binds the fields and builds a TimeProfile from the route's
 * TimeProfileId. The time-profile checkbox swaps which TimeProfile the form shows, and
 * SetTimeBoundsValues copies it into the controls. Save checks the input, copies the controls back
 * into the profile, inserts or updates the route, removes unreferenced profiles and then calls
 * SetDBdata on the profile.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace SyveRen
{
	/// <summary>
	/// Окно редактирования параметров входящего маршрута
	/// </summary>
	public class EditInRoute : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Comes from the caller and is passed to every TimeProfile; this class never opens or
		/// closes it, so it must already be open for the ExecuteScalar and ExecuteNonQuery calls.
		/// </summary>
		private SqlConnection sqlconnect;
		// профиль времени
		private TimeProfile timeProfile;

		// набор цветов
		private System.Drawing.Color WorkCol = System.Drawing.Color.LightGray;
		/// <summary>
		/// A weekday row's BackColor is its day type: ItemActivate and the TimeProfile list methods
		/// tell types apart only by WorkCol, ShortCol and HolydayCol, so these three must stay
		/// distinct.
		/// </summary>
		private System.Drawing.Color ShortCol = System.Drawing.Color.LightSteelBlue;
		private System.Drawing.Color HolydayCol = System.Drawing.Color.LightPink;
		private System.Drawing.Color OffWeekCol = System.Drawing.Color.LightPink;
		private System.Drawing.Color DefaultCol = System.Drawing.Color.White;


		private int DepartId;
		private int InPhoneId;
		/// <summary>
		/// Zero marks a new route: InitInRoute then loads a template row and Save runs INSERT
		/// instead of UPDATE ... WHERE Id.
		/// </summary>
		private int InRouteId;
		/// <summary>
		/// Набор данных с выбранными параметрами входящего номера из таблицы InCallRoute и списком пользователей
		/// </summary>
		private DataSet ds_inroute;
		/// <summary>
		/// Строка данных, содержащая параметры входящего номера из таблицы InCallRoute
		/// </summary>
		private DataRow row_inroute;

		private System.Windows.Forms.ComboBox comboBoxUser;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxAni;
		private System.Windows.Forms.CheckBox checkBoxUseHolydays;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelForward;
		private System.Windows.Forms.TextBox textBoxForward;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.GroupBox groupBoxTimeProfile;
		private System.Windows.Forms.ListView listViewWeekProfile;
		private System.Windows.Forms.ColumnHeader columnHeaderWeekday;
		private System.Windows.Forms.ColumnHeader columnHeaderDateType;
		private System.Windows.Forms.CheckBox checkBoxCallBack;
		private System.Windows.Forms.GroupBox groupBoxWeekProfile;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxSDE;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxSDB;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxODE;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxODB;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxWDE;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxWDB;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxHDE;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxHDB;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox checkBoxTimeProfile;

		/// <summary>
		/// Builds the controls only; the connection and ids stay unset, and InitInRoute needs them,
		/// so a working dialog comes from the four-argument constructor.
		/// </summary>
		public EditInRoute()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Инициализирует форму для входа и редактирования входящих звонков
		/// </summary>
		/// <param name="conn">Параметры подключения к серверу</param>
		/// <param name="departid">Указывает отдел, к которому относится входящий звонок</param>
		/// <param name="inphoneid">Идентификатор входящего звонка</param>
		/// <param name="inrouteid">Идентификатор маршрута входящего звонка</param>
		public EditInRoute(SqlConnection conn, int departid, int inphoneid, int inrouteid)
		{
			sqlconnect = conn;
			DepartId = departid;
			InPhoneId = inphoneid;
			InRouteId = inrouteid;

			InitializeComponent();

		}
	
	    private void EditInRoute_Load(object sender, System.EventArgs e)
		{
			InitInRoute();
		}

	
		/// <summary>
		/// Needs timeProfile to be set. Each bound is written with ToString into a box masked
		/// "90:00", and WorkWeekToListView colours the seven weekday rows.
		/// </summary>
		void SetTimeBoundsValues()
		{
			this.maskedTextBoxWDB.Text = this.timeProfile.WorkDayBeg.ToString();
			this.maskedTextBoxWDE.Text = this.timeProfile.WorkDayEnd.ToString();
			this.maskedTextBoxODB.Text = this.timeProfile.OffWeekBeg.ToString();
			this.maskedTextBoxODE.Text = this.timeProfile.OffWeekEnd.ToString();
			this.maskedTextBoxSDB.Text = this.timeProfile.ShortDayBeg.ToString();
			this.maskedTextBoxSDE.Text = this.timeProfile.ShortDayEnd.ToString();
			this.maskedTextBoxHDB.Text = this.timeProfile.HolydayBeg.ToString();
			this.maskedTextBoxHDE.Text = this.timeProfile.HolidayEnd.ToString();
			this.checkBoxUseHolydays.Checked = this.timeProfile.work_on_holy;
			
			this.timeProfile.WorkWeekToListView(this.listViewWeekProfile, WorkCol, ShortCol, HolydayCol);
		}
		/// <summary>
		/// Устанавливает новый тип дня для выбранного дня
		/// </summary>
		private void listViewWeekProfile_ItemActivate(object sender, EventArgs e)
		{
			// MultiSelect is false, so the activated row is the only selected one. The day type
			// cycles Work to Short to Holiday to Work; for example, a LightGray row becomes
			// LightSteelBlue with "Короткий". A row whose colour matches none of the three is left
			// unchanged.
			ListViewItem selected = this.listViewWeekProfile.SelectedItems[0];
			if (selected.BackColor == WorkCol)
			{
				selected.BackColor = ShortCol;
				selected.SubItems[1].Text = "Короткий";
			}
			else if (selected.BackColor == ShortCol)
			{
				selected.BackColor = HolydayCol;
				selected.SubItems[1].Text = "Выходной";
			}
			else if (selected.BackColor == HolydayCol)
			{
				selected.BackColor = WorkCol;
				selected.SubItems[1].Text = "Рабочий";
			}

			this.buttonSave.Focus();
	
		}

		bool UpdateTimeProfile()
		{
			try
			{
				// Profile 1 is the base profile used while the time profile is off, so its values
				// are never overwritten from the form.
				if (this.timeProfile.prof_id != 1)
				{
					// запись значений с формы в профиль времени
					this.timeProfile.work_on_holy = this.checkBoxUseHolydays.Checked;
					this.timeProfile.WorkDayBeg = this.timeProfile.GetTimeFromString(this.maskedTextBoxWDB.Text);
					this.timeProfile.WorkDayEnd = this.timeProfile.GetTimeFromString(this.maskedTextBoxWDE.Text);
					this.timeProfile.ShortDayBeg = this.timeProfile.GetTimeFromString(this.maskedTextBoxSDB.Text);
					this.timeProfile.ShortDayEnd = this.timeProfile.GetTimeFromString(this.maskedTextBoxSDE.Text);
					this.timeProfile.OffWeekBeg = this.timeProfile.GetTimeFromString(this.maskedTextBoxODB.Text);
					this.timeProfile.OffWeekEnd = this.timeProfile.GetTimeFromString(this.maskedTextBoxODE.Text);
					this.timeProfile.HolydayBeg = this.timeProfile.GetTimeFromString(this.maskedTextBoxHDB.Text);
					this.timeProfile.HolidayEnd = this.timeProfile.GetTimeFromString(this.maskedTextBoxHDE.Text);
					// рабочая неделя
					this.timeProfile.ListViewToWorkWeek(this.listViewWeekProfile, WorkCol, ShortCol, HolydayCol);
				}
				return true;
			}
			catch (Exception)
			{
				// Any exception while parsing a time box ends up here, and false makes
				// buttonSave_Click return before any SQL runs.
				return false;
			}		
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// SelectedValue is null when no subscriber row is selected in the bound list.
			if (this.comboBoxUser.SelectedValue == null)
			{
				MessageBox.Show("Выберите абонента");
				return;
			}

			if (this.textBoxForward.Text.Length == 0)
			{
				MessageBox.Show("Введите вызываемый номер");
				return;
			}

			// The time fields are read and checked before anything is written, so a wrong
			// time leaves the dialog open with nothing saved.
			if (!UpdateTimeProfile())
				return;

			// Integers are concatenated into the SQL text, while the two free-text fields, ANI and
			// forward number, go in as parameters.
			SqlCommand cmd = new SqlCommand("",sqlconnect);
			try
			{
				if (this.InRouteId == 0)
				{
					// Example: phone 5, user 12, callback checked and profile 7 give
					// VALUES(5,@ani,12,1,@forward,7).
					cmd.CommandText = "INSERT INTO InCallRoute (PhoneId,ANI,UserId,CallBack,Forward,TimeProfileId) VALUES(" 
						+ this.InPhoneId.ToString() + ",@ani," + this.comboBoxUser.SelectedValue.ToString() 
						+ "," + (this.checkBoxCallBack.Checked ? "1" : "0") +",@forward," + this.timeProfile.prof_id.ToString() + ")";
				}
				else
				{
					cmd.CommandText = "UPDATE InCallRoute SET " 
						+ "ANI=@ani,UserId="+this.comboBoxUser.SelectedValue.ToString()+",CallBack=" + (this.checkBoxCallBack.Checked ? "1" : "0") + ",Forward=@forward,TimeProfileId=" + this.timeProfile.prof_id.ToString() + " WHERE Id=" + this.InRouteId.ToString();
				}
				cmd.Parameters.AddWithValue("@ani", this.textBoxAni.Text);
				cmd.Parameters.AddWithValue("@forward", this.textBoxForward.Text);
				// The same command is reused for the DELETE below; the two parameters stay
				// attached, but that statement does not reference them.
				cmd.ExecuteNonQuery();

				// удаление устаревших профилей времени
				cmd.CommandText = @"DELETE FROM InCallRouteTimeProfiles WHERE id!=1 AND id NOT IN (SELECT TimeProfileId FROM InCallRoute)";
				cmd.ExecuteNonQuery();

			}
			catch (Exception exc)
			{
				// The dialog stays open. The profile object already holds the form values in
				// memory, but SetDBdata is not reached.
				MessageBox.Show(exc.ToString());
				return;
			}
			
			
			// обновить профиль, если он используется
			this.timeProfile.SetDBdata(); 
			// OK is returned only after the route write, the cleanup and SetDBdata have all run.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void checkBoxTimeProfile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBoxTimeProfile.Checked)
			{
				// извлечение профиля для маршрута
				SqlCommand cmd = new SqlCommand("",this.sqlconnect);
				// For a new route (Id 0) no row matches, so ExecuteScalar returns null and the int
				// cast throws. The catch then builds a profile from "time_profile".
				cmd.CommandText = "SELECT TimeProfileId FROM InCallRoute WHERE id=" + this.InRouteId.ToString();
				try
				{
					int pid = (int)cmd.ExecuteScalar();
					this.timeProfile = new TimeProfile(pid,this.sqlconnect);
				}
				catch
				{
					this.timeProfile = new TimeProfile("time_profile",this.sqlconnect);
				}
				// если нормального профиля времени нет берем умолчательный
				if (this.timeProfile.prof_id == 1)
				{
					this.timeProfile = new TimeProfile("time_profile",this.sqlconnect);
				}
				// активировать окна ввода с дней и времени
				this.groupBoxTimeProfile.Enabled = true;
				this.groupBoxWeekProfile.Enabled = true;
				// отобразить время и дни
				SetTimeBoundsValues();
			}
			else
			{
				// восстановление базового профиля
				this.timeProfile = new TimeProfile(1,this.sqlconnect);
				// блокирования окон ввода с дней и времени
				this.groupBoxTimeProfile.Enabled = false;
				this.groupBoxWeekProfile.Enabled = false;
				// отобразить время и дни
				SetTimeBoundsValues();

			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Понедельник",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Вторник",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Среда",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Четверг",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Пятница",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Суббота",
																													  ""}, -1);
			System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem(new string[] {
																													  "Воскресенье",
																													  ""}, -1);
			this.comboBoxUser = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxAni = new System.Windows.Forms.TextBox();
			this.checkBoxUseHolydays = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelForward = new System.Windows.Forms.Label();
			this.textBoxForward = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxTimeProfile = new System.Windows.Forms.CheckBox();
			this.checkBoxCallBack = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.groupBoxTimeProfile = new System.Windows.Forms.GroupBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxSDE = new System.Windows.Forms.MaskedTextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.maskedTextBoxSDB = new System.Windows.Forms.MaskedTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxODE = new System.Windows.Forms.MaskedTextBox();
			this.label39 = new System.Windows.Forms.Label();
			this.maskedTextBoxODB = new System.Windows.Forms.MaskedTextBox();
			this.label41 = new System.Windows.Forms.Label();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxWDE = new System.Windows.Forms.MaskedTextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.maskedTextBoxWDB = new System.Windows.Forms.MaskedTextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxHDE = new System.Windows.Forms.MaskedTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.maskedTextBoxHDB = new System.Windows.Forms.MaskedTextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.listViewWeekProfile = new System.Windows.Forms.ListView();
			this.columnHeaderWeekday = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDateType = new System.Windows.Forms.ColumnHeader();
			this.groupBoxWeekProfile = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBoxTimeProfile.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBoxWeekProfile.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxUser
			// 
			this.comboBoxUser.FormattingEnabled = true;
			this.comboBoxUser.Location = new System.Drawing.Point(158, 53);
			this.comboBoxUser.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxUser.Name = "comboBoxUser";
			this.comboBoxUser.Size = new System.Drawing.Size(151, 21);
			this.comboBoxUser.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(23, 55);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Абонент";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 23);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "АОН";
			// 
			// textBoxAni
			// 
			this.textBoxAni.Location = new System.Drawing.Point(158, 20);
			this.textBoxAni.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxAni.Name = "textBoxAni";
			this.textBoxAni.Size = new System.Drawing.Size(151, 20);
			this.textBoxAni.TabIndex = 7;
			// 
			// checkBoxUseHolydays
			// 
			this.checkBoxUseHolydays.AutoSize = true;
			this.checkBoxUseHolydays.Location = new System.Drawing.Point(6, 97);
			this.checkBoxUseHolydays.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxUseHolydays.Name = "checkBoxUseHolydays";
			this.checkBoxUseHolydays.Size = new System.Drawing.Size(267, 17);
			this.checkBoxUseHolydays.TabIndex = 8;
			this.checkBoxUseHolydays.Text = "Не использовать календарь праздничных дней";
			this.checkBoxUseHolydays.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(23, 88);
			this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "CallBack";
			// 
			// labelForward
			// 
			this.labelForward.AutoSize = true;
			this.labelForward.Location = new System.Drawing.Point(23, 112);
			this.labelForward.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.labelForward.Name = "labelForward";
			this.labelForward.Size = new System.Drawing.Size(111, 13);
			this.labelForward.TabIndex = 10;
			this.labelForward.Text = "Вызываемый номер";
			// 
			// textBoxForward
			// 
			this.textBoxForward.Location = new System.Drawing.Point(158, 110);
			this.textBoxForward.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxForward.Name = "textBoxForward";
			this.textBoxForward.Size = new System.Drawing.Size(151, 20);
			this.textBoxForward.TabIndex = 11;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxTimeProfile);
			this.groupBox1.Controls.Add(this.checkBoxCallBack);
			this.groupBox1.Controls.Add(this.textBoxForward);
			this.groupBox1.Controls.Add(this.labelForward);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBoxAni);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.comboBoxUser);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(14, 18);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox1.Size = new System.Drawing.Size(336, 178);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "";
			// 
			// checkBoxTimeProfile
			// 
			this.checkBoxTimeProfile.AutoSize = true;
			this.checkBoxTimeProfile.Checked = true;
			this.checkBoxTimeProfile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxTimeProfile.Location = new System.Drawing.Point(25, 144);
			this.checkBoxTimeProfile.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxTimeProfile.Name = "checkBoxTimeProfile";
			this.checkBoxTimeProfile.Size = new System.Drawing.Size(268, 17);
			this.checkBoxTimeProfile.TabIndex = 13;
			this.checkBoxTimeProfile.Text = "Использовать профиль времени и дней недели";
			this.checkBoxTimeProfile.UseVisualStyleBackColor = true;
			this.checkBoxTimeProfile.CheckedChanged += new System.EventHandler(this.checkBoxTimeProfile_CheckedChanged);
			// 
			// checkBoxCallBack
			// 
			this.checkBoxCallBack.AutoSize = true;
			this.checkBoxCallBack.Location = new System.Drawing.Point(158, 87);
			this.checkBoxCallBack.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxCallBack.Name = "checkBoxCallBack";
			this.checkBoxCallBack.Size = new System.Drawing.Size(15, 14);
			this.checkBoxCallBack.TabIndex = 12;
			this.checkBoxCallBack.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(363, 331);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(112, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(205, 331);
			this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(112, 23);
			this.buttonSave.TabIndex = 13;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// groupBoxTimeProfile
			// 
			this.groupBoxTimeProfile.Controls.Add(this.groupBox8);
			this.groupBoxTimeProfile.Controls.Add(this.groupBox11);
			this.groupBoxTimeProfile.Controls.Add(this.checkBoxUseHolydays);
			this.groupBoxTimeProfile.Controls.Add(this.groupBox10);
			this.groupBoxTimeProfile.Controls.Add(this.groupBox9);
			this.groupBoxTimeProfile.Location = new System.Drawing.Point(14, 199);
			this.groupBoxTimeProfile.Name = "groupBoxTimeProfile";
			this.groupBoxTimeProfile.Size = new System.Drawing.Size(652, 127);
			this.groupBoxTimeProfile.TabIndex = 15;
			this.groupBoxTimeProfile.TabStop = false;
			this.groupBoxTimeProfile.Text = "Интервалы времени работы маршрута";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.maskedTextBoxSDE);
			this.groupBox8.Controls.Add(this.label12);
			this.groupBox8.Controls.Add(this.maskedTextBoxSDB);
			this.groupBox8.Controls.Add(this.label15);
			this.groupBox8.Location = new System.Drawing.Point(166, 19);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(154, 73);
			this.groupBox8.TabIndex = 17;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Короткий день";
			// 
			// maskedTextBoxSDE
			// 
			this.maskedTextBoxSDE.Location = new System.Drawing.Point(106, 44);
			this.maskedTextBoxSDE.Mask = "90:00";
			this.maskedTextBoxSDE.Name = "maskedTextBoxSDE";
			this.maskedTextBoxSDE.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxSDE.TabIndex = 12;
			this.maskedTextBoxSDE.ValidatingType = typeof(System.DateTime);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(16, 47);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(78, 13);
			this.label12.TabIndex = 11;
			this.label12.Text = "Конец работы";
			// 
			// maskedTextBoxSDB
			// 
			this.maskedTextBoxSDB.Location = new System.Drawing.Point(106, 19);
			this.maskedTextBoxSDB.Mask = "90:00";
			this.maskedTextBoxSDB.Name = "maskedTextBoxSDB";
			this.maskedTextBoxSDB.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxSDB.TabIndex = 10;
			this.maskedTextBoxSDB.ValidatingType = typeof(System.DateTime);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(16, 23);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(84, 13);
			this.label15.TabIndex = 9;
			this.label15.Text = "Начало работы";
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.maskedTextBoxODE);
			this.groupBox11.Controls.Add(this.label39);
			this.groupBox11.Controls.Add(this.maskedTextBoxODB);
			this.groupBox11.Controls.Add(this.label41);
			this.groupBox11.Location = new System.Drawing.Point(332, 19);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(154, 73);
			this.groupBox11.TabIndex = 18;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Выходной день";
			// 
			// maskedTextBoxODE
			// 
			this.maskedTextBoxODE.Location = new System.Drawing.Point(106, 44);
			this.maskedTextBoxODE.Mask = "90:00";
			this.maskedTextBoxODE.Name = "maskedTextBoxODE";
			this.maskedTextBoxODE.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxODE.TabIndex = 12;
			this.maskedTextBoxODE.ValidatingType = typeof(System.DateTime);
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(16, 47);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(78, 13);
			this.label39.TabIndex = 11;
			this.label39.Text = "Конец работы";
			// 
			// maskedTextBoxODB
			// 
			this.maskedTextBoxODB.Location = new System.Drawing.Point(106, 19);
			this.maskedTextBoxODB.Mask = "90:00";
			this.maskedTextBoxODB.Name = "maskedTextBoxODB";
			this.maskedTextBoxODB.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxODB.TabIndex = 10;
			this.maskedTextBoxODB.ValidatingType = typeof(System.DateTime);
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(16, 23);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(84, 13);
			this.label41.TabIndex = 9;
			this.label41.Text = "Начало работы";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.maskedTextBoxWDE);
			this.groupBox10.Controls.Add(this.label16);
			this.groupBox10.Controls.Add(this.maskedTextBoxWDB);
			this.groupBox10.Controls.Add(this.label28);
			this.groupBox10.Location = new System.Drawing.Point(6, 19);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(154, 73);
			this.groupBox10.TabIndex = 20;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Рабочий день";
			// 
			// maskedTextBoxWDE
			// 
			this.maskedTextBoxWDE.Location = new System.Drawing.Point(106, 44);
			this.maskedTextBoxWDE.Mask = "90:00";
			this.maskedTextBoxWDE.Name = "maskedTextBoxWDE";
			this.maskedTextBoxWDE.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxWDE.TabIndex = 12;
			this.maskedTextBoxWDE.ValidatingType = typeof(System.DateTime);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(16, 47);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(78, 13);
			this.label16.TabIndex = 11;
			this.label16.Text = "Конец работы";
			// 
			// maskedTextBoxWDB
			// 
			this.maskedTextBoxWDB.Location = new System.Drawing.Point(106, 19);
			this.maskedTextBoxWDB.Mask = "90:00";
			this.maskedTextBoxWDB.Name = "maskedTextBoxWDB";
			this.maskedTextBoxWDB.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxWDB.TabIndex = 10;
			this.maskedTextBoxWDB.ValidatingType = typeof(System.DateTime);
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(16, 23);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(84, 13);
			this.label28.TabIndex = 9;
			this.label28.Text = "Начало работы";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.maskedTextBoxHDE);
			this.groupBox9.Controls.Add(this.label10);
			this.groupBox9.Controls.Add(this.maskedTextBoxHDB);
			this.groupBox9.Controls.Add(this.label11);
			this.groupBox9.Location = new System.Drawing.Point(492, 19);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(154, 73);
			this.groupBox9.TabIndex = 19;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Праздничный день";
			// 
			// maskedTextBoxHDE
			// 
			this.maskedTextBoxHDE.Location = new System.Drawing.Point(106, 44);
			this.maskedTextBoxHDE.Mask = "90:00";
			this.maskedTextBoxHDE.Name = "maskedTextBoxHDE";
			this.maskedTextBoxHDE.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxHDE.TabIndex = 12;
			this.maskedTextBoxHDE.ValidatingType = typeof(System.DateTime);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 47);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(78, 13);
			this.label10.TabIndex = 11;
			this.label10.Text = "Конец работы";
			// 
			// maskedTextBoxHDB
			// 
			this.maskedTextBoxHDB.Location = new System.Drawing.Point(106, 19);
			this.maskedTextBoxHDB.Mask = "90:00";
			this.maskedTextBoxHDB.Name = "maskedTextBoxHDB";
			this.maskedTextBoxHDB.Size = new System.Drawing.Size(38, 20);
			this.maskedTextBoxHDB.TabIndex = 10;
			this.maskedTextBoxHDB.ValidatingType = typeof(System.DateTime);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(16, 23);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 13);
			this.label11.TabIndex = 9;
			this.label11.Text = "Начало работы";
			// 
			// listViewWeekProfile
			// 
			this.listViewWeekProfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.columnHeaderWeekday,
																								   this.columnHeaderDateType});
			this.listViewWeekProfile.FullRowSelect = true;
			this.listViewWeekProfile.GridLines = true;
			this.listViewWeekProfile.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																								listViewItem1,
																								listViewItem2,
																								listViewItem3,
																								listViewItem4,
																								listViewItem5,
																								listViewItem6,
																								listViewItem7});
			this.listViewWeekProfile.Location = new System.Drawing.Point(24, 18);
			this.listViewWeekProfile.Margin = new System.Windows.Forms.Padding(2);
			this.listViewWeekProfile.MultiSelect = false;
			this.listViewWeekProfile.Name = "listViewWeekProfile";
			this.listViewWeekProfile.Size = new System.Drawing.Size(267, 151);
			this.listViewWeekProfile.TabIndex = 33;
			this.listViewWeekProfile.UseCompatibleStateImageBehavior = false;
			this.listViewWeekProfile.View = System.Windows.Forms.View.Details;
			this.listViewWeekProfile.ItemActivate += new System.EventHandler(this.listViewWeekProfile_ItemActivate);
			// 
			// columnHeaderWeekday
			// 
			this.columnHeaderWeekday.Text = "День недели";
			this.columnHeaderWeekday.Width = 115;
			// 
			// columnHeaderDateType
			// 
			this.columnHeaderDateType.Text = "Профиль";
			this.columnHeaderDateType.Width = 145;
			// 
			// groupBoxWeekProfile
			// 
			this.groupBoxWeekProfile.Controls.Add(this.listViewWeekProfile);
			this.groupBoxWeekProfile.Location = new System.Drawing.Point(355, 18);
			this.groupBoxWeekProfile.Name = "groupBoxWeekProfile";
			this.groupBoxWeekProfile.Size = new System.Drawing.Size(311, 178);
			this.groupBoxWeekProfile.TabIndex = 16;
			this.groupBoxWeekProfile.TabStop = false;
			this.groupBoxWeekProfile.Text = "Параметры рабочей недели";
			// 
			// EditInRoute
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(681, 366);
			this.Controls.Add(this.groupBoxWeekProfile);
			this.Controls.Add(this.groupBoxTimeProfile);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditInRoute";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Редактирование параметров входящего  звонка";
			this.Load += new System.EventHandler(this.EditInRoute_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxTimeProfile.ResumeLayout(false);
			this.groupBoxTimeProfile.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBoxWeekProfile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	
		/// <summary>
		/// Выполнить подключение и заполнить все списки и поля
		/// </summary>
		private void InitInRoute()
		{
			try
			{	// Загрузка всех данных
				// Данные о пользователях отдела
				SqlDataAdapter da = new SqlDataAdapter("SELECT DISTINCT UserId, (PhoneNumber+' ('+Name+')') AS Abonent FROM Users, RightGroups WHERE UserId<>0 AND RightGroups.Id=Users.RightId AND Users.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=" + this.DepartId.ToString() + ")" + " UNION SELECT UserId=0, Abonent='External user' ORDER BY UserId",this.sqlconnect);
				this.ds_inroute = new DataSet();
				da.Fill(this.ds_inroute,"Users");
				// Данные выбранного маршрута
				if (this.InRouteId == 0) // новый маршурт
				{
					// The template row has the same columns as a real route, with user 0, no
					// callback and profile 1, so the binding code below handles new and existing
					// routes alike.
					da = new SqlDataAdapter("SELECT  ANI='', UserId=0, CallBack=CAST(0 AS bit) , Forward='',TimeProfileId=1",this.sqlconnect);
				}
				else // существующий маршрут
				{
					da = new SqlDataAdapter("SELECT ANI, UserId, CallBack, Forward, TimeProfileId FROM InCallRoute WHERE Id=" + this.InRouteId.ToString(),this.sqlconnect);
				}
				da.Fill(this.ds_inroute,"InCallRoute");
				// название входящего номера
				SqlCommand cmd = new SqlCommand("SELECT Phone+' ('+GwName+')'  FROM InPhones WHERE Id=" + this.InPhoneId.ToString() ,this.sqlconnect);
				// If no InPhones row matches, ExecuteScalar returns null, and the ToString call
				// throws into the catch, which closes the form.
				this.groupBox1.Text += "Входящий номер '"+cmd.ExecuteScalar().ToString()+"' " ;
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.ToString());
				Close();
				return;
			}
			// Zero rows means the route id no longer exists. Either zero or several rows ends the
			// dialog before anything is bound.
			if (this.ds_inroute.Tables["InCallRoute"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдены параметры входящего вызова с Id="+this.InRouteId.ToString());
				Close();
				return;
			}
			// Загрузка маршрута
			this.row_inroute = this.ds_inroute.Tables["InCallRoute"].Rows[0];
			this.comboBoxUser.Items.Clear();
			// DataSource, ValueMember and DisplayMember must be set before SelectedValue;
			// otherwise there is no UserId column to match the stored user against.
			this.comboBoxUser.DataSource = this.ds_inroute.Tables["Users"];
			this.comboBoxUser.ValueMember = "UserId";
			this.comboBoxUser.DisplayMember = "Abonent";
			this.comboBoxUser.SelectedValue = this.row_inroute["UserId"];
			this.textBoxAni.Text = this.row_inroute["ANI"].ToString();
			this.textBoxForward.Text = this.row_inroute["Forward"].ToString();
			// Equals(true) leaves the box unchecked for false as well as for DBNull.
			this.checkBoxCallBack.Checked = this.row_inroute["CallBack"].Equals(true);
			
			// извлечение профиля для маршрута
			try
			{
				// This throws on a DBNull id or if TimeProfile cannot load it. The fallback is
				// profile 1, and profiles left without a route are purged.
				this.timeProfile = new TimeProfile((int)row_inroute["TimeProfileId"],this.sqlconnect);
			}
			catch
			{
				this.timeProfile = new TimeProfile(1,this.sqlconnect);
				// удаление устаревших профилей времени
				SqlCommand cmd = new SqlCommand("",this.sqlconnect);
				cmd.CommandText = @"DELETE FROM InCallRouteTimeProfiles WHERE id!=1 AND id NOT IN (SELECT TimeProfileId FROM InCallRoute)";
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.ToString());
					Close();
					return;
				}
				
			}
			// The designer starts this box checked before the handler is attached. So only a
			// disabled profile changes the value here, and that fires
			// checkBoxTimeProfile_CheckedChanged, which replaces timeProfile with profile 1 and
			// disables both groups. An enabled profile fires nothing, and the loaded one stays.
			this.checkBoxTimeProfile.Checked = this.timeProfile.Enabled;
			if (!this.timeProfile.Enabled)
			{
				this.groupBoxTimeProfile.Enabled = false;
				this.groupBoxWeekProfile.Enabled = false;
			}
			// отобразить время и дни в профиле
			SetTimeBoundsValues();
		}

	}
}
