/*
 * Loads the description of one AniTransform row on Load, taking a blank one from a constant SELECT
 * when the id is 0. On Save it rejects an empty description, then inserts or updates the row. The
 * department id given to the constructor is written on both insert and update, so saving also puts
 * an existing set under that department. Load failures or a missing row close the form, while save
 * failures keep it open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Creates (id 0) or renames an ANI transformation set (AniTransform) of a department; the
	/// common sets have DepartmentId 0.
	/// </summary>
	public class EditAniTransform : Form
	{
		private System.ComponentModel.IContainer components = null;
		private SqlConnection sqlconnect;
		private int AniTrId;
		private int DepartId;
		private DataSet ds_anitrans;

		private GroupBox groupBox1;
		private Label label1;
		private TextBox textBoxDescr;
		private Button buttonSave;
		private Button buttonCancel;

		public EditAniTransform()
		{
			InitializeComponent();
		}

		public EditAniTransform(SqlConnection conn, int id, int departid)
		{
			sqlconnect = conn;
			AniTrId = id;
			DepartId = departid;
			InitializeComponent();
		}

		private void EditAniTransform_Load(object sender, EventArgs e)
		{
			InitAniTransform();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			// Only emptiness is checked, so a description made of spaces is accepted.
			if (textBoxDescr.Text.Length == 0)
			{
				MessageBox.Show("Введите описание преобразования АОНа");
				return;
			}
			try
			{
				SqlCommand cmd = new SqlCommand("", sqlconnect);
				// @Id is added to both statements, but only the update refers to it.
				if (AniTrId == 0)
					cmd.CommandText = "INSERT INTO AniTransform (Description,DepartmentId) VALUES(@Descr,@Dep)";
				else
					cmd.CommandText = "UPDATE AniTransform SET Description=@Descr, DepartmentId=@Dep WHERE Id=@Id";
				cmd.Parameters.AddWithValue("@Descr", textBoxDescr.Text);
				cmd.Parameters.AddWithValue("@Dep", DepartId);
				cmd.Parameters.AddWithValue("@Id", AniTrId);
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
			this.textBoxDescr = new TextBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 25);
			this.label1.Text = "Описание";
			this.textBoxDescr.Location = new Point(100, 22);
			this.textBoxDescr.Size = new Size(290, 20);
			this.textBoxDescr.TabIndex = 0;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxDescr);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(410, 60);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.buttonSave.Location = new Point(80, 85);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			this.buttonCancel.Location = new Point(242, 85);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(434, 121);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditAniTransform";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование преобразования АОНа";
			this.Load += new EventHandler(this.EditAniTransform_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitAniTransform()
		{
			try
			{
				SqlDataAdapter da;
				// The constant query returns one row with an empty description, so a new set
				// passes the single-row check.
				if (AniTrId == 0)
					da = new SqlDataAdapter("SELECT Description=''", sqlconnect);
				else
					da = new SqlDataAdapter("SELECT Description FROM AniTransform WHERE Id=@Id", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@Id", AniTrId);
				ds_anitrans = new DataSet();
				da.Fill(ds_anitrans, "AniTransform");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}
			// Zero rows means that no AniTransform row has this Id.
			if (ds_anitrans.Tables["AniTransform"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдено преобразование АОНа с Id=" + AniTrId.ToString());
				Close();
				return;
			}
			textBoxDescr.Text = ds_anitrans.Tables["AniTransform"].Rows[0]["Description"].ToString();
		}
	}
}
