/*
 * On Load, fills the subscriber list with users of the department's right groups and reads the
 * member's current UserId, which is 0 for a new member. It also puts the PTT group's number into
 * the group box caption. On Save, it inserts a ConfPttRoutes row for the group or changes the
 * UserId of the existing row; the group of an existing row is never changed. A failure during load
 * closes the form, while a failure during save keeps it open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Adds (RouteId 0) or changes a member subscriber of a PTT group (a ConfPttRoutes row).
	/// </summary>
	public class EditCnfPhUser : Form
	{
		private IContainer components = null;
		private SqlConnection sqlconnect;
		private int DepartId;
		private int PhoneId;
		private int RouteId;
		private DataSet ds_cnfphuser;
		private Label label1;
		private ComboBox comboBoxUser;
		private GroupBox groupBox1;
		private Button buttonSave;
		private Button buttonCancel;

		public EditCnfPhUser()
		{
			InitializeComponent();
		}

		public EditCnfPhUser(SqlConnection conn, int departid, int phoneid, int routeid)
		{
			sqlconnect = conn;
			DepartId = departid;
			PhoneId = phoneid;
			RouteId = routeid;
			InitializeComponent();
		}

		private void EditCnfPhUser_Load(object sender, EventArgs e)
		{
			InitCnfPhUser();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// SelectedValue is null while no list entry is selected, which holds for a new member
			// until one is picked.
			if (comboBoxUser.SelectedValue == null)
			{
				MessageBox.Show("Выберите абонента");
				return;
			}

			try
			{
				SqlCommand cmd = new SqlCommand("", sqlconnect);
				if (RouteId == 0)
					cmd.CommandText = "INSERT INTO ConfPttRoutes (PhoneId,UserId) VALUES(@PhoneId,@UserId)";
				else
					cmd.CommandText = "UPDATE ConfPttRoutes SET UserId=@UserId WHERE Id=@Id";
				cmd.Parameters.AddWithValue("@PhoneId", PhoneId);
				cmd.Parameters.AddWithValue("@UserId", comboBoxUser.SelectedValue);
				cmd.Parameters.AddWithValue("@Id", RouteId);
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.comboBoxUser = new ComboBox();
			this.groupBox1 = new GroupBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(21, 28);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Абонент";
			this.comboBoxUser.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxUser.Location = new Point(120, 25);
			this.comboBoxUser.Name = "comboBoxUser";
			this.comboBoxUser.Size = new Size(236, 21);
			this.comboBoxUser.TabIndex = 1;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.comboBoxUser);
			this.groupBox1.Location = new Point(20, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(380, 62);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.buttonSave.Location = new Point(60, 89);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			this.buttonCancel.Location = new Point(248, 89);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(420, 126);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditCnfPhUser";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование абонента PTT группы";
			this.Load += new EventHandler(this.EditCnfPhUser_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitCnfPhUser()
		{
			try
			{
				// Lists each user once, leaving out UserId 0, labelled as the phone number
				// followed by the name in brackets. Only right groups of the department are
				// included.
				SqlDataAdapter da = new SqlDataAdapter("SELECT DISTINCT UserId, (PhoneNumber+' ('+Name+')') AS Abonent FROM Users, RightGroups WHERE UserId<>0 AND RightGroups.Id=Users.RightId AND Users.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=@DepartmentId) ORDER BY Abonent", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@DepartmentId", DepartId);
				ds_cnfphuser = new DataSet();
				da.Fill(ds_cnfphuser, "Users");

				// For a new member the constant query gives one row with UserId 0, so the
				// single-row check below also passes.
				if (RouteId == 0)
					da = new SqlDataAdapter("SELECT UserId=0", sqlconnect);
				else
				{
					da = new SqlDataAdapter("SELECT UserId FROM ConfPttRoutes WHERE Id=@Id", sqlconnect);
					da.SelectCommand.Parameters.AddWithValue("@Id", RouteId);
				}
				da.Fill(ds_cnfphuser, "ConfPttRoutes");

				// A missing group makes ExecuteScalar return null and the dialog close here.
				SqlCommand cmd = new SqlCommand("SELECT ConfPhoneNumber FROM ConfPttPhones WHERE Id=@Id", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", PhoneId);
				groupBox1.Text = "Номер PTT группы '" + cmd.ExecuteScalar().ToString() + "' ";
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			// Zero rows means the route Id is not in ConfPttRoutes.
			if (ds_cnfphuser.Tables["ConfPttRoutes"].Rows.Count != 1)
			{
				MessageBox.Show("Не найден абонент PTT группы с Id=" + RouteId.ToString());
				Close();
				return;
			}

			// ValueMember is set before SelectedValue, so the stored UserId is matched against the
			// UserId column.
			comboBoxUser.DataSource = ds_cnfphuser.Tables["Users"];
			comboBoxUser.ValueMember = "UserId";
			comboBoxUser.DisplayMember = "Abonent";
			// A new member (UserId 0) matches no entry, so a subscriber must be chosen.
			comboBoxUser.SelectedValue = ds_cnfphuser.Tables["ConfPttRoutes"].Rows[0]["UserId"];
		}
	}
}
