/*
 * Edits the per-department calendar used for incoming call routing, showing one list row per day
 * of the current UTC year with its day type. Rows of InCallRouteCalendar for the department are
 * loaded into a DataSet and can be overlaid on the general calendar stored under DepartmentId -1.
 * They are turned into CalendarDate objects kept in each list item's Tag. Activating a row calls
 * SwitchType on its CalendarDate, and Import copies day types from another department's rows onto
 * matching days in memory. Nothing is written until Save calls SaveData on every day, while Clear
 * deletes the department's rows at once and rebuilds the list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace SyveRen
{
  public class EditInRouteCalendar : System.Windows.Forms.Form
  {
		/// <summary>
		/// Rebuilt by each InitCalendar call. It holds the "CalendarDates" table for this
		/// department, "AllDepartCallendar" for DepartmentId -1, and "Departments" for the import
		/// combo box.
		/// </summary>
		private DataSet _calendarData;
		private SqlConnection _sqlConn;
		private int _departId;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.ListView listViewCalendar;
		private System.Windows.Forms.ColumnHeader columnHeaderDate;
		private System.Windows.Forms.ColumnHeader columnHeaderDateType;
		private System.Windows.Forms.GroupBox groupBoxCalendarControl;
		private System.Windows.Forms.Button buttonApplaySettings;
		private System.Windows.Forms.ComboBox comboBoxChooseDepartment;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxAllDepCalendarShow;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonClearCalendar;

		public EditInRouteCalendar(int departid,SqlConnection connection)
		{
			_sqlConn = connection;
			_departId = departid;
			InitializeComponent();
		}

		private void EditInRouteCalendar_Load(object sender, System.EventArgs e)
		{
			InitCalendar();
		}

		private void InitCalendar()
		{
			// Clearing first matters because the checkbox and the Clear button rebuild the list in
			// place.
			listViewCalendar.Items.Clear();
			// Получили данные из БД
			try  {
				_calendarData = new DataSet();
				SqlDataAdapter da = new SqlDataAdapter("SELECT id,Day,Month,Type,Departmentid FROM InCallRouteCalendar WHERE DepartmentId=@DepartmentId;",_sqlConn);
				da.SelectCommand.Parameters.AddWithValue("@DepartmentId", _departId);
				da.Fill(_calendarData,"CalendarDates");
				
				// Reuses the adapter with a new command to load the rows stored under DepartmentId
				// -1.
				da.SelectCommand = new SqlCommand("SELECT id,Day,Month,Type,Departmentid FROM InCallRouteCalendar WHERE DepartmentId=-1",_sqlConn);
				da.Fill(_calendarData,"AllDepartCallendar");
			}
			catch(Exception ex)  {
				MessageBox.Show(ex.ToString());
				Close();
				return;
			}
			// Walks from 1 January of the current UTC year, one day at a time, until the year
			// changes, giving 365 or 366 rows.
			DateTime date = new DateTime(DateTime.UtcNow.Year,1,1);
			listViewCalendar.BeginUpdate();
			for(;date.Year == DateTime.UtcNow.Year;date = date.AddDays(1)){
				CalendarDate d = CreateCalendarDate(date);
				listViewCalendar.Items.Add(d.ToListVilewItem());
			}
			listViewCalendar.EndUpdate();
			// Fills the import source list with every department, showing Description and
			// returning id as SelectedValue.
			SqlDataAdapter daDepartments = new SqlDataAdapter("SELECT id,Description FROM Departments",_sqlConn);
			daDepartments.Fill(_calendarData,"Departments");
			comboBoxChooseDepartment.DataSource = _calendarData.Tables["Departments"];
			comboBoxChooseDepartment.DisplayMember = "Description";
			comboBoxChooseDepartment.ValueMember = "id";
		}

		private CalendarDate CreateCalendarDate(DateTime date)
		{
			// Every day starts with id -1 and the default type for this department.
			CalendarDate day = new CalendarDate(-1,date,(int)CalendarDate.DayTypes.DefaultValue,_departId,_sqlConn);
			// When the general calendar is shown, a matching general row replaces the default with
			// that row's Type; if several rows match, the last one wins.
			if(checkBoxAllDepCalendarShow.Checked)
			{
				foreach(DataRow grow in _calendarData.Tables["AllDepartCallendar"].Rows)
				{
					try
					{
						// Day and Month must cast to int. A row that fails the cast resets the day
						// to the default type, dropping any earlier match.
						if(date.Day == ((int)grow["Day"] ) & date.Month == ((int)grow["Month"]))
						{
							day = new CalendarDate(-1,date,(int)grow["Type"],_departId,_sqlConn);
						}
					} 
					catch
					{
						day = new CalendarDate(-1,date,(int)CalendarDate.DayTypes.DefaultValue,_departId,_sqlConn);
					}
				}
			}
			// Department rows are checked after the general ones, so a department entry for the
			// same day and month overrides the general type. That match uses the constructor that
			// takes no id or type.
			foreach(DataRow row in _calendarData.Tables["CalendarDates"].Rows)
			{
				try
				{
					if(date.Day == ((int)row["Day"] ) & date.Month == ((int)row["Month"]))
					{
						day = new CalendarDate(date,_departId,_sqlConn);
					}
				} 
				catch
				{
					day = new CalendarDate(-1,date,(int)CalendarDate.DayTypes.DefaultValue,_departId,_sqlConn);
				}
			}

			return day;
		}

		private void listViewCalendar_ItemActivate(object sender, System.EventArgs e)
		{
			try
			{
				// MultiSelect is off, so the first selected item is the activated one. The item is
				// replaced with a new one built from the same CalendarDate so the displayed type
				// follows the switch.
				CalendarDate calendardate = (CalendarDate) listViewCalendar.SelectedItems[0].Tag;
				calendardate.SwitchType();
				listViewCalendar.Items[listViewCalendar.SelectedItems[0].Index] = calendardate.ToListVilewItem();
			}
			catch (System.Exception excep)
			{
				MessageBox.Show(excep.ToString());
			}
		}

		/// <summary>
		/// Toggling the checkbox reloads the data and rebuilds the whole list, so unsaved switches
		/// and imports are discarded.
		/// </summary>
		private void checkBoxAllDepCalendarShow_CheckedChanged(object sender, System.EventArgs e)
		{
			InitCalendar();
		}

		/// <summary>
		/// Import reads the chosen department's rows and sets DateType on each list day with the
		/// same day and month. The changes stay in memory until Save.
		/// </summary>
		private void buttonApplaySettings_Click(object sender, System.EventArgs e)
		{
			SqlDataAdapter da = new SqlDataAdapter("SELECT id,Day,Month,Type,Departmentid FROM InCallRouteCalendar WHERE DepartmentId=@DepartmentId;" ,_sqlConn);
			da.SelectCommand.Parameters.AddWithValue("@DepartmentId", comboBoxChooseDepartment.SelectedValue);
			DataTable dt = new DataTable();
			try
			{
				da.Fill(dt);
				foreach(DataRow grow in dt.Rows)
				{
					foreach( ListViewItem item in listViewCalendar.Items)
					{
						CalendarDate calendarDay = (CalendarDate) item.Tag;
						if(calendarDay.Day == ((int)grow["Day"] ) & calendarDay.Month == ((int)grow["Month"]))
						{
							calendarDay.DateType = (int) grow["Type"];
							listViewCalendar.Items[item.Index] = calendarDay.ToListVilewItem();
						}
					}
				}
			}
			catch(System.Exception excep)
			{
				MessageBox.Show(excep.ToString());
				// On any error the form closes without saving.
				Close();
			}
		}

		private void buttonClearCalendar_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation before the delete; answering No leaves everything unchanged.
			if(MessageBox.Show("Все текущие настройки каендаря для данного подразделения будут БЕЗВОЗВРАТНО УТЕРЯНЫ. Продолжить?","",MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				try
				{
					// Deletes at once, outside Save, so a later Cancel cannot restore the rows.
					// InitCalendar then rebuilds the list from the general calendar or the
					// defaults.
					SqlCommand cmd = new SqlCommand("DELETE FROM InCallRouteCalendar WHERE Departmentid=@DepartmentId",_sqlConn);
					cmd.Parameters.AddWithValue("@DepartmentId", _departId);
					cmd.ExecuteNonQuery();
					InitCalendar();
				}
				catch(System.Exception excep)
				{
					MessageBox.Show(excep.ToString());
				}
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Each day saves itself through its CalendarDate, and the form then closes without
			// setting DialogResult.
			foreach(ListViewItem item in listViewCalendar.Items)
			{
				((CalendarDate)item.Tag).SaveData();
			}

			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel only closes the form. Changes held in memory are dropped, but a Clear already
			// done stays in the database.
			Close();
		}
		
		#region Windows Form Designer
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )  {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.listViewCalendar = new System.Windows.Forms.ListView();
			this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDateType = new System.Windows.Forms.ColumnHeader();
			this.groupBoxCalendarControl = new System.Windows.Forms.GroupBox();
			this.checkBoxAllDepCalendarShow = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonClearCalendar = new System.Windows.Forms.Button();
			this.buttonApplaySettings = new System.Windows.Forms.Button();
			this.comboBoxChooseDepartment = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBoxCalendarControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(321, 478);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(112, 23);
			this.buttonCancel.TabIndex = 31;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(160, 478);
			this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(112, 23);
			this.buttonSave.TabIndex = 30;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// listViewCalendar
			// 
			this.listViewCalendar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDate,
            this.columnHeaderDateType});
			this.listViewCalendar.FullRowSelect = true;
			this.listViewCalendar.GridLines = true;
			this.listViewCalendar.Location = new System.Drawing.Point(11, 11);
			this.listViewCalendar.Margin = new System.Windows.Forms.Padding(2);
			this.listViewCalendar.MultiSelect = false;
			this.listViewCalendar.Name = "listViewCalendar";
			this.listViewCalendar.Size = new System.Drawing.Size(337, 463);
			this.listViewCalendar.TabIndex = 32;
			this.listViewCalendar.UseCompatibleStateImageBehavior = false;
			this.listViewCalendar.View = System.Windows.Forms.View.Details;
			this.listViewCalendar.ItemActivate += new System.EventHandler(this.listViewCalendar_ItemActivate);
			// 
			// columnHeaderDate
			// 
			this.columnHeaderDate.Text = "Дата";
			this.columnHeaderDate.Width = 128;
			// 
			// columnHeaderDateType
			// 
			this.columnHeaderDateType.Text = "Профиль";
			this.columnHeaderDateType.Width = 181;
			// 
			// groupBoxCalendarControl
			// 
			this.groupBoxCalendarControl.Controls.Add(this.checkBoxAllDepCalendarShow);
			this.groupBoxCalendarControl.Controls.Add(this.label1);
			this.groupBoxCalendarControl.Controls.Add(this.buttonClearCalendar);
			this.groupBoxCalendarControl.Controls.Add(this.buttonApplaySettings);
			this.groupBoxCalendarControl.Controls.Add(this.comboBoxChooseDepartment);
			this.groupBoxCalendarControl.Controls.Add(this.label2);
			this.groupBoxCalendarControl.Location = new System.Drawing.Point(357, 11);
			this.groupBoxCalendarControl.Name = "groupBoxCalendarControl";
			this.groupBoxCalendarControl.Size = new System.Drawing.Size(224, 263);
			this.groupBoxCalendarControl.TabIndex = 33;
			this.groupBoxCalendarControl.TabStop = false;
			this.groupBoxCalendarControl.Text = "Управление календарем";
			// 
			// checkBoxAllDepCalendarShow
			// 
			this.checkBoxAllDepCalendarShow.AutoSize = true;
			this.checkBoxAllDepCalendarShow.Location = new System.Drawing.Point(12, 191);
			this.checkBoxAllDepCalendarShow.Name = "checkBoxAllDepCalendarShow";
			this.checkBoxAllDepCalendarShow.Size = new System.Drawing.Size(180, 17);
			this.checkBoxAllDepCalendarShow.TabIndex = 42;
			this.checkBoxAllDepCalendarShow.Text = "Отображать обший календарь";
			this.checkBoxAllDepCalendarShow.UseVisualStyleBackColor = true;
			this.checkBoxAllDepCalendarShow.CheckedChanged += new System.EventHandler(this.checkBoxAllDepCalendarShow_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(9, 122);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(129, 13);
			this.label1.TabIndex = 41;
			this.label1.Text = "Очистить календарь";
			// 
			// buttonClearCalendar
			// 
			this.buttonClearCalendar.Location = new System.Drawing.Point(12, 137);
			this.buttonClearCalendar.Margin = new System.Windows.Forms.Padding(2);
			this.buttonClearCalendar.Name = "buttonClearCalendar";
			this.buttonClearCalendar.Size = new System.Drawing.Size(112, 23);
			this.buttonClearCalendar.TabIndex = 34;
			this.buttonClearCalendar.Text = "Очистить";
			this.buttonClearCalendar.UseVisualStyleBackColor = true;
			this.buttonClearCalendar.Click += new System.EventHandler(this.buttonClearCalendar_Click);
			// 
			// buttonApplaySettings
			// 
			this.buttonApplaySettings.Location = new System.Drawing.Point(12, 73);
			this.buttonApplaySettings.Margin = new System.Windows.Forms.Padding(2);
			this.buttonApplaySettings.Name = "buttonApplaySettings";
			this.buttonApplaySettings.Size = new System.Drawing.Size(112, 23);
			this.buttonApplaySettings.TabIndex = 40;
			this.buttonApplaySettings.Text = "Импортировать";
			this.buttonApplaySettings.UseVisualStyleBackColor = true;
			this.buttonApplaySettings.Click += new System.EventHandler(this.buttonApplaySettings_Click);
			// 
			// comboBoxChooseDepartment
			// 
			this.comboBoxChooseDepartment.FormattingEnabled = true;
			this.comboBoxChooseDepartment.Location = new System.Drawing.Point(12, 47);
			this.comboBoxChooseDepartment.Name = "comboBoxChooseDepartment";
			this.comboBoxChooseDepartment.Size = new System.Drawing.Size(193, 21);
			this.comboBoxChooseDepartment.TabIndex = 39;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(9, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(111, 13);
			this.label2.TabIndex = 38;
			this.label2.Text = "Импорт настроек";
			// 
			// EditInRouteCalendar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(593, 515);
			this.Controls.Add(this.groupBoxCalendarControl);
			this.Controls.Add(this.listViewCalendar);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditInRouteCalendar";
			this.Text = "Настройка клендаря";
			this.Load += new System.EventHandler(this.EditInRouteCalendar_Load);
			this.groupBoxCalendarControl.ResumeLayout(false);
			this.groupBoxCalendarControl.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
