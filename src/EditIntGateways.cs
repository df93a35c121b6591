/*
 * A modal dialog that creates or edits one internal gateway row. Load runs InitIntGw, which reads
 * the gateway, or a row of defaults when GwId is 0, into ds_intgw along with the codec classes and
 * the department's rights groups, then fills the controls. Save checks the required fields,
 * refuses a name or login already in use, and then inserts or updates. It does all of this through
 * one SqlCommand whose parameters accumulate across its three statements. Database errors are
 * shown in full.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Edits an internal gateway (IntGateways). It belongs to the department only through its
	/// rights group (RightId).
	/// </summary>
	public class EditIntGateways : Form
	{
		private System.ComponentModel.IContainer components = null;

		private SqlConnection sqlconnect;
		/// <summary>
		/// DepartId only limits which gateway and rights groups InitIntGw may load; the saved row
		/// carries the department through RightId alone.
		/// </summary>
		private int DepartId;
		/// <summary>
		/// GwId 0 means a new gateway: InitIntGw loads defaults and Save inserts instead of
		/// updating.
		/// </summary>
		private int GwId;
		private DataSet ds_intgw;
		private DataRow row_intgw;

		private GroupBox groupBox1;
		private Label label1, label2, label3, label4, label5, label6, label7, label8, label9, label10;
		private TextBox textBoxName, textBoxDns, textBoxPort, textBoxLogin, textBoxPass, textBoxJitt;
		private ComboBox comboBoxProto, comboBoxCodec, comboBoxRights;
		private CheckBox checkBoxFast, checkBoxNoNat;
		private Button buttonSave, buttonCancel;

		public EditIntGateways()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The caller owns conn and must pass it open: the form never opens or closes it, and
		/// ExecuteScalar needs it open.
		/// </summary>
		public EditIntGateways(SqlConnection conn, int departid, int gwid)
		{
			sqlconnect = conn;
			DepartId = departid;
			GwId = gwid;

			InitializeComponent();
		}

		private void EditIntGateways_Load(object sender, EventArgs e)
		{
			InitIntGw();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (textBoxName.Text.Length == 0)
			{
				MessageBox.Show("Введите имя шлюза");
				return;
			}
			if (comboBoxCodec.SelectedValue == null)
			{
				MessageBox.Show("Выберите класс кодеков");
				return;
			}
			if (comboBoxRights.SelectedValue == null)
			{
				MessageBox.Show("Выберите права доступа");
				return;
			}
			// TryParse leaves 0 on empty or unparsable text, so a blank port or jitter buffer is
			// saved as 0.
			int port, jitt;
			int.TryParse(textBoxPort.Text, out port);
			int.TryParse(textBoxJitt.Text, out jitt);

			try
			{
				// Names are unique over all internal gateways: CDR and InPhones name a gateway
				// without its department.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM IntGateways WHERE GwName=@GwName AND Id<>@Id", sqlconnect);
				// These parameters stay on cmd while CommandText changes, so @Id, @GwName and
				// @Login serve both checks and the final INSERT or UPDATE alike.
				cmd.Parameters.AddWithValue("@Id", GwId);
				cmd.Parameters.AddWithValue("@GwName", textBoxName.Text);
				cmd.Parameters.AddWithValue("@Login", textBoxLogin.Text);
				if ((int)cmd.ExecuteScalar() > 0)
				{
					MessageBox.Show("Шлюз с именем '" + textBoxName.Text + "' уже существует, введите другое имя");
					return;
				}
				// Gateway and subscriber logins share one namespace (EditUser checks both).
				if (textBoxLogin.Text.Length > 0)
				{
					// Sums matches in both tables: a login held by one user and by no other
					// gateway gives 1+0=1, which blocks the save. When editing, Id<>@Id keeps the
					// gateway's own login from counting.
					cmd.CommandText = "SELECT (SELECT COUNT(*) FROM Users WHERE Login=@Login)+(SELECT COUNT(*) FROM IntGateways WHERE Login=@Login AND Id<>@Id)";
					if ((int)cmd.ExecuteScalar() > 0)
					{
						MessageBox.Show("Логин '" + textBoxLogin.Text + "' уже существует, введите другой логин");
						return;
					}
				}

				if (GwId == 0)
					cmd.CommandText = "INSERT INTO IntGateways (GwName,Dns,ipPort,Login,Password,CodecClassId,Proto,fastStart,NoNatProxy,MinJittBuf,RightId) " +
						"VALUES(@GwName,@Dns,@ipPort,@Login,@Password,@CodecClassId,@Proto,@fastStart,@NoNatProxy,@MinJittBuf,@RightId)";
				else
					cmd.CommandText = "UPDATE IntGateways SET GwName=@GwName,Dns=@Dns,ipPort=@ipPort,Login=@Login,Password=@Password,CodecClassId=@CodecClassId," +
						"Proto=@Proto,fastStart=@fastStart,NoNatProxy=@NoNatProxy,MinJittBuf=@MinJittBuf,RightId=@RightId WHERE Id=@Id";
				cmd.Parameters.AddWithValue("@Dns", textBoxDns.Text);
				cmd.Parameters.AddWithValue("@ipPort", port);
				cmd.Parameters.AddWithValue("@Password", textBoxPass.Text);
				cmd.Parameters.AddWithValue("@CodecClassId", comboBoxCodec.SelectedValue);
				// Proto is stored inverted from the list index: SIP (index 0) is saved as 1 and
				// H323 (index 1) as 0, the reverse of the mapping in InitIntGw.
				cmd.Parameters.AddWithValue("@Proto", comboBoxProto.SelectedIndex == 0 ? 1 : 0);
				cmd.Parameters.AddWithValue("@fastStart", checkBoxFast.Checked ? 1 : 0);
				cmd.Parameters.AddWithValue("@NoNatProxy", checkBoxNoNat.Checked);
				cmd.Parameters.AddWithValue("@MinJittBuf", jitt);
				cmd.Parameters.AddWithValue("@RightId", comboBoxRights.SelectedValue);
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

		/// <summary>
		/// Drops any typed character that is neither a digit nor a control key, so Backspace still
		/// works; shared by the port and jitter-buffer boxes.
		/// </summary>
		private void textBoxDigits_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}

		private void comboBoxProto_SelectedIndexChanged(object sender, EventArgs e)
		{
			// FastStart applies only to H323 (index 1). This also runs when InitIntGw sets
			// SelectedIndex, so the checkbox starts in the matching state.
			checkBoxFast.Enabled = comboBoxProto.SelectedIndex == 1;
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
			this.label4 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.label7 = new Label();
			this.label8 = new Label();
			this.label9 = new Label();
			this.label10 = new Label();
			this.textBoxName = new TextBox();
			this.textBoxDns = new TextBox();
			this.textBoxPort = new TextBox();
			this.textBoxLogin = new TextBox();
			this.textBoxPass = new TextBox();
			this.comboBoxProto = new ComboBox();
			this.checkBoxFast = new CheckBox();
			this.checkBoxNoNat = new CheckBox();
			this.textBoxJitt = new TextBox();
			this.comboBoxCodec = new ComboBox();
			this.comboBoxRights = new ComboBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labels
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 25);
			this.label1.Text = "Имя шлюза";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 52);
			this.label2.Text = "DNS / IP-адрес";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 79);
			this.label3.Text = "Порт";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(16, 106);
			this.label4.Text = "Логин";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(16, 133);
			this.label5.Text = "Пароль";
			this.label6.AutoSize = true;
			this.label6.Location = new Point(16, 160);
			this.label6.Text = "Протокол";
			this.label7.AutoSize = true;
			this.label7.Location = new Point(16, 187);
			this.label7.Text = "Не использовать NAT-прокси";
			this.label8.AutoSize = true;
			this.label8.Location = new Point(16, 214);
			this.label8.Text = "Минимальный джиттер-буфер";
			this.label9.AutoSize = true;
			this.label9.Location = new Point(16, 241);
			this.label9.Text = "Класс кодеков";
			this.label10.AutoSize = true;
			this.label10.Location = new Point(16, 268);
			this.label10.Text = "Права доступа";
			// 
			// fields
			// 
			this.textBoxName.Location = new Point(190, 22);
			this.textBoxName.Size = new Size(200, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxDns.Location = new Point(190, 49);
			this.textBoxDns.Size = new Size(200, 20);
			this.textBoxDns.TabIndex = 1;
			this.textBoxPort.Location = new Point(190, 76);
			this.textBoxPort.Size = new Size(60, 20);
			this.textBoxPort.TabIndex = 2;
			this.textBoxPort.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			this.textBoxLogin.Location = new Point(190, 103);
			this.textBoxLogin.Size = new Size(120, 20);
			this.textBoxLogin.TabIndex = 3;
			this.textBoxPass.Location = new Point(190, 130);
			this.textBoxPass.Size = new Size(120, 20);
			this.textBoxPass.TabIndex = 4;
			this.comboBoxProto.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxProto.Items.AddRange(new object[] { "SIP", "H323" });
			this.comboBoxProto.Location = new Point(190, 157);
			this.comboBoxProto.Size = new Size(80, 21);
			this.comboBoxProto.TabIndex = 5;
			this.comboBoxProto.SelectedIndexChanged += new EventHandler(this.comboBoxProto_SelectedIndexChanged);
			this.checkBoxFast.AutoSize = true;
			this.checkBoxFast.Location = new Point(285, 159);
			this.checkBoxFast.TabIndex = 6;
			this.checkBoxFast.Text = "FastStart";
			this.checkBoxFast.UseVisualStyleBackColor = true;
			this.checkBoxNoNat.AutoSize = true;
			this.checkBoxNoNat.Location = new Point(190, 187);
			this.checkBoxNoNat.Size = new Size(15, 14);
			this.checkBoxNoNat.TabIndex = 7;
			this.checkBoxNoNat.UseVisualStyleBackColor = true;
			this.textBoxJitt.Location = new Point(190, 211);
			this.textBoxJitt.Size = new Size(60, 20);
			this.textBoxJitt.TabIndex = 8;
			this.textBoxJitt.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			this.comboBoxCodec.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxCodec.Location = new Point(190, 238);
			this.comboBoxCodec.Size = new Size(200, 21);
			this.comboBoxCodec.TabIndex = 9;
			this.comboBoxRights.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxRights.Location = new Point(190, 265);
			this.comboBoxRights.Size = new Size(200, 21);
			this.comboBoxRights.TabIndex = 10;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.label4, this.label5,
				this.label6, this.label7, this.label8, this.label9, this.label10, this.textBoxName, this.textBoxDns, this.textBoxPort,
				this.textBoxLogin, this.textBoxPass, this.comboBoxProto, this.checkBoxFast, this.checkBoxNoNat, this.textBoxJitt,
				this.comboBoxCodec, this.comboBoxRights });
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(410, 300);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new Point(80, 325);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(242, 325);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// EditIntGateways
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(434, 361);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditIntGateways";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование внутреннего шлюза";
			this.Load += new EventHandler(this.EditIntGateways_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitIntGw()
		{
			try
			{
				// A new gateway gets a one-row literal SELECT of defaults (SIP, port 5060), so the
				// same code fills the controls. An existing gateway is read only if its rights
				// group belongs to DepartId. Otherwise no row comes back and the not-found branch
				// closes the form.
				SqlCommand cmd = new SqlCommand(GwId == 0
					? "SELECT GwName='', Dns='', ipPort=5060, Login='', Password='', CodecClassId=0, Proto=1, fastStart=0, NoNatProxy=CAST(0 AS bit), MinJittBuf=0, RightId=0"
					: "SELECT GwName, Dns, ipPort, Login, Password, CodecClassId, Proto, fastStart, NoNatProxy, MinJittBuf, RightId FROM IntGateways " +
						"WHERE Id=@Id AND RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=@DepartmentId)", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", GwId);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				// The adapter keeps cmd as its SelectCommand, so changing CommandText below reuses
				// it, with its parameters, for the next two tables.
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				ds_intgw = new DataSet();
				da.Fill(ds_intgw, "IntGateways");

				cmd.CommandText = "SELECT Id, ClassName FROM CodecClass";
				da.Fill(ds_intgw, "CodecClass");

				// Only this department's rights groups are offered, which is what ties a saved
				// gateway to the department.
				cmd.CommandText = "SELECT Id, Description FROM RightGroups WHERE DepartmentId=@DepartmentId";
				da.Fill(ds_intgw, "RightGroups");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			if (ds_intgw.Tables["IntGateways"].Rows.Count != 1)
			{
				MessageBox.Show("Не найден шлюз с Id=" + GwId.ToString());
				Close();
				return;
			}

			row_intgw = ds_intgw.Tables["IntGateways"].Rows[0];
			textBoxName.Text = row_intgw["GwName"].ToString();
			textBoxDns.Text = row_intgw["Dns"].ToString();
			textBoxPort.Text = row_intgw["ipPort"].ToString();
			textBoxLogin.Text = row_intgw["Login"].ToString();
			textBoxPass.Text = row_intgw["Password"].ToString();
			textBoxJitt.Text = row_intgw["MinJittBuf"].ToString();
			checkBoxFast.Checked = (int)row_intgw["fastStart"] == 1;
			comboBoxProto.SelectedIndex = (int)row_intgw["Proto"] == 1 ? 0 : 1;
			checkBoxNoNat.Checked = !row_intgw.IsNull("NoNatProxy") && Convert.ToBoolean(row_intgw["NoNatProxy"]);

			comboBoxCodec.DataSource = ds_intgw.Tables["CodecClass"];
			comboBoxCodec.ValueMember = "Id";
			comboBoxCodec.DisplayMember = "ClassName";
			comboBoxCodec.SelectedValue = row_intgw["CodecClassId"];

			comboBoxRights.DataSource = ds_intgw.Tables["RightGroups"];
			comboBoxRights.ValueMember = "Id";
			comboBoxRights.DisplayMember = "Description";
			comboBoxRights.SelectedValue = row_intgw["RightId"];
		}
	}
}
