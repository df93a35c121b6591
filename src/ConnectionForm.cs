/*
 * Builds a connection string from the server, database, login and password boxes with
 * SqlConnectionStringBuilder and writes it into the SqlConnection the caller passed, so the caller
 * keeps using that same connection once it is open. Enter and Esc are mapped to the connect and
 * cancel buttons.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace SyveRen
{
	/// <summary>
	/// Asks for the server, database, login and password, sets the connection string of the
	/// connection it was given and opens it. OK is returned only with the connection open; a
	/// failed open shows the error and the dialog stays.
	/// </summary>
	public class ConnectionForm : Form
	{
		/// <summary>
		/// Owned by the caller and set only by the constructor that takes a connection.
		/// </summary>
		private SqlConnection sqlconnect;

		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private TextBox textBoxServer;
		private TextBox textBoxDatabase;
		private TextBox textBoxLogin;
		private TextBox textBoxPassword;
		private Button buttonOk;
		private Button buttonCancel;

		public ConnectionForm()
		{
			InitializeComponent();
		}

		public ConnectionForm(SqlConnection conn)
		{
			sqlconnect = conn;
			InitializeComponent();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
			csb.DataSource = textBoxServer.Text;
			csb.InitialCatalog = textBoxDatabase.Text;
			csb.UserID = textBoxLogin.Text;
			csb.Password = textBoxPassword.Text;
			try
			{
				// ConnectionString can be assigned only while the connection is closed. A failed
				// Open leaves it closed, so the user can edit the fields and try again.
				sqlconnect.ConnectionString = csb.ConnectionString;
				sqlconnect.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка подключения", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new GroupBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.textBoxServer = new TextBox();
			this.textBoxDatabase = new TextBox();
			this.textBoxLogin = new TextBox();
			this.textBoxPassword = new TextBox();
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 25);
			this.label1.Name = "label1";
			this.label1.Text = "Сервер";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(16, 54);
			this.label2.Name = "label2";
			this.label2.Text = "База данных";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(16, 83);
			this.label3.Name = "label3";
			this.label3.Text = "Пользователь";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(16, 112);
			this.label4.Name = "label4";
			this.label4.Text = "Пароль";
			// 
			// textBoxServer
			// 
			this.textBoxServer.Location = new Point(120, 22);
			this.textBoxServer.Name = "textBoxServer";
			this.textBoxServer.Size = new Size(200, 20);
			this.textBoxServer.TabIndex = 0;
			// 
			// textBoxDatabase
			// 
			this.textBoxDatabase.Location = new Point(120, 51);
			this.textBoxDatabase.Name = "textBoxDatabase";
			this.textBoxDatabase.Size = new Size(200, 20);
			this.textBoxDatabase.TabIndex = 1;
			// 
			// textBoxLogin
			// 
			this.textBoxLogin.Location = new Point(120, 80);
			this.textBoxLogin.Name = "textBoxLogin";
			this.textBoxLogin.Size = new Size(200, 20);
			this.textBoxLogin.TabIndex = 2;
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new Point(120, 109);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPassword.Size = new Size(200, 20);
			this.textBoxPassword.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBoxServer);
			this.groupBox1.Controls.Add(this.textBoxDatabase);
			this.groupBox1.Controls.Add(this.textBoxLogin);
			this.groupBox1.Controls.Add(this.textBoxPassword);
			this.groupBox1.Location = new Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(340, 145);
			this.groupBox1.TabStop = false;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new Point(56, 170);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(112, 23);
			this.buttonOk.TabIndex = 4;
			this.buttonOk.Text = "Подключить";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new Point(196, 170);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(112, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// ConnectionForm
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(364, 205);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Подключение к базе данных";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
