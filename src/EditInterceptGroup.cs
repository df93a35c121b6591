/*
 * Edits one intercept group's name: a new group when the group id is zero, otherwise the stored
 * row with that Id. Only the three-argument constructor sets the connection, department and group
 * id that loading and saving use. On Load, InitInterGr fills ds_intergr and row_intergr and shows
 * the name. Save checks that the name is unique within the department, then inserts or updates the
 * row and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace SyveRen
{
    public class EditInterceptGroup : Form
    {
        private System.ComponentModel.IContainer components;
        private SqlConnection sqlconnect;
        private int DepartId;
        /// <summary>
        /// Zero means a new group: load builds a blank row and save inserts. Any other value loads
        /// and updates the row with that Id.
        /// </summary>
        private int InterGrId;
        private DataSet ds_intergr;
        private DataRow row_intergr;
	
        #region InitializeComponent
	private Button buttonCancel;
	private Button buttonSave;
	private GroupBox groupBox1;
	private Label label1;
	private TextBox textBoxName;
    #endregion
	
        public EditInterceptGroup()
        {
            InitializeComponent();       
        }

        /// <summary>
        /// Save runs commands directly on conn, so it must be open by then. The data adapter used
        /// at load opens a closed connection by itself.
        /// </summary>
        public EditInterceptGroup(SqlConnection conn,int departid,int intergr)
        {
            sqlconnect = conn;
            DepartId = departid;
            InterGrId = intergr;
            InitializeComponent();
        }

        private void EditInterceptGroup_Load(object sender, EventArgs e)
        {
            InitInterGr();            
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Only an empty name is rejected. A name made only of spaces passes.
            if (textBoxName.Text.Length == 0)
            {
                MessageBox.Show("Введите имя группы перехвата");
                return;
            }
            try
            {
                // The group's own row is left out, so an unchanged name can be saved.
                SqlCommand comm = new SqlCommand("SELECT COUNT(*) FROM InterceptGroup WHERE GroupName=@GroupName AND DepartmentId="+DepartId+" AND Id<>"+InterGrId, sqlconnect);
                comm.Parameters.AddWithValue("@GroupName", textBoxName.Text);
                // A count of 1 or more means another group in the same department already uses
                // this name, so nothing is written.
                if ((int)comm.ExecuteScalar() > 0)
                {
                    MessageBox.Show("Имя группы перехвата '"+textBoxName.Text+"' уже существует, введите другое имя");
                    return;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
                return;
            }
            try
            {
                SqlCommand comm = new SqlCommand("", sqlconnect);
                // The same id decides here, as at load, whether a row is inserted or updated.
                if (InterGrId == 0)
                    comm.CommandText = "INSERT INTO InterceptGroup (GroupName,DepartmentId) VALUES(@GroupName,"+DepartId+")";
                else
                    comm.CommandText = "UPDATE InterceptGroup SET GroupName=@GroupName, DepartmentId="+DepartId+"  WHERE Id=" + InterGrId;
                comm.Parameters.AddWithValue("@GroupName", textBoxName.Text);
                comm.ExecuteNonQuery();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
                return;
            }
            // OK is set only after the write succeeded. Every failure above returns with the form
            // still open.
            DialogResult = System.Windows.Forms.DialogResult.OK;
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
           this.groupBox1 = new System.Windows.Forms.GroupBox();
           this.label1 = new System.Windows.Forms.Label();
           this.textBoxName = new System.Windows.Forms.TextBox();
           this.groupBox1.SuspendLayout();
           this.SuspendLayout();

           buttonCancel.Location = new System.Drawing.Point(328, 100);
           buttonCancel.Name = "buttonCancel";
           buttonCancel.Size = new System.Drawing.Size(150, 28);
           buttonCancel.TabIndex = 10;
           buttonCancel.Text = "Отменить";
           buttonCancel.UseVisualStyleBackColor = true;
           buttonCancel.Click += new System.EventHandler(buttonCancel_Click);


           buttonSave.Location = new System.Drawing.Point(88, 100);
           buttonSave.Name = "buttonSave";
           buttonSave.Size = new System.Drawing.Size(150, 28);
           buttonSave.TabIndex = 9;
           buttonSave.Text = "Сохранить";
           buttonSave.UseVisualStyleBackColor = true;
           buttonSave.Click += new System.EventHandler(buttonSave_Click);


           groupBox1.Controls.Add(this.label1);
           groupBox1.Controls.Add(this.textBoxName);
           groupBox1.Location = new System.Drawing.Point(17, 13);
           groupBox1.Name = "groupBox1";
           groupBox1.Size = new System.Drawing.Size(531, 70);
           groupBox1.TabIndex = 8;
           groupBox1.TabStop = false;

           label1.AutoSize = true;
           label1.Location = new System.Drawing.Point(24, 28);
           label1.Name = "label1";
           label1.Size = new System.Drawing.Size(136, 17);
           label1.TabIndex = 1;
           label1.Text = "Имя группы вызова";

           textBoxName.Location = new System.Drawing.Point(275, 26);
           textBoxName.Name = "textBoxName";
           textBoxName.Size = new System.Drawing.Size(224, 22);
           textBoxName.TabIndex = 0;
           
           this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.ClientSize = new System.Drawing.Size(567, 145);
           this.Controls.Add(this.buttonCancel);
           this.Controls.Add(this.buttonSave);
           this.Controls.Add(this.groupBox1);
           this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
           this.MaximizeBox = false;
           this.MinimizeBox = false;
           this.Name = "EditInterceptGroup";
           this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
           this.Text = "Редактирование группы перехвата";
           this.Load += new System.EventHandler(this.EditInterceptGroup_Load);
           groupBox1.ResumeLayout(false);
           groupBox1.PerformLayout();
           this.ResumeLayout(false);
        }
               
        private void InitInterGr()
        {
            try
            {
                SqlDataAdapter da;
                // For a new group the query selects constants instead of reading the table. This
                // yields exactly one row with Id 0 and an empty name, so the row-count check below
                // passes.
                if (InterGrId == 0)
                    da = new SqlDataAdapter("SELECT Id=0, GroupName='', DepartmentId=" + DepartId, sqlconnect);
                else
                    da = new SqlDataAdapter("SELECT Id, GroupName, DepartmentId  FROM InterceptGroup WHERE Id=" + InterGrId, sqlconnect);
                ds_intergr = new DataSet();
                da.Fill(ds_intergr, "InterceptGroup");
            }
            catch (Exception er)
            {
                MessageBox.Show(er.ToString());
                Close();
                return;
            }
            // Zero rows means no group has this Id. The form then closes during its own Load, so
            // the user never sees it.
            if (ds_intergr.Tables["InterceptGroup"].Rows.Count != 1)
            {
                MessageBox.Show("Не найдена группа перехвата с Id="+InterGrId);
                Close();
                return;
            }
            row_intergr = ds_intergr.Tables["InterceptGroup"].Rows[0];
            textBoxName.Text=row_intergr["GroupName"].ToString();
        }
    }
}
