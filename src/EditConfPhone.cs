/*
 * On Load, reads the group's number, name, timeout and gateway, using constant defaults when the
 * id is 0, and lists the department's external gateways in the combo box. On Save, it checks that
 * the number is filled in, the timeout parses and a gateway is chosen. It then rejects a number
 * already used in the department before inserting or updating the ConfPttPhones row. The number
 * and timeout boxes accept digits only. A failure during load closes the form, while a failure
 * during save or a duplicate number keeps it open.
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
	/// Creates (PhoneId 0) or edits a PTT group of a department: its number, name, timeout and
	/// external gateway (a ConfPttPhones row).
	/// </summary>
	public class EditConfPhone : Form
	{
		private IContainer components = null;
		private SqlConnection sqlconnect;
		private int DepartId;
		private int PhoneId;
		private DataSet ds_confphone;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private TextBox textBoxNumber;
		private TextBox textBoxName;
		private TextBox textBoxTime;
		private ComboBox comboBoxGw;
		private GroupBox groupBox1;
		private Button buttonSave;
		private Button buttonCancel;

		public EditConfPhone()
		{
			InitializeComponent();
		}

		public EditConfPhone(SqlConnection conn, int departid, int phoneid)
		{
			sqlconnect = conn;
			DepartId = departid;
			PhoneId = phoneid;
			InitializeComponent();
		}

		private void EditConfPhone_Load(object sender, EventArgs e)
		{
			InitConfPhone();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			int time;
			if (textBoxNumber.Text.Length == 0)
			{
				MessageBox.Show("Введите вызывной номер группы");
				return;
			}
			// Only digits reach this point. An empty box, or a value above the int range such as
			// 99999999999, still fails to parse and stops the save.
			if (!int.TryParse(textBoxTime.Text, out time))
			{
				MessageBox.Show("Введите таймаут");
				return;
			}
			if (comboBoxGw.SelectedValue == null)
			{
				MessageBox.Show("Выберите внешний шлюз");
				return;
			}

			try
			{
				// The number must not be taken by another PTT group, a subscriber or a group call
				// number of the department.
				string[] check = {
					"ConfPttPhones WHERE ConfPhoneNumber=@Number AND DepartmentId=@DepartmentId AND Id<>@Id", "Номер PTT группы",
					"Users,RightGroups WHERE RightId=Id AND PhoneNumber=@Number AND DepartmentId=@DepartmentId", "Номер абонента",
					"GroupPhones WHERE PhoneNumber=@Number AND DepartmentId=@DepartmentId", "Номер группового вызова" };
				SqlCommand cmd = new SqlCommand("", sqlconnect);
				cmd.Parameters.AddWithValue("@Number", textBoxNumber.Text);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				cmd.Parameters.AddWithValue("@Id", PhoneId);
				// The array holds pairs of a FROM clause and its label. At i = 0 it checks other
				// PTT groups, skipping this group's own Id; at i = 2 it checks subscribers; at i =
				// 4 it checks group call numbers. The first match names the clash and stops the
				// save.
				for (int i = 0; i < check.Length; i += 2)
				{
					cmd.CommandText = "SELECT COUNT(*) FROM " + check[i];
					// COUNT(*) comes back as an int, so the cast holds.
					if ((int)cmd.ExecuteScalar() > 0)
					{
						MessageBox.Show(check[i + 1] + " '" + textBoxNumber.Text + "' уже существует, введите другой номер");
						return;
					}
				}

				if (PhoneId == 0)
					cmd.CommandText = "INSERT INTO ConfPttPhones (ConfPhoneNumber,DisplayInfo,MaxConfTime,GwId,DepartmentId) " +
						"VALUES(@Number,@DisplayInfo,@MaxConfTime,@GwId,@DepartmentId)";
				else
					cmd.CommandText = "UPDATE ConfPttPhones SET ConfPhoneNumber=@Number,DisplayInfo=@DisplayInfo," +
						"MaxConfTime=@MaxConfTime,GwId=@GwId,DepartmentId=@DepartmentId WHERE Id=@Id";
				// The command keeps @Number, @DepartmentId and @Id from the checks, so only the
				// remaining values are added for the write.
				cmd.Parameters.AddWithValue("@DisplayInfo", textBoxName.Text);
				cmd.Parameters.AddWithValue("@MaxConfTime", time);
				cmd.Parameters.AddWithValue("@GwId", comboBoxGw.SelectedValue);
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

		private void textBoxDigits_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}

		// Pasted text gets past the KeyPress filter: a non-digit clears the box.
		private void textBoxDigits_TextChanged(object sender, EventArgs e)
		{
			// Clearing the text raises TextChanged again. The empty text has no characters, so the
			// second call returns at once.
			TextBox tb = (TextBox)sender;
			foreach (char c in tb.Text)
			{
				if (!char.IsDigit(c))
				{
					tb.Text = "";
					return;
				}
			}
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
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.textBoxNumber = new TextBox();
			this.textBoxName = new TextBox();
			this.textBoxTime = new TextBox();
			this.comboBoxGw = new ComboBox();
			this.groupBox1 = new GroupBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(21, 28);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Вызывной номер группы";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(21, 60);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "Наименование";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(21, 92);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Text = "Таймаут";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(21, 124);
			this.label4.Name = "label4";
			this.label4.TabIndex = 6;
			this.label4.Text = "Внешний шлюз";
			this.textBoxNumber.Location = new Point(194, 25);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new Size(120, 20);
			this.textBoxNumber.TabIndex = 1;
			this.textBoxNumber.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			this.textBoxNumber.TextChanged += new EventHandler(this.textBoxDigits_TextChanged);
			this.textBoxName.Location = new Point(194, 57);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(236, 20);
			this.textBoxName.TabIndex = 3;
			this.textBoxTime.Location = new Point(194, 89);
			this.textBoxTime.Name = "textBoxTime";
			this.textBoxTime.Size = new Size(60, 20);
			this.textBoxTime.TabIndex = 5;
			this.textBoxTime.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			this.textBoxTime.TextChanged += new EventHandler(this.textBoxDigits_TextChanged);
			this.comboBoxGw.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxGw.Location = new Point(194, 121);
			this.comboBoxGw.Name = "comboBoxGw";
			this.comboBoxGw.Size = new Size(236, 21);
			this.comboBoxGw.TabIndex = 7;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxNumber);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBoxName);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBoxTime);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.comboBoxGw);
			this.groupBox1.Location = new Point(20, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(452, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.buttonSave.Location = new Point(108, 187);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			this.buttonCancel.Location = new Point(269, 187);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(493, 224);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditConfPhone";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование PTT группы";
			this.Load += new EventHandler(this.EditConfPhone_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitConfPhone()
		{
			try
			{
				SqlDataAdapter da;
				if (PhoneId == 0)
					da = new SqlDataAdapter("SELECT ConfPhoneNumber='', DisplayInfo='', MaxConfTime=0, GwId=0", sqlconnect);
				else
				{
					da = new SqlDataAdapter("SELECT ConfPhoneNumber, DisplayInfo, MaxConfTime, GwId FROM ConfPttPhones WHERE Id=@Id", sqlconnect);
					da.SelectCommand.Parameters.AddWithValue("@Id", PhoneId);
				}
				ds_confphone = new DataSet();
				da.Fill(ds_confphone, "ConfPttPhones");

				// Only gateways of the same department are offered.
				da = new SqlDataAdapter("SELECT Id, GwName FROM ExtGateways WHERE DepartmentId=@DepartmentId ORDER BY GwName", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@DepartmentId", DepartId);
				da.Fill(ds_confphone, "ExtGateways");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			// Zero rows means that no PTT group has this Id.
			if (ds_confphone.Tables["ConfPttPhones"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдена PTT группа с Id=" + PhoneId.ToString());
				Close();
				return;
			}

			DataRow row = ds_confphone.Tables["ConfPttPhones"].Rows[0];
			textBoxNumber.Text = row["ConfPhoneNumber"].ToString();
			textBoxName.Text = row["DisplayInfo"].ToString();
			textBoxTime.Text = row["MaxConfTime"].ToString();

			// DataSource and ValueMember are set before SelectedValue, so the stored GwId is
			// looked up in the Id column.
			comboBoxGw.DataSource = ds_confphone.Tables["ExtGateways"];
			comboBoxGw.ValueMember = "Id";
			comboBoxGw.DisplayMember = "GwName";
			// A new group (GwId 0) matches no gateway, so one must be chosen before saving.
			comboBoxGw.SelectedValue = row["GwId"];
		}
	}
}
