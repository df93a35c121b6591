/*
 * A modal dialog that creates or edits one line of gateway GwId: its port number and description.
 * InitLine loads the line, or blank values when LineId is 0, and puts the gateway's name into the
 * group box caption. Save refuses a port number the gateway already has, then inserts or updates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Edits the port number and description of a line (Lines) of an internal gateway. The
	/// subscriber bound to the line (UserId) is left to EditUser.
	/// </summary>
	public class EditLine : Form
	{
		private System.ComponentModel.IContainer components = null;

		private SqlConnection sqlconnect;
		private int GwId;
		private int LineId;
		private DataSet ds_line;
		private DataRow row_line;

		private GroupBox groupBox1;
		private Label label1, label2;
		private TextBox textBoxPort, textBoxDescr;
		private Button buttonSave, buttonCancel;

		public EditLine()
		{
			InitializeComponent();
		}

		/// <summary>
		/// lineid 0 means a new line on gateway gwid; conn must already be open, since
		/// ExecuteScalar needs it open.
		/// </summary>
		public EditLine(SqlConnection conn, int gwid, int lineid)
		{
			sqlconnect = conn;
			GwId = gwid;
			LineId = lineid;

			InitializeComponent();
		}

		private void EditLine_Load(object sender, EventArgs e)
		{
			InitLine();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Only the port is required; an empty description is saved as an empty string.
			if (textBoxPort.Text.Length == 0)
			{
				MessageBox.Show("Введите номер порта");
				return;
			}

			try
			{
				// Port numbers are unique per gateway only; Id<>@Id keeps an edited line from
				// clashing with itself.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM Lines WHERE GwId=@GwId AND PortNumber=@PortNumber AND Id<>@Id", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", LineId);
				cmd.Parameters.AddWithValue("@GwId", GwId);
				cmd.Parameters.AddWithValue("@PortNumber", textBoxPort.Text);
				cmd.Parameters.AddWithValue("@Description", textBoxDescr.Text);
				if ((int)cmd.ExecuteScalar() > 0)
				{
					MessageBox.Show("Порт '" + textBoxPort.Text + "' уже существует, введите другой номер порта");
					return;
				}

				// An update changes only port and description; GwId stays as it was, so this form
				// never moves a line to another gateway.
				if (LineId == 0)
					cmd.CommandText = "INSERT INTO Lines (GwId,PortNumber,Description) VALUES(@GwId,@PortNumber,@Description)";
				else
					cmd.CommandText = "UPDATE Lines SET PortNumber=@PortNumber,Description=@Description WHERE Id=@Id";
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
			this.textBoxPort = new TextBox();
			this.textBoxDescr = new TextBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1, label2
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 28);
			this.label1.Text = "Номер порта";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 58);
			this.label2.Text = "Описание";
			// 
			// textBoxPort
			// 
			this.textBoxPort.Location = new Point(130, 25);
			this.textBoxPort.Size = new Size(100, 20);
			this.textBoxPort.TabIndex = 0;
			// 
			// textBoxDescr
			// 
			this.textBoxDescr.Location = new Point(130, 55);
			this.textBoxDescr.Size = new Size(230, 20);
			this.textBoxDescr.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new Control[] { this.label1, this.label2, this.textBoxPort, this.textBoxDescr });
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(380, 92);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new Point(65, 117);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(227, 117);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// EditLine
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(404, 153);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditLine";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование линии";
			this.Load += new EventHandler(this.EditLine_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitLine()
		{
			try
			{
				// The line is read only if it is on GwId, so a mismatched pair yields no row and
				// the not-found branch below closes the form.
				SqlCommand cmd = new SqlCommand(LineId == 0
					? "SELECT PortNumber='', Description=''"
					: "SELECT PortNumber, Description FROM Lines WHERE Id=@Id AND GwId=@GwId", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", LineId);
				cmd.Parameters.AddWithValue("@GwId", GwId);
				ds_line = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds_line, "Lines");

				// Throws if the gateway is gone (ExecuteScalar returns null); the catch closes.
				cmd.CommandText = "SELECT GwName FROM IntGateways WHERE Id=@GwId";
				groupBox1.Text = "Шлюз '" + cmd.ExecuteScalar().ToString() + "' ";
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			if (ds_line.Tables["Lines"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдена линия с Id=" + LineId.ToString());
				Close();
				return;
			}

			row_line = ds_line.Tables["Lines"].Rows[0];
			textBoxPort.Text = row_line["PortNumber"].ToString();
			textBoxDescr.Text = row_line["Description"].ToString();
		}
	}
}
