/*
 * A modal dialog that creates or edits one internal route of department DepartId. Load fills
 * ds_introute with the route, or blank defaults when RouteId is 0, and with the department's
 * gateways for the combo box. Save rejects a prefix already routed in the department, then inserts
 * or updates. Database errors are shown; after a failed save the form stays open, after a failed
 * load it closes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Edits an internal route (IntRoutes) of a department: a prefix sent to one of the
	/// department's internal gateways.
	/// </summary>
	public class EditIntRoute : Form
	{
		private System.ComponentModel.IContainer components = null;

		private SqlConnection sqlconnect;
		private int DepartId;
		private int RouteId;
		private DataSet ds_introute;
		private DataRow row_introute;

		private GroupBox groupBox1;
		private Label label1, label2, label3;
		private TextBox textBoxPref, textBoxRepl;
		private ComboBox comboBoxGw;
		private Button buttonSave, buttonCancel;

		public EditIntRoute()
		{
			InitializeComponent();
		}

		/// <summary>
		/// RouteId 0 means a new route. conn must already be open; the form neither opens nor
		/// closes it.
		/// </summary>
		public EditIntRoute(SqlConnection conn, int departid, int routeid)
		{
			sqlconnect = conn;
			DepartId = departid;
			RouteId = routeid;

			InitializeComponent();
		}

		private void EditIntRoute_Load(object sender, EventArgs e)
		{
			InitIntRoute();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (textBoxPref.Text.Length == 0)
			{
				MessageBox.Show("Введите префикс");
				return;
			}
			if (comboBoxGw.SelectedValue == null)
			{
				MessageBox.Show("Выберите шлюз");
				return;
			}

			try
			{
				// The prefix must be unique inside the department only; Id<>@Id lets an edited
				// route keep its own prefix. All parameters for the later write are added up front
				// and go unused in this count.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM IntRoutes WHERE Prefix=@Prefix AND DepartmentId=@DepartmentId AND Id<>@Id", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", RouteId);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				cmd.Parameters.AddWithValue("@Prefix", textBoxPref.Text);
				cmd.Parameters.AddWithValue("@GwId", comboBoxGw.SelectedValue);
				cmd.Parameters.AddWithValue("@ReplacePrefix", textBoxRepl.Text);
				if ((int)cmd.ExecuteScalar() > 0)
				{
					MessageBox.Show("Маршрут с префиксом '" + textBoxPref.Text + "' уже существует, введите другой префикс");
					return;
				}

				// Both statements write DepartmentId, so an update also pins the route to
				// DepartId.
				if (RouteId == 0)
					cmd.CommandText = "INSERT INTO IntRoutes (Prefix,GwId,ReplacePrefix,DepartmentId) VALUES(@Prefix,@GwId,@ReplacePrefix,@DepartmentId)";
				else
					cmd.CommandText = "UPDATE IntRoutes SET Prefix=@Prefix,GwId=@GwId,ReplacePrefix=@ReplacePrefix,DepartmentId=@DepartmentId WHERE Id=@Id";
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
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.textBoxPref = new TextBox();
			this.comboBoxGw = new ComboBox();
			this.textBoxRepl = new TextBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1, label2, label3
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 28);
			this.label1.Text = "Префикс";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 58);
			this.label2.Text = "Внутренний шлюз";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 88);
			this.label3.Text = "Замена префикса";
			// 
			// textBoxPref
			// 
			this.textBoxPref.Location = new Point(150, 25);
			this.textBoxPref.Size = new Size(120, 20);
			this.textBoxPref.TabIndex = 0;
			// 
			// comboBoxGw
			// 
			this.comboBoxGw.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxGw.Location = new Point(150, 55);
			this.comboBoxGw.Size = new Size(200, 21);
			this.comboBoxGw.TabIndex = 1;
			// 
			// textBoxRepl
			// 
			this.textBoxRepl.Location = new Point(150, 85);
			this.textBoxRepl.Size = new Size(120, 20);
			this.textBoxRepl.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.textBoxPref, this.comboBoxGw, this.textBoxRepl });
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(370, 122);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new Point(60, 147);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(222, 147);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// EditIntRoute
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(394, 183);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditIntRoute";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование внутреннего маршрута";
			this.Load += new EventHandler(this.EditIntRoute_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitIntRoute()
		{
			try
			{
				// An existing route is read only when it belongs to DepartId. A route of another
				// department yields no row, and the not-found branch closes the form.
				SqlCommand cmd = new SqlCommand(RouteId == 0
					? "SELECT Prefix='', GwId=0, ReplacePrefix=''"
					: "SELECT Prefix, GwId, ReplacePrefix FROM IntRoutes WHERE Id=@Id AND DepartmentId=@DepartmentId", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", RouteId);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				ds_introute = new DataSet();
				da.Fill(ds_introute, "IntRoutes");

				// Gateways belong to a department through their rights group, so the list is
				// filtered the same way EditIntGateways loads one, and sorted by name.
				cmd.CommandText = "SELECT Id, GwName FROM IntGateways WHERE RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=@DepartmentId) ORDER BY GwName";
				da.Fill(ds_introute, "IntGateways");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			if (ds_introute.Tables["IntRoutes"].Rows.Count != 1)
			{
				MessageBox.Show("Не найден внутренний маршрут с Id=" + RouteId.ToString());
				Close();
				return;
			}

			row_introute = ds_introute.Tables["IntRoutes"].Rows[0];
			textBoxPref.Text = row_introute["Prefix"].ToString();
			textBoxRepl.Text = row_introute["ReplacePrefix"].ToString();

			comboBoxGw.DataSource = ds_introute.Tables["IntGateways"];
			comboBoxGw.ValueMember = "Id";
			comboBoxGw.DisplayMember = "GwName";
			// SelectedValue is set after binding so that the route's saved gateway is picked from
			// the loaded list.
			comboBoxGw.SelectedValue = row_introute["GwId"];
		}
	}
}
