/*
 * A modal dialog that creates or edits one voice greeting of department DepartId. InitWav loads
 * the row, or blank values when WavId is 0, into the three text boxes. Save requires a number and
 * a file name, refuses a number already used by another greeting in the department, then inserts
 * or updates. Errors are shown in full; after a failed save the form stays open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Edits a voice greeting (WavFiles) of a department: the internal number that plays the wav
	/// file and the number called after it.
	/// </summary>
	public class EditWav : Form
	{
		private System.ComponentModel.IContainer components = null;

		private SqlConnection sqlconnect;
		private int DepartId;
		private int WavId;
		private DataSet ds_wav;
		private DataRow row_wav;

		private GroupBox groupBox1;
		private Label label1, label2, label3;
		private TextBox textBoxPhone, textBoxFile, textBoxForward;
		private Button buttonSave, buttonCancel;

		public EditWav()
		{
			InitializeComponent();
		}

		/// <summary>
		/// wavid 0 means a new greeting; conn must already be open for ExecuteScalar in Save.
		/// </summary>
		public EditWav(SqlConnection conn, int departid, int wavid)
		{
			sqlconnect = conn;
			DepartId = departid;
			WavId = wavid;

			InitializeComponent();
		}

		private void EditWav_Load(object sender, EventArgs e)
		{
			InitWav();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if (textBoxPhone.Text.Length == 0)
			{
				MessageBox.Show("Введите номер");
				return;
			}
			// The forward number is not checked, so it may be saved empty.
			if (textBoxFile.Text.Length == 0)
			{
				MessageBox.Show("Введите имя wav-файла");
				return;
			}

			try
			{
				// Greeting numbers are unique within a department; Id<>@Id lets an edited greeting
				// keep its own number.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM WavFiles WHERE Phone=@Phone AND DepartmentId=@DepartmentId AND Id<>@Id", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", WavId);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				cmd.Parameters.AddWithValue("@Phone", textBoxPhone.Text);
				cmd.Parameters.AddWithValue("@WavFileName", textBoxFile.Text);
				cmd.Parameters.AddWithValue("@Forward", textBoxForward.Text);
				if ((int)cmd.ExecuteScalar() > 0)
				{
					MessageBox.Show("Номер '" + textBoxPhone.Text + "' уже существует, введите другой номер");
					return;
				}

				// Both statements write DepartmentId, so the row stays with DepartId.
				if (WavId == 0)
					cmd.CommandText = "INSERT INTO WavFiles (Phone,WavFileName,Forward,DepartmentId) VALUES(@Phone,@WavFileName,@Forward,@DepartmentId)";
				else
					cmd.CommandText = "UPDATE WavFiles SET Phone=@Phone,WavFileName=@WavFileName,Forward=@Forward,DepartmentId=@DepartmentId WHERE Id=@Id";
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
		/// Keeps typed input in the number and forward boxes to digits; control keys such as
		/// Backspace still pass.
		/// </summary>
		private void textBoxDigits_KeyPress(object sender, KeyPressEventArgs e)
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
			this.textBoxPhone = new TextBox();
			this.textBoxFile = new TextBox();
			this.textBoxForward = new TextBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1, label2, label3
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 28);
			this.label1.Text = "Номер";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 58);
			this.label2.Text = "Wav-файл";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 88);
			this.label3.Text = "Переадресация на номер";
			// 
			// textBoxPhone
			// 
			this.textBoxPhone.Location = new Point(160, 25);
			this.textBoxPhone.Size = new Size(120, 20);
			this.textBoxPhone.TabIndex = 0;
			this.textBoxPhone.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new Point(160, 55);
			this.textBoxFile.Size = new Size(200, 20);
			this.textBoxFile.TabIndex = 1;
			// 
			// textBoxForward
			// 
			this.textBoxForward.Location = new Point(160, 85);
			this.textBoxForward.Size = new Size(120, 20);
			this.textBoxForward.TabIndex = 2;
			this.textBoxForward.KeyPress += new KeyPressEventHandler(this.textBoxDigits_KeyPress);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new Control[] { this.label1, this.label2, this.label3, this.textBoxPhone, this.textBoxFile, this.textBoxForward });
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(380, 122);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new Point(65, 147);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(227, 147);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// EditWav
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(404, 183);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditWav";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование голосового приветствия";
			this.Load += new EventHandler(this.EditWav_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitWav()
		{
			try
			{
				// An existing greeting is read only if it belongs to DepartId; otherwise no row
				// comes back and the not-found branch closes the form.
				SqlCommand cmd = new SqlCommand(WavId == 0
					? "SELECT Phone='', WavFileName='', Forward=''"
					: "SELECT Phone, WavFileName, Forward FROM WavFiles WHERE Id=@Id AND DepartmentId=@DepartmentId", sqlconnect);
				cmd.Parameters.AddWithValue("@Id", WavId);
				cmd.Parameters.AddWithValue("@DepartmentId", DepartId);
				ds_wav = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds_wav, "WavFiles");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}

			// Exactly one row is expected: the default row for a new greeting or the matching
			// stored one.
			if (ds_wav.Tables["WavFiles"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдено голосовое приветствие с Id=" + WavId.ToString());
				Close();
				return;
			}

			row_wav = ds_wav.Tables["WavFiles"].Rows[0];
			textBoxPhone.Text = row_wav["Phone"].ToString();
			textBoxFile.Text = row_wav["WavFileName"].ToString();
			textBoxForward.Text = row_wav["Forward"].ToString();
		}
	}
}
