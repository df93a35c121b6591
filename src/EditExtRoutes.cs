/*
 * Edits one outgoing route of a rights group, or creates one when the route id is 0. On Load,
 * InitExtRoutes reads the route (or an empty default), lists the gateways that belong to the
 * rights group's department, and puts the group's description in the frame title. The priority box
 * only takes digits and is held between 0 and 1000. On save, an INSERT or UPDATE into ExtRoutes is
 * run on the caller's connection. The prefix and the replacement go in as parameters; the ids and
 * the priority are written into the SQL text.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
    public class EditExtRoutes : Form
    {

        public EditExtRoutes()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The argument order is rights group first, then route.
        /// </summary>
        public EditExtRoutes(SqlConnection conn, int rightid, int routeid)
        {
            this.sqlconnect = conn;
            this.ExtRouteId = routeid;
            this.RightId = rightid;
            this.InitializeComponent();
        }

        private void EditExtRoutes_Load(object sender, EventArgs e)
        {
            this.InitExtRoutes();
        }

        /// <summary>
        /// Keeps the text a number from 0 to 1000. Example: typing "1500" turns it into "1000";
        /// clearing the box makes int.Parse fail and sets "0". The text the handler sets is valid,
        /// so raising the event again changes nothing more.
        /// </summary>
        private void textBoxPrior_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int num = int.Parse(this.textBoxPrior.Text);
                if (num < 0)
                {
                    this.textBoxPrior.Text = "0";
                }
                if (num > 1000)
                {
                    this.textBoxPrior.Text = "1000";
                }
            }
            catch
            {
                this.textBoxPrior.Text = "0";
            }
        }

        /// <summary>
        /// Only digits and control keys reach the box, so no minus sign can be typed.
        /// </summary>
        private void textBoxPrior_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Nothing is selected when the department has no gateways, or when the stored GwId
            // matches none of them.
            if (this.comboBoxGw.SelectedValue == null)
            {
                MessageBox.Show("Выберите шлюз");
            }
            else
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand("", this.sqlconnect);
                    if (this.ExtRouteId == 0)
                    {
                        // The priority text goes straight into the SQL. The TextChanged handler
                        // keeps it digits only, within 0 to 1000.
                        sqlCommand.CommandText = "INSERT INTO ExtRoutes (RightId,Prefix,GwId,Priority,ReplacePrefix) VALUES(" + this.RightId.ToString() + ",@Prefix," + this.comboBoxGw.SelectedValue.ToString() + "," + this.textBoxPrior.Text + ",@ReplacePrefix)";
                    }
                    else
                    {
                        sqlCommand.CommandText = "UPDATE ExtRoutes SET Prefix=@Prefix,GwId=" + this.comboBoxGw.SelectedValue.ToString() + ",Priority=" + this.textBoxPrior.Text + ",ReplacePrefix=@ReplacePrefix WHERE Id=" + this.ExtRouteId.ToString();
                    }
                    // Both the INSERT and the UPDATE use these two parameters.
                    sqlCommand.Parameters.AddWithValue("@Prefix", this.textBoxPref.Text);
                    sqlCommand.Parameters.AddWithValue("@ReplacePrefix", this.textBoxRepl.Text);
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBoxPref = new TextBox();
            this.comboBoxGw = new ComboBox();
            this.textBoxRepl = new TextBox();
            this.textBoxPrior = new TextBox();
            this.groupBox1 = new GroupBox();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 24);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Префикс";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(18, 56);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Шлюз";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(18, 89);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(61, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Приоритет";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(18, 121);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(99, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Замена префикса";
            this.textBoxPref.Location = new Point(195, 21);
            this.textBoxPref.Margin = new Padding(2);
            this.textBoxPref.Name = "textBoxPref";
            this.textBoxPref.Size = new Size(121, 20);
            this.textBoxPref.TabIndex = 5;
            this.comboBoxGw.FormattingEnabled = true;
            this.comboBoxGw.Location = new Point(195, 54);
            this.comboBoxGw.Margin = new Padding(2);
            this.comboBoxGw.Name = "comboBoxGw";
            this.comboBoxGw.Size = new Size(151, 21);
            this.comboBoxGw.TabIndex = 6;
            this.textBoxRepl.Location = new Point(195, 117);
            this.textBoxRepl.Margin = new Padding(2);
            this.textBoxRepl.Name = "textBoxRepl";
            this.textBoxRepl.Size = new Size(121, 20);
            this.textBoxRepl.TabIndex = 7;
            this.textBoxPrior.Location = new Point(195, 86);
            this.textBoxPrior.Margin = new Padding(2);
            this.textBoxPrior.Name = "textBoxPrior";
            this.textBoxPrior.Size = new Size(31, 20);
            this.textBoxPrior.TabIndex = 8;
            this.textBoxPrior.TextChanged += new EventHandler(textBoxPrior_TextChanged);
            this.textBoxPrior.KeyPress += new KeyPressEventHandler(textBoxPrior_KeyPress);
            this.groupBox1.Controls.Add(this.textBoxPrior);
            this.groupBox1.Controls.Add(this.textBoxRepl);
            this.groupBox1.Controls.Add(this.comboBoxGw);
            this.groupBox1.Controls.Add(this.textBoxPref);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(20, 17);
            this.groupBox1.Margin = new Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(2);
            this.groupBox1.Size = new Size(366, 153);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Таблица маршрутизации";
            this.buttonSave.Location = new Point(68, 181);
            this.buttonSave.Margin = new Padding(2);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(112, 23);
            this.buttonSave.TabIndex = 11;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(buttonSave_Click);
            this.buttonCancel.Location = new Point(229, 181);
            this.buttonCancel.Margin = new Padding(2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(112, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Отменить";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(407, 219);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditExtRoutes";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Редактирование исходящего маршрута";
            this.Load += new EventHandler(EditExtRoutes_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void InitExtRoutes()
        {
            try
            {
                SqlDataAdapter sqlDataAdapter;
                if (this.ExtRouteId == 0)
                {
                    sqlDataAdapter = new SqlDataAdapter("SELECT Prefix='', GwId=0, Priority=0, ReplacePrefix=''", this.sqlconnect);
                }
                else
                {
                    // The RightId condition means a route of another group returns no rows, which
                    // triggers the message below.
                    sqlDataAdapter = new SqlDataAdapter("SELECT Prefix, GwId, Priority, ReplacePrefix FROM ExtRoutes WHERE Id=" + this.ExtRouteId.ToString() + " AND RightId=" + this.RightId.ToString(), this.sqlconnect);
                }
                this.ds_extroute = new DataSet();
                sqlDataAdapter.Fill(this.ds_extroute, "ExtRoutes");
                // Joins on DepartmentId, so only gateways from the rights group's own department
                // are offered.
                sqlDataAdapter = new SqlDataAdapter("SELECT ExtGateways.Id, GwName FROM ExtGateways,RightGroups WHERE ExtGateways.DepartmentId=RightGroups.DepartmentId AND RightGroups.Id=" + this.RightId.ToString() + " ORDER BY GwName ASC", this.sqlconnect);
                sqlDataAdapter.Fill(this.ds_extroute, "ExtGateways");
                SqlCommand sqlCommand = new SqlCommand("SELECT Description FROM RightGroups WHERE Id=" + this.RightId.ToString(), this.sqlconnect);
                // If the group is missing, ExecuteScalar returns null and ToString throws. The
                // catch below then closes the form.
                this.groupBox1.Text = " Права доступа '" + sqlCommand.ExecuteScalar().ToString() + "' ";
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
                this.Close();
                return;
            }
            // Anything other than one row means the route was not found for this group.
            if (this.ds_extroute.Tables["ExtRoutes"].Rows.Count != 1)
            {
                MessageBox.Show("Не найдены параметры внешнего маршрута");
                this.Close();
                return;
            }
            this.row_extroute = this.ds_extroute.Tables["ExtRoutes"].Rows[0];
            this.textBoxPref.Text = this.row_extroute["Prefix"].ToString();
            this.textBoxRepl.Text = this.row_extroute["ReplacePrefix"].ToString();
            this.textBoxPrior.Text = this.row_extroute["Priority"].ToString();
            // Emptied before binding, because Items cannot be changed while a DataSource is set.
            this.comboBoxGw.Items.Clear();
            this.comboBoxGw.DataSource = this.ds_extroute.Tables["ExtGateways"];
            this.comboBoxGw.ValueMember = "Id";
            this.comboBoxGw.DisplayMember = "GwName";
            // A new route has GwId 0, and the selection is made against the Id column.
            this.comboBoxGw.SelectedValue = this.row_extroute["GwId"];
        }

        /// <summary>
        /// Nothing in this class assigns components, so Dispose skips it.
        /// </summary>
        private IContainer components;
        private SqlConnection sqlconnect;
        private int ExtRouteId;
        private int RightId;
        private DataSet ds_extroute;
        private DataRow row_extroute;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox textBoxPref;
        private ComboBox comboBoxGw;
        private TextBox textBoxRepl;
        private TextBox textBoxPrior;
        private GroupBox groupBox1;
        private Button buttonSave;
        private Button buttonCancel;
    }
}
