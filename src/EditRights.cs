/*
 * Provides a modal dialog for editing one access-rights group of a department: its description, a
 * 16-bit route mask shown as 16 checkboxes, and its list of external routes. The three-argument
 * constructor stores the connection and ids, then builds the designer controls and the checkboxes.
 * On Load, InitRights reads the group row into the controls and calls InitExtRoutes to fill the
 * route list. The route buttons and keys either open an EditExtRoutes dialog or run a DELETE, then
 * reload the list. Save checks that the description is unique within the department, packs the
 * checkboxes into the mask, inserts or updates the row and closes with OK.
 */
namespace SyveRen
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlClient;
    using System.Collections;
	public class EditRights : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxDescr;
		private System.Windows.Forms.CheckBox[] checkBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSave;
		private System.ComponentModel.IContainer components;
		private System.Data.SqlClient.SqlConnection sqlconnect;
		/// <summary>
		/// A RightId of 0 means a new group: InitRights loads default values, save inserts a row,
		/// and the route controls are disabled.
		/// </summary>
		private int RightId, DepartId;
		private System.Data.DataSet ds_rights, ds_extroutes;
		private System.Data.DataRow row_rights;
		/// <summary>
		/// Builds only the designer controls; InitializeMyComponent is not called here.
		/// </summary>
		public EditRights()
		{
			InitializeComponent();
		}

		public EditRights(System.Data.SqlClient.SqlConnection conn, int departid, int rightid)
		{
			sqlconnect=conn;
			RightId=rightid;
			DepartId=departid;
			InitializeComponent();
			// Has to run after InitializeComponent, because it reads groupBox2.Size and adds the
			// checkboxes to groupBox2.
			InitializeMyComponent();
		}

		private void EditRights_Load(object sender, System.EventArgs e)
		{
			InitRights();
			listViewExtRoutes.ListViewItemSorter=listViewExtRoutes_itemComparer;
		}
		/// <summary>
		/// The trailing "..." row sits at index Rows.Count, so id stays 0 and the dialog opens to
		/// add a route. For example, with 3 routes the "..." row is at index 3, the test 3&lt;3
		/// fails, and id is 0. The comparer keeps that row last after sorting.
		/// </summary>
		private void EditExtRoute()
		{
			if(SelectedExtRoutesIndx!=-1)
			{
				int id=0;
				if(SelectedExtRoutesIndx<ds_extroutes.Tables["ExtRoutes"].Rows.Count)
				{
					// Sub-item 4 holds the route Id, which InitExtRoutes adds beyond the four
					// visible columns.
					id=System.Int32.Parse(listViewExtRoutes.Items[SelectedExtRoutesIndx].SubItems[4].Text);
				}
				EditExtRoutes fdialog=new EditExtRoutes(sqlconnect,RightId,id);
				if(fdialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
				{
					InitExtRoutes(RightId);
				}
			}
		}
		/// <summary>
		/// Holds -1 when nothing is selected; InitExtRoutes resets it after each reload.
		/// </summary>
		private int SelectedExtRoutesIndx;

		private void listViewExtRoutes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			if(listViewExtRoutes.SelectedIndices.Count>0)
			{
				SelectedExtRoutesIndx=listViewExtRoutes.SelectedIndices[0];
			}else
			{
				SelectedExtRoutesIndx=-1;
			}
		}

		private void listViewExtRoutes_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			EditExtRoute();
		}

		private void buttonAddRoute_Click(object sender, System.EventArgs e)
		{
			EditExtRoutes fdialog=new EditExtRoutes(sqlconnect,RightId,0);
			if(fdialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
			{
				InitExtRoutes(RightId);
			}
		}

		private void buttonEditRoute_Click(object sender, System.EventArgs e)
		{
			EditExtRoute();
		}

		private void buttonDelRoute_Click(object sender, System.EventArgs e)
		{
			if(SelectedExtRoutesIndx!=-1)
			{
				// The placeholder row has no Id sub-item, so returning here avoids reading
				// SubItems[4].
				if(listViewExtRoutes.Items[SelectedExtRoutesIndx].Text=="...")return;
				string cmd="DELETE ExtRoutes WHERE Id=@Id";
				try
				{
					SqlCommand cur=new SqlCommand(cmd,sqlconnect);
					cur.Parameters.AddWithValue("@Id",listViewExtRoutes.Items[SelectedExtRoutesIndx].SubItems[4].Text);
					cur.ExecuteNonQuery();
				}catch(System.Exception e1)
				{
					System.Windows.Forms.MessageBox.Show(e1.ToString());
				}
				// Reloads even after a failed delete, so the list and the selection index are
				// rebuilt from the database.
				InitExtRoutes(RightId);
			}
		}

		/// <summary>
		/// Delete, Enter and Insert act like the Delete, Edit and Add buttons.
		/// </summary>
		private void listViewExtRoutes_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				buttonDelRoute_Click(sender,e);

			}else if(e.KeyCode == Keys.Enter)
			{
				buttonEditRoute_Click(sender,e);
			}else if(e.KeyCode == Keys.Insert)
			{
				buttonAddRoute_Click(sender,e);
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if(textBoxDescr.Text.Length==0)
			{
				System.Windows.Forms.MessageBox.Show("Введите описание прав доступа");
				return;
			}
			try
			{
				// Id<>RightId leaves the group being edited out of the duplicate check. Any error
				// here stops the save.
				string cmd="SELECT COUNT(*) FROM RightGroups WHERE Description=@Descr"+
					" AND DepartmentId="+DepartId.ToString()+" AND Id<>"+RightId.ToString();
				SqlCommand cur=new SqlCommand(cmd,sqlconnect);
				cur.Parameters.AddWithValue("@Descr",textBoxDescr.Text);
				if(((int)cur.ExecuteScalar())>0)
				{
					System.Windows.Forms.MessageBox.Show("Права доступа  '"+textBoxDescr.Text+"' уже существуют, введите другое описание прав доступа");
					return;
				}
			}catch(System.Exception e1)
			{
				System.Windows.Forms.MessageBox.Show(e1.ToString());
				return;
			}
			
			try
			{
				int r=0;
				// Walks from bit 15 down, shifting left each time, so checkBox[i] ends up as bit
				// i. For example, if only boxes 0 and 3 are checked, r is 1+8=9.
				for(int i=15;i>=0;i--)
				{
					r<<=1;
					if(checkBox[i].Checked)r|=1;
				}
				string cmd;
				SqlCommand cur=new SqlCommand("",sqlconnect);
				if(RightId==0)
				{
					cmd="INSERT INTO RightGroups (DepartmentId,RouteMask,Description) VALUES("+
						DepartId.ToString()+","+r.ToString()+",@Descr)";
				}else
				{
					cmd="UPDATE RightGroups SET DepartmentId="+DepartId.ToString()+",RouteMask="+r.ToString()+
						",Description=@Descr WHERE Id="+RightId.ToString();
				}
				cur.CommandText=cmd;
				cur.Parameters.AddWithValue("@Descr",textBoxDescr.Text);
				cur.ExecuteNonQuery();

			}catch(System.Exception e1)
			{
				System.Windows.Forms.MessageBox.Show(e1.ToString());
				return;
			}
			// Reached only when the write succeeds; every failure returns earlier and leaves the
			// dialog open.
			DialogResult=System.Windows.Forms.DialogResult.OK;
			Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.Windows.Forms.ListView listViewExtRoutes;
		private System.Windows.Forms.ColumnHeader columnHeaderPref;
		private System.Windows.Forms.ColumnHeader columnHeaderGw;
		private System.Windows.Forms.ColumnHeader columnHeaderProir;
		private System.Windows.Forms.ColumnHeader columnHeaderRepl;
		private System.Windows.Forms.Button buttonDelRoute;
		private System.Windows.Forms.Button buttonEditRoute;
		private System.Windows.Forms.Button buttonAddRoute;
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxDescr = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listViewExtRoutes = new System.Windows.Forms.ListView();
			this.columnHeaderPref = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderGw = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderProir = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRepl = new System.Windows.Forms.ColumnHeader();
			this.buttonDelRoute = new System.Windows.Forms.Button();
			this.buttonEditRoute = new System.Windows.Forms.Button();
			this.buttonAddRoute = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(22, 26);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(127, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Описание прав доступа";
			// 
			// textBoxDescr
			// 
			this.textBoxDescr.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.textBoxDescr.Location = new System.Drawing.Point(223, 23);
			this.textBoxDescr.Margin = new System.Windows.Forms.Padding(2);
			this.textBoxDescr.Name = "textBoxDescr";
			this.textBoxDescr.Size = new System.Drawing.Size(206, 20);
			this.textBoxDescr.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.listViewExtRoutes);
			this.groupBox1.Controls.Add(this.buttonDelRoute);
			this.groupBox1.Controls.Add(this.buttonEditRoute);
			this.groupBox1.Controls.Add(this.buttonAddRoute);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.textBoxDescr);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(16, 15);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox1.Size = new System.Drawing.Size(452, 377);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "";
			// 
			// listViewExtRoutes
			// 
			this.listViewExtRoutes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listViewExtRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPref,
            this.columnHeaderGw,
            this.columnHeaderProir,
            this.columnHeaderRepl});
			this.listViewExtRoutes.FullRowSelect = true;
			this.listViewExtRoutes.GridLines = true;
			this.listViewExtRoutes.HideSelection = false;
			this.listViewExtRoutes.Location = new System.Drawing.Point(25, 112);
			this.listViewExtRoutes.Margin = new System.Windows.Forms.Padding(2);
			this.listViewExtRoutes.MultiSelect = false;
			this.listViewExtRoutes.Name = "listViewExtRoutes";
			this.listViewExtRoutes.Size = new System.Drawing.Size(404, 225);
			this.listViewExtRoutes.TabIndex = 23;
			this.listViewExtRoutes.UseCompatibleStateImageBehavior = false;
			this.listViewExtRoutes.View = System.Windows.Forms.View.Details;
			this.listViewExtRoutes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewExtRoutes_MouseDoubleClick);
			this.listViewExtRoutes.SelectedIndexChanged += new System.EventHandler(this.listViewExtRoutes_SelectedIndexChanged);
			this.listViewExtRoutes.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewExtRoutes_ColumnClick);
			this.listViewExtRoutes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewExtRoutes_KeyDown);
			// 
			// columnHeaderPref
			// 
			this.columnHeaderPref.Text = "Префикс";
			this.columnHeaderPref.Width = 84;
			// 
			// columnHeaderGw
			// 
			this.columnHeaderGw.Text = "Шлюз";
			this.columnHeaderGw.Width = 115;
			// 
			// columnHeaderProir
			// 
			this.columnHeaderProir.Text = "Приоритет";
			this.columnHeaderProir.Width = 74;
			// 
			// columnHeaderRepl
			// 
			this.columnHeaderRepl.Text = "Замена префикса";
			this.columnHeaderRepl.Width = 116;
			// 
			// buttonDelRoute
			// 
			this.buttonDelRoute.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonDelRoute.Location = new System.Drawing.Point(302, 345);
			this.buttonDelRoute.Margin = new System.Windows.Forms.Padding(2);
			this.buttonDelRoute.Name = "buttonDelRoute";
			this.buttonDelRoute.Size = new System.Drawing.Size(105, 22);
			this.buttonDelRoute.TabIndex = 26;
			this.buttonDelRoute.Text = "Удалить";
			this.buttonDelRoute.UseVisualStyleBackColor = true;
			this.buttonDelRoute.Click += new System.EventHandler(this.buttonDelRoute_Click);
			// 
			// buttonEditRoute
			// 
			this.buttonEditRoute.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonEditRoute.Location = new System.Drawing.Point(171, 345);
			this.buttonEditRoute.Margin = new System.Windows.Forms.Padding(2);
			this.buttonEditRoute.Name = "buttonEditRoute";
			this.buttonEditRoute.Size = new System.Drawing.Size(105, 22);
			this.buttonEditRoute.TabIndex = 25;
			this.buttonEditRoute.Text = "Изменить";
			this.buttonEditRoute.UseVisualStyleBackColor = true;
			this.buttonEditRoute.Click += new System.EventHandler(this.buttonEditRoute_Click);
			// 
			// buttonAddRoute
			// 
			this.buttonAddRoute.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonAddRoute.Location = new System.Drawing.Point(40, 345);
			this.buttonAddRoute.Margin = new System.Windows.Forms.Padding(2);
			this.buttonAddRoute.Name = "buttonAddRoute";
			this.buttonAddRoute.Size = new System.Drawing.Size(105, 22);
			this.buttonAddRoute.TabIndex = 24;
			this.buttonAddRoute.Text = "Добавить";
			this.buttonAddRoute.UseVisualStyleBackColor = true;
			this.buttonAddRoute.Click += new System.EventHandler(this.buttonAddRoute_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.groupBox2.Location = new System.Drawing.Point(25, 50);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox2.Size = new System.Drawing.Size(404, 46);
			this.groupBox2.TabIndex = 22;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Маска доступа";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonCancel.Location = new System.Drawing.Point(265, 402);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(2);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(112, 23);
			this.buttonCancel.TabIndex = 24;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonSave.Location = new System.Drawing.Point(103, 402);
			this.buttonSave.Margin = new System.Windows.Forms.Padding(2);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(112, 23);
			this.buttonSave.TabIndex = 23;
			this.buttonSave.Text = "Сохранить";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// EditRights
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(482, 436);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditRights";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Редактирование  прав доступа и маршрутизации";
			this.Load += new System.EventHandler(this.EditRights_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		private void InitializeMyComponent()
		{
			// Places the boxes from right to left at x = width/2+168-24*i. With groupBox2 404
			// wide, checkBox[0] (bit 0) sits at x=370 and checkBox[15] at x=10.
			checkBox=new System.Windows.Forms.CheckBox[16];
			for(int i=0;i<16;i++)
			{
				checkBox[i]=new System.Windows.Forms.CheckBox();
				checkBox[i].AutoSize = true;
				checkBox[i].Location = new System.Drawing.Point(groupBox2.Size.Width/2+168-24*i, 25);
				checkBox[i].Name = "checkBox"+i.ToString();
				checkBox[i].Size = new System.Drawing.Size(18, 17);
				checkBox[i].TabIndex = i;
				checkBox[i].UseVisualStyleBackColor = true;
				groupBox2.Controls.Add(checkBox[i]);
			}
		}
		private void InitExtRoutes(int id)
		{
			// Routes belong to a saved group, so the route controls are disabled for a new group
			// (id 0).
			if(id==0)
			{
				listViewExtRoutes.Enabled=false;
				buttonDelRoute.Enabled=false;
				buttonEditRoute.Enabled=false;
				buttonAddRoute.Enabled=false;

				return;
			}
			try
			{
				// Joins each route to its gateway name, sorted by Prefix and then Priority.
				SqlDataAdapter datam=new SqlDataAdapter("SELECT ExtRoutes.Id, Prefix, GwName, Priority, ReplacePrefix FROM ExtRoutes, ExtGateways "+
					" WHERE ExtRoutes.GwId=ExtGateways.Id AND RightId="+id.ToString()+" ORDER BY Prefix, Priority", sqlconnect);
				ds_extroutes=new DataSet();
				datam.Fill(ds_extroutes,"ExtRoutes");
			}catch(System.Exception e1)
			{
				System.Windows.Forms.MessageBox.Show(e1.ToString());
				// A load error closes the whole dialog.
				Close();
				return;
			}
			listViewExtRoutes.Items.Clear();
			foreach(DataRow r in ds_extroutes.Tables["ExtRoutes"].Rows)
			{
				ListViewItem listitem=new ListViewItem(r["Prefix"].ToString());
				listitem.SubItems.Add(r["GwName"].ToString());
				listitem.SubItems.Add(r["Priority"].ToString());
				listitem.SubItems.Add(r["ReplacePrefix"].ToString());
				listitem.SubItems.Add(r["Id"].ToString());
				listViewExtRoutes.Items.Add(listitem);
			}
			// Appends the "..." placeholder as the last row; editing it adds a new route.
			listViewExtRoutes.Items.Add("...");
			SelectedExtRoutesIndx=-1;
		}
		private void InitRights()
		{
			try
			{
				SqlDataAdapter dur;
				if(RightId==0)
				{
					// A constant one-row select supplies mask 0 and an empty description, so a new
					// group is filled through the same path as an existing one.
					dur=new SqlDataAdapter("SELECT RouteMask=0, Description=''",sqlconnect);
				}else
				{
					dur=new SqlDataAdapter("SELECT RouteMask, Description FROM RightGroups WHERE Id="+
						RightId.ToString()+" AND DepartmentId="+DepartId.ToString(), sqlconnect);
				}
				ds_rights=new DataSet();
				dur.Fill(ds_rights,"RightGroups");
			}catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				Close();
				return;
			}
			// Anything other than exactly one row, such as an Id that does not belong to this
			// department, closes the dialog.
			if(ds_rights.Tables["RightGroups"].Rows.Count!=1)
			{
				System.Windows.Forms.MessageBox.Show("Не найдены параметры группы");
				Close();
				return;
			}
			row_rights=ds_rights.Tables["RightGroups"].Rows[0];
			textBoxDescr.Text=row_rights["Description"].ToString();
			int t=(int)row_rights["RouteMask"];
			// Unpacks bit i into checkBox[i]; a mask of 9 checks boxes 0 and 3.
			for(int i=0;i<16;i++)
			{
				checkBox[i].Checked=(t&1)!=0;
				t>>=1;
			}
			InitExtRoutes(RightId);
		}

		private EditRights.ItemComparer listViewExtRoutes_itemComparer=new EditRights.ItemComparer();
		/// <summary>
		/// Sorts the route list by the clicked column. Clicking the same column again reverses the
		/// order, and clicking a different column sorts ascending.
		/// </summary>
		private class ItemComparer : IComparer
		{
			private int columnIndex;
			public int ColumnIndex
			{
				set
				{
					if(columnIndex==value)
					{
						sortAscending=!sortAscending;
					}else
					{
						columnIndex=value;
						sortAscending=true;
					}
				}
			}
			private bool sortAscending=true;
			/// <summary>
			/// The "..." row always compares as larger, so it stays last in both directions. The
			/// other cells are compared as text, so a priority of "10" sorts before "9".
			/// </summary>
			public int Compare(object x, object y)
			{
				if(((ListViewItem)x).SubItems[0].Text=="...")
				{
					return 1;
				}
				if(((ListViewItem)y).SubItems[0].Text=="...")
				{
					return -1;
				}
				string s1=((ListViewItem)x).SubItems[columnIndex].Text;
				string s2=((ListViewItem)y).SubItems[columnIndex].Text;
				return string.Compare(s1,s2)*((sortAscending)? 1:-1);
			}
		}
		private void listViewExtRoutes_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			listViewExtRoutes_itemComparer.ColumnIndex=e.Column;
			((System.Windows.Forms.ListView)(sender)).Sort();
			// Sorting moves the rows, so the stored selection index is read again from the list
			// view.
			listViewExtRoutes_SelectedIndexChanged(sender,e);
		}
	}
}
