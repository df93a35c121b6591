/*
 * Edits a single group-call route in GroupRoutes, linking a group phone to one department user
 * with a first and a last ring step. The form gets a connection, a department id, a group phone id
 * and a route id, where a route id of zero means a new route. On Load it refuses to open once the
 * phone already has 16 routes; otherwise InitLine fills the user list and the two step lists from
 * the database and preselects the current values. Save inserts or updates the row and closes with
 * OK, and Cancel closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace SyveRen
{
  public class EditGrPhUser : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
		private SqlConnection sqlconnect;
		/// <summary>
		/// DepartId filters the user list, GrPhoneId is the group phone the route belongs to, and
		/// GrPhUserId is the GroupRoutes Id being edited, or 0 for a new route.
		/// </summary>
		private int DepartId,GrPhoneId,GrPhUserId;
		private DataSet ds_grphuser;
		/// <summary>
		/// The single row of the "GroupRoutes" table read by InitLine; its values seed the three
		/// combo boxes.
		/// </summary>
		private DataRow row_grphuser;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxUser;
		private System.Windows.Forms.ComboBox comboBoxFirst;
		private System.Windows.Forms.ComboBox comboBoxLast;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;

		public EditGrPhUser()
		{
			// Leaves the connection null and all three ids zero.
			InitializeComponent();
		}

		public EditGrPhUser(SqlConnection conn,int departid,int grphid,int grphuser)
		{
			// Fields are stored before InitializeComponent, since Load and the handlers it wires
			// read them.
			sqlconnect   = conn;
			DepartId    = departid;
			GrPhoneId   = grphid;
			GrPhUserId  = grphuser;
			
			InitializeComponent();
		}
		
		private void EditGrPhUser_Load(object sender, System.EventArgs e)
		{
			try  {
				// Counts routes already attached to this phone. The check also runs for edits, so
				// an existing route can't be opened either once the phone has 16.
				SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM GroupRoutes WHERE PhoneId=@Id",sqlconnect);
				cmd.Parameters.AddWithValue("@Id", GrPhoneId);
				int count = (int)cmd.ExecuteScalar();
				if( count >= 16 )  {
					MessageBox.Show("Количество абонентов группового вызова не может быть более 16");
					// Closes with OK rather than Cancel when the limit is reached.
					DialogResult = DialogResult.OK;
					Close();
					return;
				}
			}
			catch(Exception ex)  {
				MessageBox.Show(ex.ToString());
				// On a query error the form stays open without calling InitLine, so the combo
				// boxes stay unbound.
				return;
			}
			
			InitLine();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if( comboBoxUser.SelectedValue == null )  {
				MessageBox.Show("Выберите абонента");
				return;
			}

			try  {
				
				SqlCommand cmd = new SqlCommand("",sqlconnect);
				
				// A zero route id selects INSERT, and any other value selects an UPDATE of that
				// row by Id.
				if( GrPhUserId==0) // insert new row
					cmd.CommandText = "INSERT INTO GroupRoutes (PhoneId,UserId,FirstGroupRing,LastGroupRing) " +
														"VALUES(@PhoneId,@UserId,@First,@Last)";
				else // update exist row
					cmd.CommandText = "UPDATE GroupRoutes SET UserId=@UserId," +
                                                              "FirstGroupRing=@First," +
                                                              "LastGroupRing=@Last WHERE Id=@Id";
				// Both statements receive the same five parameters, and each uses only the ones it
				// names. First and Last store the step Id (0 to 36), not the seconds text shown.
				cmd.Parameters.AddWithValue("@PhoneId", GrPhoneId);
				cmd.Parameters.AddWithValue("@UserId", comboBoxUser.SelectedValue);
				cmd.Parameters.AddWithValue("@First", comboBoxFirst.SelectedValue);
				cmd.Parameters.AddWithValue("@Last", comboBoxLast.SelectedValue);
				cmd.Parameters.AddWithValue("@Id", GrPhUserId);
																	
				cmd.ExecuteNonQuery();
				
			}
			catch (Exception ex)  {
				// A failed command keeps the form open so the user can retry or cancel.
				MessageBox.Show(ex.ToString());
				return;
			}
			
			DialogResult = DialogResult.OK;
			Close();
		}

		
		
		#region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )  {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

		/// <summary>
		/// Builds and positions the controls and wires Load and both Click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxUser = new System.Windows.Forms.ComboBox();
			this.comboBoxFirst = new System.Windows.Forms.ComboBox();
			this.comboBoxLast = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Абонент";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(26, 73);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(109, 17);
			this.label2.TabIndex = 1;
			this.label2.Text = "Начало вызова";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(26, 113);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(133, 17);
			this.label3.TabIndex = 2;
			this.label3.Text = "Окончание вызова";
			// 
			// comboBoxUser
			// 
			this.comboBoxUser.FormattingEnabled = true;
			this.comboBoxUser.Location = new System.Drawing.Point(206, 30);
			this.comboBoxUser.Name = "comboBoxUser";
			this.comboBoxUser.Size = new System.Drawing.Size(200, 24);
			this.comboBoxUser.TabIndex = 3;
			// 
			// comboBoxFirst
			// 
			this.comboBoxFirst.FormattingEnabled = true;
			this.comboBoxFirst.Location = new System.Drawing.Point(206, 70);
			this.comboBoxFirst.Name = "comboBoxFirst";
			this.comboBoxFirst.Size = new System.Drawing.Size(80, 24);
			this.comboBoxFirst.TabIndex = 4;
			// 
			// comboBoxLast
			// 
			this.comboBoxLast.FormattingEnabled = true;
			this.comboBoxLast.Location = new System.Drawing.Point(206, 110);
			this.comboBoxLast.Name = "comboBoxLast";
			this.comboBoxLast.Size = new System.Drawing.Size(80, 24);
			this.comboBoxLast.TabIndex = 5;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxLast);
			this.groupBox1.Controls.Add(this.comboBoxFirst);
			this.groupBox1.Controls.Add(this.comboBoxUser);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(24, 17);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(438, 157);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(272, 186);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(150, 28);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(62, 186);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(150, 28);
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(buttonSave_Click);
			// 
			// EditGrPhUser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F,16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 231);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditGrPhUser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Редактирование абонента группового вызова";
			this.Load += new System.EventHandler(this.EditGrPhUser_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds the step list used by both ring combo boxes: 37 rows with Id 0 to 36 and Sec
		/// showing Id times five, so Id 3 displays "15" and Id 36 displays "180".
		/// </summary>
		DataTable GetDelayTable()
		{
			DataTable dt = new DataTable();
			
			dt.Columns.AddRange(new DataColumn[] { new DataColumn("Id",typeof(int)),
											       new DataColumn("Sec",typeof(string))});
			for(int i=0;i<37;i++)
			{
				dt.Rows.Add(new object[]{ i,(i*5).ToString() });
			}
			
			return dt;
		}

		private void InitLine()
		{
			// получаем список абонентов подразделения
			try  {

                // Lists users whose rights group belongs to the department, labelled as the phone
                // number followed by the name in parentheses. UserId 0 is filtered out, so it
                // never appears as a choice.
                SqlDataAdapter da = new SqlDataAdapter("SELECT DISTINCT UserId, (PhoneNumber+' ('+Name+')') AS Abonent FROM Users, RightGroups WHERE UserId<>0 AND RightGroups.Id=Users.RightId AND Users.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=@DepartmentId) ORDER BY Abonent", sqlconnect);
				da.SelectCommand.Parameters.AddWithValue("@DepartmentId", DepartId);
				ds_grphuser = new DataSet();
				da.Fill(ds_grphuser,"Users");
				
				
				// For a new route, a literal one-row select supplies defaults (no user, first step
				// 0, last step 36), so the binding code below works the same as for an existing
				// row.
				if( GrPhUserId == 0 ) // новый пользователь
					da = new SqlDataAdapter("SELECT UserId=0, FirstGroupRing=0, LastGroupRing=36",sqlconnect);
				else  {
					da = new SqlDataAdapter("SELECT UserId, FirstGroupRing, LastGroupRing FROM GroupRoutes WHERE Id=@Id" , sqlconnect);
					da.SelectCommand.Parameters.AddWithValue("@Id", GrPhUserId);
				}

				da.Fill(ds_grphuser,"GroupRoutes");
				
				// Узнаем номер группового телефона
				SqlCommand cmdphone = new SqlCommand("SELECT PhoneNumber FROM GroupPhones WHERE Id=@Id",sqlconnect);
				cmdphone.Parameters.AddWithValue("@Id", GrPhoneId);
				// If the group phone is not found, ExecuteScalar returns null, ToString throws,
				// and the catch below shows the error and closes the form.
				string sPhone = cmdphone.ExecuteScalar().ToString();

				groupBox1.Text = "Номер группового вызова '" + sPhone + "' ";
				

			}
			catch(Exception ex)  {
				MessageBox.Show(ex.ToString());
				Close();
				return;
			}
			
			// Exactly one row is expected; zero rows means the route id was not found.
			if( ds_grphuser.Tables["GroupRoutes"].Rows.Count != 1 )  {
				MessageBox.Show("Не найден абонент группового вызова с Id=" + GrPhUserId.ToString());
				Close();
				return;
			}
			
			row_grphuser = ds_grphuser.Tables["GroupRoutes"].Rows[0];		
			
			comboBoxUser.Items.Clear();
			comboBoxUser.DataSource    = ds_grphuser.Tables["Users"];
			comboBoxUser.ValueMember   = "UserId";
			comboBoxUser.DisplayMember = "Abonent";
			// SelectedValue is set after ValueMember and DisplayMember, so it is matched against
			// the UserId column.
			comboBoxUser.SelectedValue = row_grphuser["UserId"];
			
			comboBoxFirst.Items.Clear();
			comboBoxFirst.DataSource    = GetDelayTable();
			comboBoxFirst.ValueMember   = "Id";
			comboBoxFirst.DisplayMember = "Sec";
			// The stored ring steps are cast to int to match the int Id column of the step table.
			// Each combo box gets its own step table, so the two selections stay independent.
			comboBoxFirst.SelectedValue = (int)row_grphuser["FirstGroupRing"];

			comboBoxLast.Items.Clear();
			comboBoxLast.DataSource    = GetDelayTable();
			comboBoxLast.ValueMember   = "Id";
			comboBoxLast.DisplayMember = "Sec";
			comboBoxLast.SelectedValue = (int)row_grphuser["LastGroupRing"];
		}
	}
}
