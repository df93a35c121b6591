/*
 * Edits one group-call number of a department, or creates one when the id is 0. On Load,
 * InitGrPhone reads the row (or a default) into the number box and the continue-ring checkbox. On
 * save, the number must not be used by another group number or by a subscriber in the same
 * department. Only then is the row inserted or updated. The number box is limited to digits that
 * parse as an unsigned 64-bit value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
    public class EditGrPhone : Form
    {
        public EditGrPhone()
        {
            this.InitializeComponent();
        }

        public EditGrPhone(SqlConnection conn, int departid, int grphid)
        {
            this.sqlconnect = conn;
            this.DepartId = departid;
            this.GrPhoneId = grphid;
            this.InitializeComponent();
        }

        private void EditGrPhone_Load(object sender, EventArgs e)
        {
            this.InitGrPhone();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The checks and the write are in separate try blocks. A failed check returns before
        /// anything is written.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (this.textBoxNumber.Text.Length == 0)
            {
                MessageBox.Show("Введите имя номера группового вызова");
            }
            else
            {
                try
                {
                    // Id<> leaves out the row being edited, so saving it unchanged is not counted
                    // as a duplicate.
                    SqlCommand sqlCommand = new SqlCommand("SELECT COUNT(*) FROM GroupPhones WHERE PhoneNumber=@Number AND DepartmentId=" + this.DepartId.ToString() + " AND Id<>" + this.GrPhoneId.ToString(), this.sqlconnect);
                    sqlCommand.Parameters.AddWithValue("@Number", this.textBoxNumber.Text);
                    if ((int)sqlCommand.ExecuteScalar() > 0)
                    {
                        MessageBox.Show("Номер группового вызова '" + this.textBoxNumber.Text + "' уже существует, введите другой номер");
                        return;
                    }
                    // Reuses the command and its @Number parameter. It joins users to their rights
                    // groups, so the count covers subscribers of this department only.
                    sqlCommand.CommandText = "SELECT COUNT(*) FROM Users,RightGroups WHERE RightId=Id AND PhoneNumber=@Number AND DepartmentId=" + this.DepartId.ToString();
                    if ((int)sqlCommand.ExecuteScalar() > 0)
                    {
                        MessageBox.Show("Номер абонента '" + this.textBoxNumber.Text + "' уже существует, введите другой номер");
                        return;
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.ToString());
                    return;
                }
                // A new command, because the query text and the parameter set both change.
                try
                {
                    SqlCommand sqlCommand = new SqlCommand("", this.sqlconnect);
                    if (this.GrPhoneId == 0)
                    {
                        sqlCommand.CommandText = "INSERT INTO GroupPhones (PhoneNumber,DepartmentId,ContinueRing) VALUES(@Number," + this.DepartId.ToString() + "," + (this.checkBoxRing.Checked ? "1" : "0") + ")";
                    }
                    else
                    {
                        // The update also writes the current DepartId back to the row.
                        sqlCommand.CommandText = "UPDATE GroupPhones SET PhoneNumber=@Number, DepartmentId=" + this.DepartId.ToString() + ", ContinueRing=" + (this.checkBoxRing.Checked ? "1" : "0") + " WHERE Id=" + this.GrPhoneId.ToString();
                    }
                    sqlCommand.Parameters.AddWithValue("@Number", this.textBoxNumber.Text);
                    sqlCommand.ExecuteNonQuery();
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.ToString());
                    return;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Only digits and control keys such as Backspace are accepted from the keyboard.
        /// </summary>
        private void textBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clears the box when the text is not a valid ulong. Example: a 21-digit number overflows
        /// and is cleared. An empty box fails to parse too, but setting it to the same empty text
        /// raises no further event.
        /// </summary>
        private void textBoxNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ulong.Parse(this.textBoxNumber.Text);
            }
            catch
            {
                this.textBoxNumber.Text = "";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonSave = new Button();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.textBoxNumber = new TextBox();
            this.checkBoxRing = new CheckBox();
            this.label2 = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.buttonCancel.Location = new Point(329, 113);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 28);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Отменить";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
            this.buttonSave.Location = new Point(89, 113);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(150, 28);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(buttonSave_Click);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkBoxRing);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxNumber);
            this.groupBox1.Location = new Point(18, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(531, 88);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 28);
            this.label1.Name = "label1";
            this.label1.Size = new Size(178, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Номер группового вызова";
            this.textBoxNumber.Location = new Point(275, 26);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new Size(224, 22);
            this.textBoxNumber.TabIndex = 0;
            this.textBoxNumber.KeyPress += new KeyPressEventHandler(textBoxNumber_KeyPress);
            this.textBoxNumber.TextChanged += new EventHandler(textBoxNumber_TextChanged);
            this.checkBoxRing.AutoSize = true;
            this.checkBoxRing.Location = new Point(380, 60);
            this.checkBoxRing.Name = "checkBoxRing";
            this.checkBoxRing.Size = new Size(18, 17);
            this.checkBoxRing.TabIndex = 2;
            this.checkBoxRing.UseVisualStyleBackColor = true;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(324, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Продолжение вызова при занятости абонентов";
            this.AutoScaleDimensions = new SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(569, 154);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditGrPhone";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Редактирование номера группового вызова";
            this.Load += new EventHandler(EditGrPhone_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads the one row into a DataSet and shows it. On error or a missing row it shows a
        /// message and closes the form.
        /// </summary>
        private void InitGrPhone()
        {
            try
            {
                SqlDataAdapter sqlDataAdapter;
                if (this.GrPhoneId == 0)
                {
                    // CAST to bit makes ContinueRing a bool column, so the bool cast below works
                    // on the default row as well.
                    sqlDataAdapter = new SqlDataAdapter("SELECT Id=0, PhoneNumber='', ContinueRing=CAST(0 AS bit), DepartmentId=" + this.DepartId.ToString(), this.sqlconnect);
                }
                else
                {
                    sqlDataAdapter = new SqlDataAdapter("SELECT Id, PhoneNumber, ContinueRing,DepartmentId  FROM GroupPhones WHERE Id=" + this.GrPhoneId.ToString(), this.sqlconnect);
                }
                this.ds_grphone = new DataSet();
                sqlDataAdapter.Fill(this.ds_grphone, "GroupPhones");
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                this.Close();
                return;
            }
            // Zero rows means no GroupPhones row has this Id.
            if (this.ds_grphone.Tables["GroupPhones"].Rows.Count != 1)
            {
                MessageBox.Show("Не найден номер группового вызова с Id=" + this.GrPhoneId.ToString());
                this.Close();
                return;
            }
            this.row_grphone = this.ds_grphone.Tables["GroupPhones"].Rows[0];
            this.textBoxNumber.Text = this.row_grphone["PhoneNumber"].ToString();
            this.checkBoxRing.Checked = (bool)this.row_grphone["ContinueRing"];
        }

        /// <summary>
        /// Nothing in this class assigns components, so Dispose only disposes the base form.
        /// </summary>
        private IContainer components;
        private SqlConnection sqlconnect;
        private int DepartId;
        private int GrPhoneId;
        private DataSet ds_grphone;
        private DataRow row_grphone;
        private Button buttonCancel;
        private Button buttonSave;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox textBoxNumber;
        private Label label2;
        private CheckBox checkBoxRing;
    }
}
