/*
 * Edits one external gateway of a department, or creates one when the gateway id is 0. On Load,
 * InitExtGateway fills a DataSet with three tables: the gateway row (or a row of defaults), the
 * codec classes and the ANI transformations for the department. It copies the gateway row into the
 * controls and binds both lists. On save, the form checks the inputs and that the name is unique
 * in the department, then runs an INSERT or UPDATE on the caller's connection. The load has to run
 * first, because saving a SIP gateway reads fastStart back from the loaded row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Creates (gwid 0) or edits an external gateway (ExtGateways) of one department.
	/// </summary>
	public class EditExtGateway : Form
	{
		private System.ComponentModel.IContainer components = null;
		private SqlConnection sqlconnect;
		/// <summary>
		/// The department that a new gateway goes into; the name uniqueness check is limited to it.
		/// </summary>
		private int DepartId;
		/// <summary>
		/// 0 means create mode; any other value is the ExtGateways.Id to edit.
		/// </summary>
		private int GwId;
		private DataSet ds_extgw;
		/// <summary>
		/// The row shown in the form; the save reads its fastStart column again.
		/// </summary>
		private DataRow row_extgw;

		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private Label label7;
		private TextBox textBoxName;
		private TextBox textBoxDns;
		private TextBox textBoxPort;
		private ComboBox comboBoxProto;
		private ComboBox comboBoxCodec;
		private TextBox textBoxJittBuf;
		private ComboBox comboBoxAni;
		private CheckBox checkBoxNoNat;
		private Button buttonSave;
		private Button buttonCancel;

		/// <summary>
		/// Leaves the connection null and GwId 0, so the form starts in create mode.
		/// </summary>
		public EditExtGateway()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The fields are set before the Load event runs, because InitExtGateway uses them.
		/// </summary>
		public EditExtGateway(SqlConnection conn, int departid, int gwid)
		{
			sqlconnect = conn;
			DepartId = departid;
			GwId = gwid;
			InitializeComponent();
		}

		private void EditExtGateway_Load(object sender, EventArgs e)
		{
			InitExtGateway();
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
			if (comboBoxAni.SelectedValue == null)
			{
				MessageBox.Show("Выберите преобразование АОНа");
				return;
			}
			try
			{
				// Id<>@Id leaves out the row being edited, so keeping its own name is allowed.
				// With GwId 0, only a row whose Id is 0 is left out.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM ExtGateways WHERE GwName=@GwName AND DepartmentId=@Dep AND Id<>@Id", sqlconnect);
				cmd.Parameters.AddWithValue("@GwName", textBoxName.Text);
				cmd.Parameters.AddWithValue("@Dep", DepartId);
				cmd.Parameters.AddWithValue("@Id", GwId);
				// COUNT(*) comes back as a boxed int. ExecuteScalar needs the connection to be
				// open already.
				if ((int)cmd.ExecuteScalar() > 0)
				{
					MessageBox.Show("Шлюз с именем '" + textBoxName.Text + "' уже существует, введите другое имя");
					return;
				}

				// If TryParse fails, the value is 0, so an empty port or jitter box saves 0.
				// MaxLength keeps the port to at most 5 digits.
				int port, jitt;
				int.TryParse(textBoxPort.Text, out port);
				int.TryParse(textBoxJittBuf.Text, out jitt);
				// Index 0 is SIP, which has no FastStart setting: the stored fastStart is kept.
				int proto = comboBoxProto.SelectedIndex;
				// The command keeps the @GwName, @Dep and @Id parameters from the check. INSERT
				// uses @Dep but not @Id, and UPDATE does the opposite; the unused parameter does
				// no harm.
				if (GwId == 0)
					cmd.CommandText = "INSERT INTO ExtGateways (GwName,Dns,ipPort,CodecClassId,Proto,fastStart,NoNatProxy,MinJittBuf,DepartmentId,AniTransId) " +
						"VALUES(@GwName,@Dns,@Port,@Codec,@Proto,@Fast,@NoNat,@Jitt,@Dep,@Ani)";
				else
					cmd.CommandText = "UPDATE ExtGateways SET GwName=@GwName,Dns=@Dns,ipPort=@Port,CodecClassId=@Codec,Proto=@Proto," +
						"fastStart=@Fast,NoNatProxy=@NoNat,MinJittBuf=@Jitt,AniTransId=@Ani WHERE Id=@Id";
				cmd.Parameters.AddWithValue("@Dns", textBoxDns.Text);
				cmd.Parameters.AddWithValue("@Port", port);
				cmd.Parameters.AddWithValue("@Codec", (int)comboBoxCodec.SelectedValue);
				// SIP (index 0) is stored as Proto 1, and both H323 choices as 0.
				cmd.Parameters.AddWithValue("@Proto", proto == 0 ? 1 : 0);
				// Index 1 gives fastStart 1 and index 2 gives 0. Example: a stored row with Proto
				// 0 and fastStart 1 loads as index 1; if the user switches it to SIP, it saves
				// Proto 1 and fastStart 1.
				cmd.Parameters.AddWithValue("@Fast", proto == 0 ? (int)row_extgw["fastStart"] : proto == 1 ? 1 : 0);
				cmd.Parameters.AddWithValue("@NoNat", checkBoxNoNat.Checked);
				cmd.Parameters.AddWithValue("@Jitt", jitt);
				cmd.Parameters.AddWithValue("@Ani", (int)comboBoxAni.SelectedValue);
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				// On any failure the dialog stays open with the full exception text, and no
				// DialogResult is set.
				MessageBox.Show(ex.ToString());
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Used by both the port box and the jitter box. Control characters get through so
		/// Backspace still works.
		/// </summary>
		private void textBoxNum_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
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
			this.textBoxName = new TextBox();
			this.textBoxDns = new TextBox();
			this.textBoxPort = new TextBox();
			this.comboBoxProto = new ComboBox();
			this.comboBoxCodec = new ComboBox();
			this.textBoxJittBuf = new TextBox();
			this.comboBoxAni = new ComboBox();
			this.checkBoxNoNat = new CheckBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 25);
			this.label1.Text = "Имя шлюза";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 52);
			this.label2.Text = "DNS или IP адрес";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(15, 79);
			this.label3.Text = "Порт";
			this.label4.AutoSize = true;
			this.label4.Location = new Point(15, 106);
			this.label4.Text = "Протокол";
			this.label5.AutoSize = true;
			this.label5.Location = new Point(15, 133);
			this.label5.Text = "Класс кодеков";
			this.label6.AutoSize = true;
			this.label6.Location = new Point(15, 160);
			this.label6.Text = "Миним. джиттер-буфер";
			this.label7.AutoSize = true;
			this.label7.Location = new Point(15, 187);
			this.label7.Text = "Преобразование АОНа";
			this.textBoxName.Location = new Point(180, 22);
			this.textBoxName.Size = new Size(230, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxDns.Location = new Point(180, 49);
			this.textBoxDns.Size = new Size(230, 20);
			this.textBoxDns.TabIndex = 1;
			this.textBoxPort.Location = new Point(180, 76);
			this.textBoxPort.MaxLength = 5;
			this.textBoxPort.Size = new Size(80, 20);
			this.textBoxPort.TabIndex = 2;
			this.textBoxPort.KeyPress += new KeyPressEventHandler(this.textBoxNum_KeyPress);
			this.comboBoxProto.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxProto.Items.AddRange(new object[] { "SIP 2.0", "H323 (FastStart)", "H323 (SlowStart)" });
			this.comboBoxProto.Location = new Point(180, 103);
			this.comboBoxProto.Size = new Size(230, 21);
			this.comboBoxProto.TabIndex = 3;
			this.comboBoxCodec.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxCodec.Location = new Point(180, 130);
			this.comboBoxCodec.Size = new Size(230, 21);
			this.comboBoxCodec.TabIndex = 4;
			this.textBoxJittBuf.Location = new Point(180, 157);
			this.textBoxJittBuf.MaxLength = 4;
			this.textBoxJittBuf.Size = new Size(80, 20);
			this.textBoxJittBuf.TabIndex = 5;
			this.textBoxJittBuf.KeyPress += new KeyPressEventHandler(this.textBoxNum_KeyPress);
			this.comboBoxAni.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxAni.Location = new Point(180, 184);
			this.comboBoxAni.Size = new Size(230, 21);
			this.comboBoxAni.TabIndex = 6;
			this.checkBoxNoNat.AutoSize = true;
			this.checkBoxNoNat.Location = new Point(18, 214);
			this.checkBoxNoNat.TabIndex = 7;
			this.checkBoxNoNat.Text = "Без NAT прокси";
			this.checkBoxNoNat.UseVisualStyleBackColor = true;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.textBoxName);
			this.groupBox1.Controls.Add(this.textBoxDns);
			this.groupBox1.Controls.Add(this.textBoxPort);
			this.groupBox1.Controls.Add(this.comboBoxProto);
			this.groupBox1.Controls.Add(this.comboBoxCodec);
			this.groupBox1.Controls.Add(this.textBoxJittBuf);
			this.groupBox1.Controls.Add(this.comboBoxAni);
			this.groupBox1.Controls.Add(this.checkBoxNoNat);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(430, 245);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.buttonSave.Location = new Point(90, 270);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			this.buttonCancel.Location = new Point(252, 270);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(454, 306);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditExtGateway";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование внешнего шлюза";
			this.Load += new EventHandler(this.EditExtGateway_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the three tables in one DataSet and fills the controls. On a query error or a
		/// missing row it shows a message and closes the form.
		/// </summary>
		private void InitExtGateway()
		{
			try
			{
				SqlDataAdapter da;
				// The default row gives a new gateway port 5060, SIP, no codec class and no ANI
				// transformation. It also supplies the single row that the later check requires.
				if (GwId == 0)
					da = new SqlDataAdapter("SELECT GwName='', Dns='', ipPort=5060, CodecClassId=0, Proto=1, fastStart=0, NoNatProxy=CAST(0 AS bit), MinJittBuf=0, AniTransId=0", sqlconnect);
				else
					da = new SqlDataAdapter("SELECT GwName, Dns, ipPort, CodecClassId, Proto, fastStart, NoNatProxy, MinJittBuf, AniTransId FROM ExtGateways WHERE Id=@Id", sqlconnect);
				// Added for both queries; the default-row query does not use it.
				da.SelectCommand.Parameters.AddWithValue("@Id", GwId);
				ds_extgw = new DataSet();
				da.Fill(ds_extgw, "ExtGateways");
				da = new SqlDataAdapter("SELECT Id, ClassName FROM CodecClass", sqlconnect);
				da.Fill(ds_extgw, "CodecClass");
				// The common sets (DepartmentId 0) and the department's own; Id 0 is "no transformation".
				da = new SqlDataAdapter("SELECT Id, Description FROM AniTransform WHERE DepartmentId=0 OR DepartmentId=@Dep ORDER BY Description", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@Dep", DepartId);
				da.Fill(ds_extgw, "AniTransform");
				// The "no transformation" row is put at position 0, so it stays first even though
				// the query sorts by Description.
				DataRow none = ds_extgw.Tables["AniTransform"].NewRow();
				none["Id"] = 0;
				none["Description"] = "Без преобразования";
				ds_extgw.Tables["AniTransform"].Rows.InsertAt(none, 0);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}
			// Zero rows means the Id no longer exists in ExtGateways.
			if (ds_extgw.Tables["ExtGateways"].Rows.Count != 1)
			{
				MessageBox.Show("Не найден внешний шлюз с Id=" + GwId.ToString());
				Close();
				return;
			}
			row_extgw = ds_extgw.Tables["ExtGateways"].Rows[0];
			textBoxName.Text = row_extgw["GwName"].ToString();
			textBoxDns.Text = row_extgw["Dns"].ToString();
			textBoxPort.Text = row_extgw["ipPort"].ToString();
			textBoxJittBuf.Text = row_extgw["MinJittBuf"].ToString();
			// A NULL NoNatProxy shows as unchecked.
			checkBoxNoNat.Checked = !row_extgw.IsNull("NoNatProxy") && Convert.ToBoolean(row_extgw["NoNatProxy"]);
			// The same reading as the gateway list: Proto 1 is SIP, otherwise fastStart decides.
			comboBoxProto.SelectedIndex = (int)row_extgw["Proto"] == 1 ? 0 : (int)row_extgw["fastStart"] == 1 ? 1 : 2;

			comboBoxCodec.DataSource = ds_extgw.Tables["CodecClass"];
			comboBoxCodec.ValueMember = "Id";
			comboBoxCodec.DisplayMember = "ClassName";
			// The selection is set after DataSource and ValueMember, so it matches against the Id
			// column.
			comboBoxCodec.SelectedValue = row_extgw["CodecClassId"];

			comboBoxAni.DataSource = ds_extgw.Tables["AniTransform"];
			comboBoxAni.ValueMember = "Id";
			comboBoxAni.DisplayMember = "Description";
			// AniTransId 0 selects the added "no transformation" row.
			comboBoxAni.SelectedValue = row_extgw["AniTransId"];
		}
	}
}
