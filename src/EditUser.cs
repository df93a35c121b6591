/*
 * Modal dialog that creates or edits one subscriber row in the Users table of one department,
 * using a caller-supplied SqlConnection that must already be open for the save and login checks.
 * On Load, InitUser fills the controls from the stored row, or from a row of constants when the
 * user id is 0. It also loads the department's rights groups, its free lines and the codec
 * classes. Save validates the fields, checks the phone number and login for duplicates, then
 * unlinks old lines, inserts or updates the row, reads the id back and links the chosen line
 * before closing with DialogResult.OK. Extra buttons generate a random login and password or test
 * whether a login is already taken.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
namespace SyveRen
{
	public class EditUser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxNum;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxLogin;
		private System.Windows.Forms.TextBox textBoxPass;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxLine;
		private System.Windows.Forms.TextBox textBoxMobile;
		private System.Windows.Forms.ComboBox comboBoxCodecs;
		private System.Windows.Forms.TextBox textBoxMail;
		private System.Windows.Forms.ComboBox comboBoxLineDelay;
		private System.Windows.Forms.ComboBox comboBoxMobDelay;
		private System.Windows.Forms.ComboBox comboBoxSpDelay;
		private System.Windows.Forms.ComboBox comboBoxMailDelay;
		private System.Windows.Forms.CheckBox checkBoxLineGr;
		private System.Windows.Forms.CheckBox checkBoxMobGr;
		private System.Windows.Forms.CheckBox checkBoxSpGr;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox comboBoxRights;
		private System.Windows.Forms.CheckBox checkBoxSecRing;
		private System.Windows.Forms.CheckBox checkBoxNoExtCall;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox textBoxForward;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textBoxJittBuf;
		private System.Windows.Forms.CheckBox checkBoxInternal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Department that scopes the rights groups, the lines list and the duplicate phone-number
		/// checks.
		/// </summary>
		private int DeptId;
		/// <summary>
		/// 0 means a new subscriber; after a successful save it holds the UserId read back from the
		/// Users table.
		/// </summary>
		private int UserId;
		private SqlConnection sqlconnect;
		/// <summary>
		/// Holds the Users (exactly one row), RightGroups and Lines tables loaded by InitUser.
		/// </summary>
		private DataSet ds_user;
		private DataRow row_user;
		/// <summary>
		/// Codec classes as last loaded by InitCodecsList; GetCodecId maps the selected display
		/// name back to an Id through it, so it must be filled before save.
		/// </summary>
		private DataSet ds_codecs;
		private System.Windows.Forms.Button buttonCheckLog;
		private System.Windows.Forms.Button buttonGenLog;
		private System.Windows.Forms.CheckBox checkBoxCallBack;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.RadioButton radioButtonSoftPh;
		private System.Windows.Forms.RadioButton radioButtonLine;
		private System.Windows.Forms.RadioButton radioButtonMob;
		public EditUser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// userid 0 opens the dialog for a new subscriber; the ids are only stored here, and all
		/// loading waits for the Load event.
		/// </summary>
		public EditUser(SqlConnection conn, int deptid, int userid)
		{
			sqlconnect = conn;
			DeptId = deptid;
			UserId = userid;

			InitializeComponent();
		}

		private void EditUser_Load(object sender, System.EventArgs e)
		{
			InitUser();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Index 0 is the edit entry that InitCodecsList puts first, not a codec class. Choosing it
		/// opens the codec editor modally, then reloads the list and selects the class with Id 1,
		/// so the previous choice is not kept. Items.Clear and SelectedIndex in the reload re-enter
		/// this handler with -1 or a class index, which do nothing.
		/// </summary>
		private void comboBoxCodecs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxCodecs.SelectedIndex == 0)
			{
				EditCodecs ec = new EditCodecs(sqlconnect);
				ec.ShowDialog();
				ec.Dispose();
				InitCodecsList(1);
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if(textBoxNum.Text.Length == 0)
			{
				MessageBox.Show("Введите номер абонента");
				return;
			}

			if(textBoxName.Text.Length == 0)
			{
				MessageBox.Show("Введите имя абонента");
				return;
			}

			if(comboBoxRights.SelectedValue == null)
			{
				MessageBox.Show("Задайте права абонента");
				return;
			}

			// MinJittBuf goes in as a parameter, so an empty box is stored as 0 rather than as
			// empty text.
			if(textBoxJittBuf.Text.Length == 0) textBoxJittBuf.Text = "0";

			// PttMode is 0 for softphone, 1 for line and 2 for mobile; with no radio button
			// checked, 2 is stored.
			int ptt;
			if(radioButtonSoftPh.Checked)
				ptt = 0;
			else if(radioButtonLine.Checked)
				ptt = 1;
			else
				ptt = 2;

			// Maps back by display name. Two classes with the same name would resolve to the first
			// one. Nothing selected gives -1.
			int codec = GetCodecId(Convert.ToString(comboBoxCodecs.SelectedItem));
			if(codec == -1)
			{
				MessageBox.Show("Выберите класс кодеков для софтфона или шлюза");
				return;
			}

			try
			{
				// The phone number must be unique among the other users of this department, which
				// are tied to it through their RightId, and then among the department's group-call
				// numbers. Both parameters are added once, so every later CommandText on this
				// command can use them.
				SqlCommand cm = new SqlCommand("SELECT COUNT(*) FROM Users,RightGroups WHERE RightId=Id AND PhoneNumber=@num AND UserId<>"+UserId.ToString()+" AND DepartmentId="+DeptId.ToString(), sqlconnect);
				cm.Parameters.AddWithValue("@num", textBoxNum.Text);
				cm.Parameters.AddWithValue("@login", textBoxLogin.Text);
				if((int)cm.ExecuteScalar() > 0)
				{
					MessageBox.Show("Номер '"+textBoxNum.Text+"' уже существует, введите другой номер абонента");
					return;
				}
				cm.CommandText = "SELECT COUNT(*) FROM GroupPhones WHERE PhoneNumber=@num AND DepartmentId="+DeptId.ToString();
				if((int)cm.ExecuteScalar() > 0)
				{
					MessageBox.Show("Номер группового вызова '"+textBoxNum.Text+"' уже существует, введите другой номер");
					return;
				}

				// Logins are checked only when one is entered, against all users in any department
				// and against gateway logins.
				if(textBoxLogin.Text.Length > 0)
				{
					cm.CommandText = "SELECT COUNT(*) FROM Users WHERE Login=@login AND UserId<>"+UserId.ToString();
					if((int)cm.ExecuteScalar() > 0)
					{
						MessageBox.Show("Логин '"+textBoxLogin.Text+"' уже существует, введите другой логин");
						return;
					}

					cm.CommandText = "SELECT COUNT(*) FROM IntGateways WHERE Login=@login";
					if((int)cm.ExecuteScalar() > 0)
					{
						MessageBox.Show("Логин '"+textBoxLogin.Text+"' уже существует, введите другой логин");
						return;
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return;
			}

			try
			{
				// Writes run as separate commands in this order: unlink every line held by this
				// UserId, insert or update the row, read the id back, link the chosen line. If a
				// later step throws, the earlier ones stay applied and the dialog stays open. For
				// a new user this first step frees lines stored with UserId 0. All text fields are
				// bound as parameters once, for every CommandText below.
				SqlCommand cm = new SqlCommand("UPDATE Lines SET UserId=NULL WHERE UserId="+UserId.ToString(), sqlconnect);
				cm.Parameters.AddWithValue("@num", textBoxNum.Text);
				cm.Parameters.AddWithValue("@name", textBoxName.Text);
				cm.Parameters.AddWithValue("@login", textBoxLogin.Text);
				cm.Parameters.AddWithValue("@pass", textBoxPass.Text);
				cm.Parameters.AddWithValue("@mobile", textBoxMobile.Text);
				cm.Parameters.AddWithValue("@forward", textBoxForward.Text);
				cm.Parameters.AddWithValue("@mail", textBoxMail.Text);
				cm.Parameters.AddWithValue("@jittbuf", textBoxJittBuf.Text);
				cm.ExecuteNonQuery();
				// Boolean columns are written as literal 1 or 0. The delay combos supply their
				// GetDelayTable Id, from 0 to 20.
				if(UserId == 0)
				{
					cm.CommandText = "INSERT INTO Users (PhoneNumber, Name, Login, Password, CodecClassId, RightId, Internal, "+
									 "MobileNumber, Forward, DisableExtCall, SecondRing, EMail, IndProfSoftPhBeg, IndProfLineBeg, "+
									 "IndProfMobBeg, IndProfVoiceMail, GroupSoftPh, GroupLine, GroupMob, PttMode, CallBack, MinJittBuf) "+
									 "VALUES("+
									 "@num,@name,@login,@pass,"+codec.ToString()+","+comboBoxRights.SelectedValue.ToString()+","+(checkBoxInternal.Checked?"1":"0")+","+
									 "@mobile,@forward,"+(checkBoxNoExtCall.Checked?"1":"0")+","+(checkBoxSecRing.Checked?"1":"0")+","+
									 "@mail,"+comboBoxSpDelay.SelectedValue.ToString()+","+comboBoxLineDelay.SelectedValue.ToString()+","+
									 comboBoxMobDelay.SelectedValue.ToString()+","+comboBoxMailDelay.SelectedValue.ToString()+","+(checkBoxSpGr.Checked?"1":"0")+","+(checkBoxLineGr.Checked?"1":"0")+","+(checkBoxMobGr.Checked?"1":"0")+","+ptt.ToString()+","+(checkBoxCallBack.Checked?"1":"0")+",@jittbuf)";
				}
				else
				{
					cm.CommandText = "UPDATE Users SET " + 
									 "PhoneNumber=@num,Name=@name,Login=@login,"+
									 "Password=@pass,CodecClassId="+codec.ToString()+",RightId="+comboBoxRights.SelectedValue.ToString()+",Internal="+(checkBoxInternal.Checked?"1":"0")+",MobileNumber=@mobile,Forward=@forward,"+
									 "DisableExtCall="+(checkBoxNoExtCall.Checked?"1":"0")+",SecondRing="+(checkBoxSecRing.Checked?"1":"0")+",EMail=@mail,"+
									 "IndProfSoftPhBeg="+comboBoxSpDelay.SelectedValue.ToString()+",IndProfLineBeg="+comboBoxLineDelay.SelectedValue.ToString()+","+
									 "IndProfMobBeg="+comboBoxMobDelay.SelectedValue.ToString()+",IndProfVoiceMail="+comboBoxMailDelay.SelectedValue.ToString()+",GroupSoftPh="+(checkBoxSpGr.Checked?"1":"0")+","+
									 "GroupLine="+(checkBoxLineGr.Checked?"1":"0")+",GroupMob="+(checkBoxMobGr.Checked?"1":"0")+",PttMode="+ptt.ToString()+","+
									 "CallBack="+(checkBoxCallBack.Checked?"1":"0")+",MinJittBuf=@jittbuf WHERE UserId="+UserId.ToString();
				}
				cm.ExecuteNonQuery();

				// определяем ид абонента
				cm.CommandText = "SELECT UserId FROM Users WHERE PhoneNumber=@num AND Name=@name AND RightId="+comboBoxRights.SelectedValue.ToString();
				// ExecuteScalar returns the first matching row, so two users with the same number,
				// name and rights give whichever comes first. No match returns null, and the
				// unboxing cast throws into the catch below.
				UserId = (int)cm.ExecuteScalar();

				// назначение линии абоненту
				int c = (int)comboBoxLine.SelectedValue;
				if(c != 0)
				{
					cm.CommandText = "UPDATE Lines SET UserId="+UserId.ToString()+" WHERE Id="+c.ToString();
					cm.ExecuteNonQuery();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void textBoxNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Control characters pass so that Backspace and clipboard shortcuts still work; pasted
			// text is filtered in TextChanged.
			if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true;
		}

		private void textBoxNum_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The whole box is cleared rather than trimmed when it has more than 30 characters
				// or any non-digit, for example after a paste. Setting Text re-enters this
				// handler, and the empty string passes both checks.
				if(textBoxNum.Text.Length > 30)
				{
					textBoxNum.Text = "";
					return;
				}
				foreach(char a in textBoxNum.Text.ToCharArray())
				{
					if(!char.IsDigit(a))
					{
						textBoxNum.Text = "";
						return;
					}
				}
			}
			catch
			{
				textBoxNum.Text = "";
			}
		}

		private void textBoxJittBuf_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The value is clamped to 0..1000: typing 1500 yields 1000. Empty or unparsable
				// text, including a number too large for int, becomes 0, so clearing the box shows
				// 0 at once. Each reset re-enters the handler with an in-range value, which ends
				// the recursion.
				int i = int.Parse(textBoxJittBuf.Text);
				if(i < 0) textBoxJittBuf.Text = "0";
				if(i > 1000) textBoxJittBuf.Text = "1000";
			}
			catch
			{
				textBoxJittBuf.Text = "0";
			}
		}

		private void textBoxJittBuf_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true;
		}

		private void buttonGenLog_Click(object sender, System.EventArgs e)
		{
			System.Threading.Thread.Sleep(1);
			RandomNumberGenerator ran = RandomNumberGenerator.Create();
			string nlogin;

			// The do loop always runs at least once, so this start value only needs to be
			// non-zero.
			int c = 1;
			do
			{
				// Format 000000 pads to at least six digits and Substring keeps the leading six:
				// 42 gives 000042, and 1234567890 gives 123456. The loop repeats until no Users
				// row has the login; gateway logins are only checked at save.
				nlogin = NextRandom(ran).ToString("000000").Substring(0, 6);
				// Генерация 6-и цифр
				try
				{
					SqlCommand cm = new SqlCommand("SELECT COUNT(*) FROM Users WHERE Login='"+nlogin+"'", sqlconnect);
					c = (int)cm.ExecuteScalar();
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.ToString());
					return;
				}
			}
			while(c!=0);

			textBoxLogin.Text = nlogin;
			// The password takes the leading four digits in the same way, for example 987654321
			// gives 9876. It is not compared against anything.
			textBoxPass.Text = NextRandom(ran).ToString("0000").Substring(0,4);
		}

		// неотрицательное случайное число
		private static int NextRandom(RandomNumberGenerator rng)
		{
			byte[] buf = new byte[4];
			rng.GetBytes(buf);
			// Masking the sign bit maps the four random bytes onto 0..2147483647, so the ToString
			// formats above never get a minus sign.
			return BitConverter.ToInt32(buf, 0) & 0x7FFFFFFF;
		}

		private void buttonCheckLog_Click(object sender, System.EventArgs e)
		{
			// Both fields must be filled, although only the login is checked.
			if(textBoxLogin.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Логин пустой, введите логин или нажмите кнопку 'Создать логин/пароль'", "Ошибка");
				return;
			}
			if(textBoxPass.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Пароль пустой, введите пароль или нажмите кнопку 'Создать логин/пароль'", "Ошибка");
				return;
			}
			try
			{
				// Gateway logins count too, as on save.
				SqlCommand cm = new SqlCommand("SELECT (SELECT COUNT(*) FROM Users WHERE Login=@login AND UserId<>"+UserId.ToString()+")+(SELECT COUNT(*) FROM IntGateways WHERE Login=@login)", sqlconnect);
				cm.Parameters.AddWithValue("@login", textBoxLogin.Text);
				// The count adds both tables, so any non-zero total means another user (this
				// UserId excluded) or a gateway already has the login. The check only reports its
				// result and writes nothing.
				if((int)cm.ExecuteScalar() > 0)
				{
					System.Windows.Forms.MessageBox.Show("Такой логин уже закреплен за другим договором", "Проверка логина");
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Проверка пройдена успешно. Логин уникален", "Проверка логина");
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds designer-created non-control components; the child controls are
			// disposed through base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxNum = new System.Windows.Forms.TextBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxLogin = new System.Windows.Forms.TextBox();
			this.textBoxPass = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxLine = new System.Windows.Forms.ComboBox();
			this.textBoxMobile = new System.Windows.Forms.TextBox();
			this.comboBoxCodecs = new System.Windows.Forms.ComboBox();
			this.textBoxMail = new System.Windows.Forms.TextBox();
			this.comboBoxLineDelay = new System.Windows.Forms.ComboBox();
			this.comboBoxMobDelay = new System.Windows.Forms.ComboBox();
			this.comboBoxSpDelay = new System.Windows.Forms.ComboBox();
			this.comboBoxMailDelay = new System.Windows.Forms.ComboBox();
			this.checkBoxLineGr = new System.Windows.Forms.CheckBox();
			this.checkBoxMobGr = new System.Windows.Forms.CheckBox();
			this.checkBoxSpGr = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBoxRights = new System.Windows.Forms.ComboBox();
			this.checkBoxSecRing = new System.Windows.Forms.CheckBox();
			this.checkBoxNoExtCall = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textBoxForward = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonSoftPh = new System.Windows.Forms.RadioButton();
			this.radioButtonLine = new System.Windows.Forms.RadioButton();
			this.label16 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.checkBoxCallBack = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.textBoxJittBuf = new System.Windows.Forms.TextBox();
			this.checkBoxInternal = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCheckLog = new System.Windows.Forms.Button();
			this.buttonGenLog = new System.Windows.Forms.Button();
			this.radioButtonMob = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxNum
			// 
			this.textBoxNum.Location = new System.Drawing.Point(201, 15);
			this.textBoxNum.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxNum.Name = "textBoxNum";
			this.textBoxNum.Size = new System.Drawing.Size(61, 20);
			this.textBoxNum.TabIndex = 0;
			this.textBoxNum.TextChanged += new System.EventHandler(this.textBoxNum_TextChanged);
			this.textBoxNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNum_KeyPress);
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(442, 16);
			this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(173, 20);
			this.textBoxName.TabIndex = 1;
			// 
			// textBoxLogin
			// 
			this.textBoxLogin.Location = new System.Drawing.Point(62, 49);
			this.textBoxLogin.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxLogin.Name = "textBoxLogin";
			this.textBoxLogin.Size = new System.Drawing.Size(84, 20);
			this.textBoxLogin.TabIndex = 2;
			// 
			// textBoxPass
			// 
			this.textBoxPass.Location = new System.Drawing.Point(238, 49);
			this.textBoxPass.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxPass.Name = "textBoxPass";
			this.textBoxPass.Size = new System.Drawing.Size(84, 20);
			this.textBoxPass.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 20);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(151, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Внутренний номер абонента";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(351, 18);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Имя абонента";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 50);
			this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Логин";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(171, 51);
			this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Пароль";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 35);
			this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(99, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Внутренняя линия";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 60);
			this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(101, 13);
			this.label6.TabIndex = 9;
			this.label6.Text = "Мобильный номер";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 85);
			this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(188, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "Софтфон или одноканальный шлюз";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(5, 110);
			this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(139, 13);
			this.label8.TabIndex = 11;
			this.label8.Text = "Адрес электронной почты";
			// 
			// comboBoxLine
			// 
			this.comboBoxLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLine.FormattingEnabled = true;
			this.comboBoxLine.Location = new System.Drawing.Point(200, 32);
			this.comboBoxLine.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxLine.Name = "comboBoxLine";
			this.comboBoxLine.Size = new System.Drawing.Size(158, 21);
			this.comboBoxLine.TabIndex = 12;
			// 
			// textBoxMobile
			// 
			this.textBoxMobile.Location = new System.Drawing.Point(200, 57);
			this.textBoxMobile.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxMobile.Name = "textBoxMobile";
			this.textBoxMobile.Size = new System.Drawing.Size(158, 20);
			this.textBoxMobile.TabIndex = 13;
			// 
			// comboBoxCodecs
			// 
			this.comboBoxCodecs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCodecs.FormattingEnabled = true;
			this.comboBoxCodecs.Location = new System.Drawing.Point(200, 82);
			this.comboBoxCodecs.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxCodecs.Name = "comboBoxCodecs";
			this.comboBoxCodecs.Size = new System.Drawing.Size(158, 21);
			this.comboBoxCodecs.TabIndex = 14;
			this.comboBoxCodecs.SelectedIndexChanged += new System.EventHandler(this.comboBoxCodecs_SelectedIndexChanged);
			// 
			// textBoxMail
			// 
			this.textBoxMail.Location = new System.Drawing.Point(200, 107);
			this.textBoxMail.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxMail.Name = "textBoxMail";
			this.textBoxMail.Size = new System.Drawing.Size(158, 20);
			this.textBoxMail.TabIndex = 15;
			// 
			// comboBoxLineDelay
			// 
			this.comboBoxLineDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLineDelay.FormattingEnabled = true;
			this.comboBoxLineDelay.Location = new System.Drawing.Point(380, 32);
			this.comboBoxLineDelay.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxLineDelay.Name = "comboBoxLineDelay";
			this.comboBoxLineDelay.Size = new System.Drawing.Size(54, 21);
			this.comboBoxLineDelay.TabIndex = 16;
			// 
			// comboBoxMobDelay
			// 
			this.comboBoxMobDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMobDelay.FormattingEnabled = true;
			this.comboBoxMobDelay.Location = new System.Drawing.Point(380, 57);
			this.comboBoxMobDelay.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxMobDelay.Name = "comboBoxMobDelay";
			this.comboBoxMobDelay.Size = new System.Drawing.Size(54, 21);
			this.comboBoxMobDelay.TabIndex = 17;
			// 
			// comboBoxSpDelay
			// 
			this.comboBoxSpDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSpDelay.FormattingEnabled = true;
			this.comboBoxSpDelay.Location = new System.Drawing.Point(380, 82);
			this.comboBoxSpDelay.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxSpDelay.Name = "comboBoxSpDelay";
			this.comboBoxSpDelay.Size = new System.Drawing.Size(54, 21);
			this.comboBoxSpDelay.TabIndex = 18;
			// 
			// comboBoxMailDelay
			// 
			this.comboBoxMailDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMailDelay.FormattingEnabled = true;
			this.comboBoxMailDelay.Location = new System.Drawing.Point(380, 107);
			this.comboBoxMailDelay.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxMailDelay.Name = "comboBoxMailDelay";
			this.comboBoxMailDelay.Size = new System.Drawing.Size(54, 21);
			this.comboBoxMailDelay.TabIndex = 19;
			// 
			// checkBoxLineGr
			// 
			this.checkBoxLineGr.AutoSize = true;
			this.checkBoxLineGr.Location = new System.Drawing.Point(480, 36);
			this.checkBoxLineGr.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxLineGr.Name = "checkBoxLineGr";
			this.checkBoxLineGr.Size = new System.Drawing.Size(15, 14);
			this.checkBoxLineGr.TabIndex = 20;
			this.checkBoxLineGr.UseVisualStyleBackColor = true;
			// 
			// checkBoxMobGr
			// 
			this.checkBoxMobGr.AutoSize = true;
			this.checkBoxMobGr.Location = new System.Drawing.Point(480, 60);
			this.checkBoxMobGr.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxMobGr.Name = "checkBoxMobGr";
			this.checkBoxMobGr.Size = new System.Drawing.Size(15, 14);
			this.checkBoxMobGr.TabIndex = 21;
			this.checkBoxMobGr.UseVisualStyleBackColor = true;
			// 
			// checkBoxSpGr
			// 
			this.checkBoxSpGr.AutoSize = true;
			this.checkBoxSpGr.Location = new System.Drawing.Point(480, 85);
			this.checkBoxSpGr.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxSpGr.Name = "checkBoxSpGr";
			this.checkBoxSpGr.Size = new System.Drawing.Size(15, 14);
			this.checkBoxSpGr.TabIndex = 22;
			this.checkBoxSpGr.UseVisualStyleBackColor = true;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(351, 52);
			this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 13);
			this.label9.TabIndex = 24;
			this.label9.Text = "Права";
			// 
			// comboBoxRights
			// 
			this.comboBoxRights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRights.FormattingEnabled = true;
			this.comboBoxRights.Location = new System.Drawing.Point(442, 48);
			this.comboBoxRights.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxRights.Name = "comboBoxRights";
			this.comboBoxRights.Size = new System.Drawing.Size(173, 21);
			this.comboBoxRights.TabIndex = 25;
			// 
			// checkBoxSecRing
			// 
			this.checkBoxSecRing.AutoSize = true;
			this.checkBoxSecRing.Location = new System.Drawing.Point(470, 221);
			this.checkBoxSecRing.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxSecRing.Name = "checkBoxSecRing";
			this.checkBoxSecRing.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBoxSecRing.Size = new System.Drawing.Size(142, 17);
			this.checkBoxSecRing.TabIndex = 26;
			this.checkBoxSecRing.Text = "Прием второго звонка";
			this.checkBoxSecRing.UseVisualStyleBackColor = true;
			// 
			// checkBoxNoExtCall
			// 
			this.checkBoxNoExtCall.AutoSize = true;
			this.checkBoxNoExtCall.Location = new System.Drawing.Point(17, 250);
			this.checkBoxNoExtCall.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxNoExtCall.Name = "checkBoxNoExtCall";
			this.checkBoxNoExtCall.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBoxNoExtCall.Size = new System.Drawing.Size(184, 17);
			this.checkBoxNoExtCall.TabIndex = 27;
			this.checkBoxNoExtCall.Text = "Не принимать внешние звонки";
			this.checkBoxNoExtCall.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 222);
			this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(87, 13);
			this.label10.TabIndex = 28;
			this.label10.Text = "Переадресация";
			// 
			// textBoxForward
			// 
			this.textBoxForward.Location = new System.Drawing.Point(210, 218);
			this.textBoxForward.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxForward.Name = "textBoxForward";
			this.textBoxForward.Size = new System.Drawing.Size(157, 20);
			this.textBoxForward.TabIndex = 29;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.checkBoxCallBack);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.textBoxJittBuf);
			this.groupBox1.Controls.Add(this.checkBoxInternal);
			this.groupBox1.Controls.Add(this.textBoxForward);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.checkBoxNoExtCall);
			this.groupBox1.Controls.Add(this.checkBoxSecRing);
			this.groupBox1.Controls.Add(this.comboBoxRights);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxPass);
			this.groupBox1.Controls.Add(this.textBoxLogin);
			this.groupBox1.Controls.Add(this.textBoxName);
			this.groupBox1.Controls.Add(this.textBoxNum);
			this.groupBox1.Location = new System.Drawing.Point(24, 22);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox1.Size = new System.Drawing.Size(628, 282);
			this.groupBox1.TabIndex = 30;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radioButtonMob);
			this.groupBox2.Controls.Add(this.radioButtonSoftPh);
			this.groupBox2.Controls.Add(this.radioButtonLine);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.checkBoxSpGr);
			this.groupBox2.Controls.Add(this.checkBoxMobGr);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.checkBoxLineGr);
			this.groupBox2.Controls.Add(this.comboBoxSpDelay);
			this.groupBox2.Controls.Add(this.comboBoxMobDelay);
			this.groupBox2.Controls.Add(this.comboBoxLineDelay);
			this.groupBox2.Controls.Add(this.textBoxMail);
			this.groupBox2.Controls.Add(this.comboBoxCodecs);
			this.groupBox2.Controls.Add(this.textBoxMobile);
			this.groupBox2.Controls.Add(this.comboBoxMailDelay);
			this.groupBox2.Controls.Add(this.comboBoxLine);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Location = new System.Drawing.Point(9, 80);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(610, 131);
			this.groupBox2.TabIndex = 38;
			this.groupBox2.TabStop = false;
			// 
			// radioButtonSoftPh
			// 
			this.radioButtonSoftPh.AutoSize = true;
			this.radioButtonSoftPh.Location = new System.Drawing.Point(559, 85);
			this.radioButtonSoftPh.Name = "radioButtonSoftPh";
			this.radioButtonSoftPh.Size = new System.Drawing.Size(14, 13);
			this.radioButtonSoftPh.TabIndex = 39;
			this.radioButtonSoftPh.TabStop = true;
			this.radioButtonSoftPh.UseVisualStyleBackColor = true;
			// 
			// radioButtonLine
			// 
			this.radioButtonLine.AutoSize = true;
			this.radioButtonLine.Location = new System.Drawing.Point(559, 35);
			this.radioButtonLine.Name = "radioButtonLine";
			this.radioButtonLine.Size = new System.Drawing.Size(14, 13);
			this.radioButtonLine.TabIndex = 38;
			this.radioButtonLine.TabStop = true;
			this.radioButtonLine.UseVisualStyleBackColor = true;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(531, 12);
			this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(63, 13);
			this.label16.TabIndex = 37;
			this.label16.Text = "PTT вызов";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(376, 12);
			this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(58, 13);
			this.label13.TabIndex = 32;
			this.label13.Text = "Задержка";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(198, 12);
			this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(99, 13);
			this.label12.TabIndex = 31;
			this.label12.Text = "Параметры линий";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(5, 12);
			this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(89, 13);
			this.label11.TabIndex = 30;
			this.label11.Text = "Линии абонента";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(445, 12);
			this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(74, 13);
			this.label14.TabIndex = 33;
			this.label14.Text = "Групп. вызов";
			// 
			// checkBoxCallBack
			// 
			this.checkBoxCallBack.AutoSize = true;
			this.checkBoxCallBack.Location = new System.Drawing.Point(389, 221);
			this.checkBoxCallBack.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxCallBack.Name = "checkBoxCallBack";
			this.checkBoxCallBack.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBoxCallBack.Size = new System.Drawing.Size(68, 17);
			this.checkBoxCallBack.TabIndex = 37;
			this.checkBoxCallBack.Text = "CallBack";
			this.checkBoxCallBack.UseVisualStyleBackColor = true;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(385, 251);
			this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(179, 13);
			this.label15.TabIndex = 36;
			this.label15.Text = "Миним. джит. буф.  для софтфона";
			// 
			// textBoxJittBuf
			// 
			this.textBoxJittBuf.Location = new System.Drawing.Point(568, 248);
			this.textBoxJittBuf.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxJittBuf.Name = "textBoxJittBuf";
			this.textBoxJittBuf.Size = new System.Drawing.Size(44, 20);
			this.textBoxJittBuf.TabIndex = 35;
			this.textBoxJittBuf.TextChanged += new System.EventHandler(this.textBoxJittBuf_TextChanged);
			this.textBoxJittBuf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxJittBuf_KeyPress);
			// 
			// checkBoxInternal
			// 
			this.checkBoxInternal.AutoSize = true;
			this.checkBoxInternal.Location = new System.Drawing.Point(209, 250);
			this.checkBoxInternal.Margin = new System.Windows.Forms.Padding(2);
			this.checkBoxInternal.Name = "checkBoxInternal";
			this.checkBoxInternal.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBoxInternal.Size = new System.Drawing.Size(159, 17);
			this.checkBoxInternal.TabIndex = 34;
			this.checkBoxInternal.Text = "Внутренний пользователь";
			this.checkBoxInternal.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(477, 313);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(135, 23);
			this.buttonCancel.TabIndex = 32;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(338, 313);
			this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(135, 23);
			this.buttonSave.TabIndex = 31;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCheckLog
			// 
			this.buttonCheckLog.Location = new System.Drawing.Point(199, 313);
			this.buttonCheckLog.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCheckLog.Name = "buttonCheckLog";
			this.buttonCheckLog.Size = new System.Drawing.Size(135, 23);
			this.buttonCheckLog.TabIndex = 34;
			this.buttonCheckLog.Text = "Проверить логин/пароль";
			this.buttonCheckLog.UseVisualStyleBackColor = true;
			this.buttonCheckLog.Click += new System.EventHandler(this.buttonCheckLog_Click);
			// 
			// buttonGenLog
			// 
			this.buttonGenLog.Location = new System.Drawing.Point(59, 313);
			this.buttonGenLog.Margin = new System.Windows.Forms.Padding(2);
			this.buttonGenLog.Name = "buttonGenLog";
			this.buttonGenLog.Size = new System.Drawing.Size(135, 23);
			this.buttonGenLog.TabIndex = 33;
			this.buttonGenLog.Text = "Создать логин/пароль";
			this.buttonGenLog.UseVisualStyleBackColor = true;
			this.buttonGenLog.Click += new System.EventHandler(this.buttonGenLog_Click);
			// 
			// radioButtonMob
			// 
			this.radioButtonMob.AutoSize = true;
			this.radioButtonMob.Location = new System.Drawing.Point(559, 60);
			this.radioButtonMob.Name = "radioButtonMob";
			this.radioButtonMob.Size = new System.Drawing.Size(14, 13);
			this.radioButtonMob.TabIndex = 40;
			this.radioButtonMob.TabStop = true;
			this.radioButtonMob.UseVisualStyleBackColor = true;
			// 
			// EditUser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(678, 345);
			this.Controls.Add(this.buttonCheckLog);
			this.Controls.Add(this.buttonGenLog);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditUser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Редактирование параметров пользователя";
			this.Load += new System.EventHandler(this.EditUser_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region functions
		// получить таблицу с задержкой
		private DataTable GetDelayTable()
		{
			// Builds 21 rows. Id i shows i*5 seconds for i from 0 to 19 (Id 7 shows 35), and Id 20
			// is the off entry. Each delay combo gets a fresh table, because binding one DataTable
			// to several combos would share its CurrencyManager and move their selections
			// together.
			DataTable table = new DataTable();
			table.Columns.AddRange(new DataColumn[]{
													   new DataColumn("Id", typeof(int)),
													   new DataColumn("Sec", typeof(string))});
			// 0-0c, 1-5c ... 19-95c, 20-Выкл
			for(int i=0; i<20; i++)
			{
				// Sec is a string column, so the DataTable stores the int i*5 as its text form.
				table.Rows.Add(new object[]{i,i*5});
			}
			table.Rows.Add(new object[]{20,"Выкл"});
			return table;
		}

		// Заполняем список классов кодеков
		private bool InitCodecsList(int cc)
		{
			try
			{
				// On a load failure the form is closed and false is returned, and the combo is
				// left unfilled.
				SqlDataAdapter spcmd = new SqlDataAdapter("SELECT Id, ClassName FROM CodecClass", sqlconnect);
				ds_codecs = new DataSet();
				spcmd.Fill(ds_codecs, "CodecClass");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				Close();
				return false;
			}

			// cj is the combo index of each class, and 0 is the edit entry, so the first class
			// sits at 1. The class whose Id equals cc is selected, and cc 0 selects the first
			// class. An Id found in no row leaves nothing selected, since Items.Clear reset the
			// index to -1.
			int cj = 0;
			comboBoxCodecs.Items.Clear();
			comboBoxCodecs.Items.Add("Редактировать");
			cj++;
			foreach (DataRow _rs in ds_codecs.Tables["CodecClass"].Rows)
			{
				comboBoxCodecs.Items.Add(_rs["ClassName"].ToString());
				if ((int)_rs["Id"] == cc || cc == 0 && cj == 1)
					comboBoxCodecs.SelectedIndex = cj;
				cj++;
			}

			return true;
		}

		private void InitUser()
		{
			int c = 0;

			try
			{
				SqlDataAdapter spcmd;
				// A new user gets a one-row SELECT of constants shaped like a stored row, so the
				// binding code below fills in the defaults: voice-mail delay 20 (off), group line
				// on, internal on, PTT softphone.
				if(UserId == 0)	// Новый пользователь
				{
					spcmd = new SqlDataAdapter("SELECT PhoneNumber='', Name='', Login='', Password='', CodecClassId=0, RightId=0, "+
											   "Internal=CAST(1 AS bit), MinJittBuf=0, MobileNumber='', Forward='', DisableExtCall=CAST(0 AS bit), SecondRing=CAST(0 AS bit), EMail='', IndProfSoftPhBeg=0, IndProfLineBeg=0, "+
											   "IndProfMobBeg=0, IndProfVoiceMail=20, GroupSoftPh=CAST(0 AS bit), GroupLine=CAST(1 AS bit), GroupMob=CAST(0 AS bit), PttMode=0, CallBack=CAST(0 AS bit)", sqlconnect);
				}
				else	// Редактирование параметров
				{
					// читаем таблицу пользователей
					spcmd = new SqlDataAdapter("SELECT PhoneNumber, Name, Login, Password, CodecClassId, RightId, Internal, MinJittBuf, MobileNumber, "+
											   "Forward, DisableExtCall, SecondRing, EMail, IndProfSoftPhBeg, IndProfLineBeg, IndProfMobBeg, IndProfVoiceMail, "+
											   "GroupSoftPh, GroupLine, GroupMob, PttMode, CallBack FROM Users WHERE UserId="+UserId.ToString(), sqlconnect);
				}
				ds_user = new DataSet();
				spcmd.Fill(ds_user, "Users");

				// читаем таблицу прав пользователей
				spcmd = new SqlDataAdapter("SELECT Id, Description FROM RightGroups WHERE DepartmentId="+DeptId.ToString(), sqlconnect);
				spcmd.Fill(ds_user, "RightGroups");

				// Lists lines on gateways whose rights group belongs to this department. Only free
				// lines (UserId NULL or 0) and the line this user holds are included, plus a
				// no-line row with Id 0 and UserId 0.
				spcmd = new SqlDataAdapter("SELECT DISTINCT Lines.Id, UserId, Descr=(IntGateways.GwName+' : '+PortNumber+' ('+Description+')') "+
										   "FROM Lines, IntGateways WHERE Lines.GwId=IntGateways.Id AND IntGateways.RightId IN"+
										   "(SELECT Id FROM RightGroups WHERE DepartmentId = "+DeptId.ToString()+") AND (UserId IS NULL OR UserId=0 OR UserId="+UserId.ToString()+")"+
										   "UNION SELECT Id=0, UserId=0, Descr='Линия не выбрана'", sqlconnect);
				spcmd.Fill(ds_user, "Lines");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
				Close();
				return;
			}

			// Exactly one row is required, so a stored UserId that matches nothing closes the
			// dialog.
			if(ds_user.Tables["Users"].Rows.Count != 1)
			{
				MessageBox.Show("Не найдены параметры абонента UserId="+UserId.ToString());
				Close();
				return;
			}
			if(ds_user.Tables["RightGroups"].Rows.Count == 0)
			{
				MessageBox.Show("Не определены права абонентов для данного подразделения");
				Close();
				return;
			}

			row_user = ds_user.Tables["Users"].Rows[0];
			textBoxNum.Text = row_user["PhoneNumber"].ToString();
			textBoxName.Text = row_user["Name"].ToString();
			textBoxLogin.Text = row_user["Login"].ToString();
			textBoxPass.Text = row_user["Password"].ToString();
			textBoxMobile.Text = row_user["MobileNumber"].ToString();
			textBoxMail.Text = row_user["EMail"].ToString();
			textBoxForward.Text = row_user["Forward"].ToString();
			textBoxJittBuf.Text = row_user["MinJittBuf"].ToString();
			// Bit columns arrive as boxed bool, so Equals(true) is false for DBNull as well as for
			// false.
			checkBoxLineGr.Checked = row_user["GroupLine"].Equals(true);
			checkBoxMobGr.Checked = row_user["GroupMob"].Equals(true);
			checkBoxSpGr.Checked = row_user["GroupSoftPh"].Equals(true);
			// PttMode 0 and 1 select softphone and line; any other value, including NULL, selects
			// mobile.
			radioButtonSoftPh.Checked = row_user["PttMode"].Equals(0);
			radioButtonLine.Checked = row_user["PttMode"].Equals(1);
			radioButtonMob.Checked = !radioButtonSoftPh.Checked && !radioButtonLine.Checked;
			checkBoxCallBack.Checked = row_user["CallBack"].Equals(true);
			checkBoxSecRing.Checked = row_user["SecondRing"].Equals(true);
			checkBoxNoExtCall.Checked = row_user["DisableExtCall"].Equals(true);

			comboBoxRights.Items.Clear();
			comboBoxRights.DataSource = ds_user.Tables["RightGroups"];
			comboBoxRights.ValueMember = "Id";
			comboBoxRights.DisplayMember = "Description";
			comboBoxRights.SelectedValue = row_user["RightId"];

			// определяем связанную с абонентом линию
			c = 0;
			// Takes the first Lines row whose UserId equals this user's id; NULL never matches.
			// For a new user (0) this can be the no-line row or a free line stored with UserId 0,
			// since both carry 0.
			foreach (DataRow _rs in ds_user.Tables["Lines"].Rows)
			{
				if(_rs["UserId"].Equals(UserId))
				{
					c = (int)_rs["Id"];
					break;
				}
			}

			comboBoxLine.Items.Clear();
			comboBoxLine.DataSource = ds_user.Tables["Lines"];
			comboBoxLine.ValueMember = "Id";
			comboBoxLine.DisplayMember = "Descr";
			comboBoxLine.SelectedValue = c;

			// InitCodecsList reports and closes on its own failure. This adds a second message and
			// returns before the delay combos are bound.
			if(!InitCodecsList((int)row_user["CodecClassId"]))
			{
				MessageBox.Show("Не удалось загрузить классы кодеков");
				Close();
				return;
			}

			comboBoxLineDelay.Items.Clear();
			comboBoxLineDelay.DataSource = GetDelayTable();
			comboBoxLineDelay.ValueMember = "Id";
			comboBoxLineDelay.DisplayMember = "Sec";
			// The delay columns store the GetDelayTable Id from 0 to 20, not seconds: a stored 3
			// shows as 15.
			comboBoxLineDelay.SelectedValue  = (int)row_user["IndProfLineBeg"];

			comboBoxMobDelay.Items.Clear();
			comboBoxMobDelay.DataSource = GetDelayTable();
			comboBoxMobDelay.ValueMember = "Id";
			comboBoxMobDelay.DisplayMember = "Sec";
			comboBoxMobDelay.SelectedValue  = (int)row_user["IndProfMobBeg"];

			comboBoxSpDelay.Items.Clear();
			comboBoxSpDelay.DataSource = GetDelayTable();
			comboBoxSpDelay.ValueMember = "Id";
			comboBoxSpDelay.DisplayMember = "Sec";
			comboBoxSpDelay.SelectedValue  = (int)row_user["IndProfSoftPhBeg"];

			comboBoxMailDelay.Items.Clear();
			comboBoxMailDelay.DataSource = GetDelayTable();
			comboBoxMailDelay.ValueMember = "Id";
			comboBoxMailDelay.DisplayMember = "Sec";
			comboBoxMailDelay.SelectedValue  = (int)row_user["IndProfVoiceMail"];

			checkBoxInternal.Checked = row_user["Internal"].Equals(true);
		}

		// Получить id кодека
		private int GetCodecId(string cn)
		{
			foreach(DataRow row in ds_codecs.Tables["CodecClass"].Rows)
			{
				// This is a linear match on the display name. The edit entry's text gives -1
				// unless a class has the same name.
				if(row["ClassName"].ToString() == cn) return (int)row["Id"];
			}
			return -1;
		}
		#endregion
	}
}
