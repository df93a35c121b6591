/*
 * A Windows Forms dialog that creates or edits one row of the Routes table through a SqlConnection
 * passed in by the caller. On load, InitRoute reads the route, or a blank default row when the
 * route id is 0, together with the RequestRoutes lookup into one DataSet and fills the controls. A
 * department id of 0 or less makes the form read-only. Save rejects a prefix already used by
 * another route of this department or of department -1. It then packs sixteen checkboxes into an
 * integer mask, inserts or updates the row, and increments the routes counter in the events table,
 * setting DialogResult.OK only if every step succeeded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	public class EditRoute : Form
	{
		private System.ComponentModel.IContainer components = null;

		System.Data.SqlClient.SqlConnection sqlconnect;
		/// <summary>
		/// Zero means a new route: InitRoute loads blank defaults and save issues INSERT instead of
		/// UPDATE.
		/// </summary>
		private int RouteId; 
		/// <summary>
		/// Checked with -1 for prefix clashes and stored on inserted rows; 0 or less disables
		/// editing.
		/// </summary>
		private int DepartId;

		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private TextBox textBoxPref;
		private CheckBox checkBoxCutPref;
		private ComboBox comboBoxRequest;
		private TextBox textBoxReplPref;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		/// <summary>
		/// Box i stands for bit i of the Mask column.
		/// </summary>
		private CheckBox[] checkBox;
		private Button buttonCancel;
		private Button buttonSave;
		private ComboBox comboBoxRouteLen;

		public EditRoute() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeMyComponent must follow InitializeComponent, because it places the checkboxes
		/// inside groupBox2 using that box's width.
		/// </summary>
		public EditRoute(System.Data.SqlClient.SqlConnection conn, int departid, int routeid)
		{
			sqlconnect = conn;
			RouteId = routeid;
			DepartId = departid;
			
			InitializeComponent();
			
			InitializeMyComponent();
		}

		private DataSet ds_route;
		private DataRow row_route;
		
		private void EditRoute_Load(object sender, EventArgs e)
		{
			InitRoute();
		}


		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (comboBoxRequest.SelectedValue == null)
			{
				MessageBox.Show("Выберите тип вызова");
				return;
			}

			// проверка на существующий префикс
			try
			{
				// Excluding the route's own Id lets an edited route keep its current prefix.
				SqlCommand sqCheck = new SqlCommand("SELECT COUNT(*) FROM Routes WHERE Prefix=@Prefix AND Id<>" + RouteId.ToString() + " AND (DepartmentId=-1 OR DepartmentId=" + DepartId.ToString() + ")", sqlconnect);
				sqCheck.Parameters.AddWithValue("@Prefix", textBoxPref.Text);
                if ((int)sqCheck.ExecuteScalar() > 0)
				{
					MessageBox.Show("маршрут с префиксом '" + textBoxPref.Text + "' уже существует, введите другой префикс");
					return;
				}
			}
			catch (Exception se)
			{
				MessageBox.Show(se.ToString());
				return;
			}

			// формирование маски доступа
			try
			{
				int lMask = 0;
				// Walks from bit 15 down, shifting before OR-ing, so box 0 lands in the lowest
				// bit; only boxes 0 and 2 checked gives binary 101 = 5.
				for (int i = 15; i >= 0; i--)
				{
					lMask <<= 1;
					if (checkBox[i].Checked)
						lMask |= 1;
				}

				SqlCommand sq = new SqlCommand("", sqlconnect);
				
				if (RouteId == 0)
					sq.CommandText = "INSERT INTO Routes (Prefix,Length,CutPref,Mask,DepartmentId,RequestId,ReplacePref) " +
						"VALUES(@Prefix," + comboBoxRouteLen.SelectedIndex.ToString() + "," + (checkBoxCutPref.Checked ? "1" : "0") + "," +
							lMask.ToString() + "," + DepartId.ToString() + "," + comboBoxRequest.SelectedValue.ToString() + ",@ReplacePref)";
				else
					sq.CommandText = "UPDATE Routes SET Prefix=@Prefix,Length=" + comboBoxRouteLen.SelectedIndex.ToString() + ",CutPref="
						+ (checkBoxCutPref.Checked ? "1" : "0") + ",Mask=" + lMask.ToString() + ",RequestId="
						+ comboBoxRequest.SelectedValue.ToString() + ",ReplacePref=@ReplacePref WHERE Id="
						+ RouteId.ToString();
				sq.Parameters.AddWithValue("@Prefix", textBoxPref.Text);
				sq.Parameters.AddWithValue("@ReplacePref", textBoxReplPref.Text);
				sq.ExecuteNonQuery();


				// оповещение внешних источников 
				// о том, что данные изменены
				sq.Parameters.Clear();
				// Reached only after the route write succeeded, since any exception jumps to the
				// catch block first.
				sq.CommandText = "UPDATE events SET routes=routes+1";
				sq.ExecuteNonQuery();
			}
			catch (Exception se)
			{
				MessageBox.Show(se.ToString());
				return;
			}
			
			// OK is returned only when the check and both statements completed.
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
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.textBoxPref = new TextBox();
			this.checkBoxCutPref = new CheckBox();
			this.comboBoxRequest = new ComboBox();
			this.textBoxReplPref = new TextBox();
			this.groupBox2 = new GroupBox();
			this.groupBox1 = new GroupBox();
			this.comboBoxRouteLen = new ComboBox();
			this.buttonCancel = new Button();
			this.buttonSave = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(21, 28);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(53, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Префикс";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(21, 60);
			this.label2.Margin = new Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(150, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Длина  ожидаемого номера";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(21, 93);
			this.label3.Margin = new Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(102, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Отрезать префикс";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(21, 126);
			this.label4.Margin = new Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new Size(70, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Тип  вызова";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(21, 158);
			this.label5.Margin = new Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(127, 13);
			this.label5.TabIndex = 4;
			this.label5.Text = "Добавляемый префикс";
			// 
			// textBoxPref
			// 
			this.textBoxPref.Location = new Point(194, 25);
			this.textBoxPref.Margin = new Padding(2);
			this.textBoxPref.Name = "textBoxPref";
			this.textBoxPref.Size = new Size(91, 20);
			this.textBoxPref.TabIndex = 5;
			// 
			// checkBoxCutPref
			// 
			this.checkBoxCutPref.AutoSize = true;
			this.checkBoxCutPref.Location = new Point(194, 93);
			this.checkBoxCutPref.Margin = new Padding(2);
			this.checkBoxCutPref.Name = "checkBoxCutPref";
			this.checkBoxCutPref.Size = new Size(15, 14);
			this.checkBoxCutPref.TabIndex = 7;
			this.checkBoxCutPref.UseVisualStyleBackColor = true;
			// 
			// comboBoxRequest
			// 
			this.comboBoxRequest.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxRequest.FormattingEnabled = true;
			this.comboBoxRequest.Location = new Point(194, 124);
			this.comboBoxRequest.Margin = new Padding(2);
			this.comboBoxRequest.Name = "comboBoxRequest";
			this.comboBoxRequest.Size = new Size(236, 21);
			this.comboBoxRequest.TabIndex = 8;
			// 
			// textBoxReplPref
			// 
			this.textBoxReplPref.Location = new Point(194, 155);
			this.textBoxReplPref.Margin = new Padding(2);
			this.textBoxReplPref.Name = "textBoxReplPref";
			this.textBoxReplPref.Size = new Size(91, 20);
			this.textBoxReplPref.TabIndex = 9;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new Point(23, 189);
			this.groupBox2.Margin = new Padding(2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new Padding(2);
			this.groupBox2.Size = new Size(406, 46);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Маска доступа";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxRouteLen);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.textBoxReplPref);
			this.groupBox1.Controls.Add(this.comboBoxRequest);
			this.groupBox1.Controls.Add(this.checkBoxCutPref);
			this.groupBox1.Controls.Add(this.textBoxPref);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new Point(20, 13);
			this.groupBox1.Margin = new Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new Padding(2);
			this.groupBox1.Size = new Size(452, 258);
			this.groupBox1.TabIndex = 24;
			this.groupBox1.TabStop = false;
			// 
			// comboBoxRouteLen
			// 
			this.comboBoxRouteLen.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxRouteLen.FormattingEnabled = true;
			this.comboBoxRouteLen.Location = new Point(194, 57);
			this.comboBoxRouteLen.Name = "comboBoxRouteLen";
			this.comboBoxRouteLen.Size = new Size(91, 21);
			this.comboBoxRouteLen.TabIndex = 24;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(269, 285);
			this.buttonCancel.Margin = new Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 26;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new Point(108, 285);
			this.buttonSave.Margin = new Padding(2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 25;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// EditRoute
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(493, 322);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditRoute";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование маршрута";
			this.Load += new EventHandler(this.EditRoute_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitializeMyComponent()
		{
			checkBox = new CheckBox[16];
			for (int n = 0; n < 16; n++)
			{
				checkBox[n] = new CheckBox();
				checkBox[n].AutoSize = true;
				// groupBox2 is 406 wide, so box 0 sits at x = 203 + 168 = 371 and each next box 24
				// pixels left, box 15 at 11, putting the highest bit leftmost.
				checkBox[n].Location = new Point(groupBox2.Size.Width / 2 + 168 - n * 24, 25);
				checkBox[n].Name = "checkBox" + n.ToString();
				checkBox[n].Size = new Size(18, 17);
				checkBox[n].TabIndex = n;
				checkBox[n].UseVisualStyleBackColor = true;
				groupBox2.Controls.Add(checkBox[n]);
			}
		}
		
		private void InitRoute()
		{
			try
			{
				SqlDataAdapter da;

				// CutPref is cast to bit so the later bool cast of this template row succeeds like
				// a real one.
				if (RouteId == 0)
					da = new SqlDataAdapter("SELECT Prefix='', Length=0, CutPref=CAST(0 AS bit), Mask=0, RequestId=0, ReplacePref=''", sqlconnect);
				else
					da = new SqlDataAdapter("SELECT Prefix, Length, CutPref, Mask, RequestId, ReplacePref FROM Routes WHERE Id="
						+ RouteId.ToString() + " AND DepartmentId=" + DepartId.ToString(), sqlconnect);

				ds_route = new DataSet();
				da.Fill(ds_route, "Routes");

				da = new SqlDataAdapter("SELECT Id, Description FROM RequestRoutes", sqlconnect);
				da.Fill(ds_route, "RequestRoutes");

				// изменять только маршруты отдела
				if (DepartId <= 0)
				{
					groupBox1.Text = "Нередактируемый маршрут";
					textBoxPref.Enabled = false;
					comboBoxRouteLen.Enabled = false;
					textBoxReplPref.Enabled = false;
					checkBoxCutPref.Enabled = false;
					comboBoxRequest.Enabled = false;
					buttonSave.Enabled = false;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}
			
			// Zero or several rows both close the dialog without filling the controls.
			if (ds_route.Tables["Routes"].Rows.Count != 1) 
			{
				MessageBox.Show("Не найдены данные маршрута");
				Close();
				return;
			}

			row_route = ds_route.Tables["Routes"].Rows[0];

			textBoxPref.Text = row_route["Prefix"].ToString();
			textBoxReplPref.Text = row_route["ReplacePref"].ToString();
			checkBoxCutPref.Checked = (bool)row_route["CutPref"];

			comboBoxRouteLen.Items.Add("Любая");
			for (int r = 1; r < 32; r++)
				comboBoxRouteLen.Items.Add(r.ToString());
			// Length indexes the 32 items, so it must lie between 0 and 31.
			comboBoxRouteLen.SelectedIndex = (int)row_route["Length"];

			comboBoxRequest.Items.Clear();
			comboBoxRequest.DataSource = ds_route.Tables["RequestRoutes"];
			comboBoxRequest.ValueMember = "Id";
			comboBoxRequest.DisplayMember = "Description";
			// Set after ValueMember so the stored RequestId is matched against the Id column.
			comboBoxRequest.SelectedValue = row_route["RequestId"];

			int lMask = (int)row_route["Mask"];
			// Reverses the packing in save: bit i sets box i, shifting right each step.
			for (int i = 0; i < 16; i++)
			{
				checkBox[i].Checked = (lMask & 0x01) != 0;
				lMask >>= 1;
			}
		}
	}
}
