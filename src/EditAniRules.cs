/*
 * Shows one AniRules row in three text boxes on Load and writes the edited values back on Save. It
 * inserts when the rule id is 0 and updates by Id otherwise. A new rule is seeded from a constant
 * SELECT, so both cases share the same row check and field fill. A load error or a missing row
 * closes the form at once. A save error keeps it open, and OK is set only after the command has
 * run.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Creates (ruleid 0) or edits one rule (AniRules) of the ANI transformation set transid.
	/// </summary>
	public class EditAniRules : Form
	{
		private System.ComponentModel.IContainer components = null;
		private SqlConnection sqlconnect;
		private int AniTrId;
		private int RuleId;
		private DataSet ds_anirule;
		private DataRow row_anirule;

		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private TextBox textBoxPref;
		private TextBox textBoxLen;
		private TextBox textBoxRule;
		private Button buttonSave;
		private Button buttonCancel;

		public EditAniRules()
		{
			InitializeComponent();
		}

		public EditAniRules(SqlConnection conn, int transid, int ruleid)
		{
			sqlconnect = conn;
			AniTrId = transid;
			RuleId = ruleid;
			InitializeComponent();
		}

		private void EditAniRules_Load(object sender, EventArgs e)
		{
			InitAniRule();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			int len;
			// A failed parse leaves len at 0, so an empty box saves Len 0. The KeyPress filter and
			// MaxLength 4 keep the text at no more than 9999.
			int.TryParse(textBoxLen.Text, out len);
			try
			{
				SqlCommand cmd = new SqlCommand("", sqlconnect);
				cmd.Parameters.AddWithValue("@TrId", AniTrId);
				cmd.Parameters.AddWithValue("@Pref", textBoxPref.Text);
				cmd.Parameters.AddWithValue("@Len", len);
				cmd.Parameters.AddWithValue("@Id", RuleId);
				// Both statements get the same parameters. The insert does not use @Id, and the
				// update does not use @TrId, so an edited rule stays in its set.
				if (RuleId == 0)
					cmd.CommandText = "INSERT INTO AniRules (AniTrId,Prefix,Len,TransformRule) VALUES(@TrId,@Pref,@Len,@Rule)";
				else
					cmd.CommandText = "UPDATE AniRules SET Prefix=@Pref,Len=@Len,TransformRule=@Rule WHERE Id=@Id";
				cmd.Parameters.AddWithValue("@Rule", textBoxRule.Text);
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
		/// Control characters pass so that Backspace still works.
		/// </summary>
		private void textBoxLen_KeyPress(object sender, KeyPressEventArgs e)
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
			this.textBoxPref = new TextBox();
			this.textBoxLen = new TextBox();
			this.textBoxRule = new TextBox();
			this.buttonSave = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 25);
			this.label1.Text = "Префикс";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 52);
			this.label2.Text = "Длина номера";
			this.label3.AutoSize = true;
			this.label3.Location = new Point(15, 79);
			this.label3.Text = "Правило преобразования";
			this.textBoxPref.Location = new Point(170, 22);
			this.textBoxPref.Size = new Size(120, 20);
			this.textBoxPref.TabIndex = 0;
			this.textBoxLen.Location = new Point(170, 49);
			this.textBoxLen.MaxLength = 4;
			this.textBoxLen.Size = new Size(60, 20);
			this.textBoxLen.TabIndex = 1;
			this.textBoxLen.KeyPress += new KeyPressEventHandler(this.textBoxLen_KeyPress);
			this.textBoxRule.Location = new Point(170, 76);
			this.textBoxRule.Size = new Size(220, 20);
			this.textBoxRule.TabIndex = 2;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBoxPref);
			this.groupBox1.Controls.Add(this.textBoxLen);
			this.groupBox1.Controls.Add(this.textBoxRule);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Size = new Size(410, 110);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.buttonSave.Location = new Point(80, 135);
			this.buttonSave.Size = new Size(112, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
			this.buttonCancel.Location = new Point(242, 135);
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(434, 171);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditAniRules";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Редактирование правила преобразования АОНа";
			this.Load += new EventHandler(this.EditAniRules_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitAniRule()
		{
			try
			{
				SqlDataAdapter da;
				// The constant query yields exactly one row of defaults, so the new-rule path
				// passes the single-row check below.
				if (RuleId == 0)
					da = new SqlDataAdapter("SELECT Prefix='', Len=0, TransformRule=''", sqlconnect);
				else
					da = new SqlDataAdapter("SELECT Prefix, Len, TransformRule FROM AniRules WHERE Id=@Id", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@Id", RuleId);
				ds_anirule = new DataSet();
				da.Fill(ds_anirule, "AniRules");
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				Close();
				return;
			}
			if (ds_anirule.Tables["AniRules"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдено правило преобразования АОНа с Id=" + RuleId.ToString());
				Close();
				return;
			}
			row_anirule = ds_anirule.Tables["AniRules"].Rows[0];
			textBoxPref.Text = row_anirule["Prefix"].ToString();
			textBoxLen.Text = row_anirule["Len"].ToString();
			textBoxRule.Text = row_anirule["TransformRule"].ToString();
		}
	}
}
