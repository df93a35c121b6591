/*
 * Shows one department's ANI transformation sets in the left list and, for the selected set, its
 * rules in the right list, and edits each through the EditAniTransform and EditAniRules dialogs.
 * InitAniTrans fills the set list with Description as text and Id and DepartmentId as subitems 1
 * and 2, which have no column of their own, then appends a "..." placeholder; selecting a set
 * calls InitAniRules, which stores each rule's Id in subitem 3. SelectedAniTransIndx and
 * SelectedAniRulesIndx hold the selected position in each list, or -1 for none. Buttons,
 * double-click and the Delete, Enter and Insert keys all lead to the same add, edit and delete
 * methods, and each of them reloads the affected list afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace SyveRen
{
	
	public class EditTransformAni : System.Windows.Forms.Form
	{
		// Данные, необходимые для форм Visual Studio:
		private System.Windows.Forms.ListView listViewAniTransform;
		private System.Windows.Forms.ColumnHeader columnHeader34;
		private System.Windows.Forms.Button buttonDelAniTr;
		private System.Windows.Forms.Button buttonAddAniTr;
		private System.Windows.Forms.Button buttonEditAniTr;
		private System.Windows.Forms.ListView listViewAniRules;
		private System.Windows.Forms.ColumnHeader columnHeader28;
		private System.Windows.Forms.ColumnHeader columnHeader30;
		private System.Windows.Forms.ColumnHeader columnHeader31;

		private System.Windows.Forms.Button buttonDelAniRul;
		private System.Windows.Forms.Button buttonEditAniRul;
		private System.Windows.Forms.Button buttonAddAniRul;
		private System.Windows.Forms.Button button1;

		private System.ComponentModel.IContainer components;

		// Данные, инициализированные конструктором:
		SqlConnection sqlconnect;
		/// <summary>
		/// DepartId selects whose sets are loaded. A selected index equal to the loaded table's row
		/// count points at the "..." item, because that item is always appended after the data
		/// rows.
		/// </summary>
		int DepartId, SelectedAniTransIndx, SelectedAniRulesIndx;
		// Данные, инициализированные в ходе выполнения программы:
		DataSet ds_anitrans, ds_anirules;


		/// <summary>
		/// Designer constructor: sqlconnect and DepartId keep their default values.
		/// </summary>
		public EditTransformAni()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The delete and count commands run directly on conn with ExecuteScalar and
		/// ExecuteNonQuery, which need it open; the adapters in the Init methods open a closed
		/// connection themselves.
		/// </summary>
		public EditTransformAni(SqlConnection conn, int depid)
		{
			// Конструктор для вызова данной формы из внешней программы.
			sqlconnect = conn;
			DepartId = depid;
			InitializeComponent();
		}

		/// <summary>
		/// ColumnIndex is never set here, so both comparers sort on column 0 in ascending order and
		/// keep "..." last.
		/// </summary>
		private void EditTransformAni_Load(object sender, System.EventArgs e)
		{
			// Присоединение объекта для сортировки к спискам
			listViewAniTransform.ListViewItemSorter = listViewAniTransform_itemComparer;
			listViewAniRules.ListViewItemSorter = listViewAniRules_itemComparer;
			InitAniTrans();
		}


		/// <summary>
		/// Items with no more than i subitems, such as "...", are skipped, so int.Parse never sees
		/// the placeholder; every item whose subitem i equals id is selected.
		/// </summary>
		private void SetSelectedItem(ListView lv, int id, int i)
		{
		// Установка selected=TRUE для последнего добавленного элемента
			foreach(ListViewItem li in lv.Items)
				if (li.SubItems.Count > i)
					if (id == int.Parse(li.SubItems[i].Text))
						li.Selected = true;
		}


		private bool CheckFieldBeforeDelete(string req, object id, string mess, string capt)
		{
			try
			{
				SqlCommand cmc = new SqlCommand(req, sqlconnect);
				cmc.Parameters.AddWithValue("@id", id);
				int cnt = (int)cmc.ExecuteScalar();
				if (cnt != 0)
				{
					if (MessageBox.Show(mess, capt, MessageBoxButtons.YesNo) == DialogResult.No)
					{
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				return false;
			}
			return true;
		}

		/* ******************* Преобразование АОНа ******************* */
		private void listViewAniTransform_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An index at or past the row count is the "..." item, which has no Id to parse, so
			// the rules list is only cleared.
			if (listViewAniTransform.SelectedIndices.Count > 0)
			{
				SelectedAniTransIndx = listViewAniTransform.SelectedIndices[0];
				if (SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count)
				{
					// depid is passed so that InitAniRules can decide whether the rules are shown
					// read-only.
					int aid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
					int depid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[2].Text);
					InitAniRules(aid, depid);
				}
				else
					listViewAniRules.Items.Clear();
			}
			else
			{
				SelectedAniTransIndx = -1;
				listViewAniRules.Items.Clear();
			}
		}

		/// <summary>
		/// On "..." sid stays 0 and the dialog opens for a new set. InitAniTrans clears the
		/// selection, so the edited set is reselected by Id afterwards, even after Cancel.
		/// </summary>
		void EditAniTrans()
		{
			if (SelectedAniTransIndx != -1) // Должен быть выбран соотв. элемент
			{
				int sid = 0; // Предполагается, что создается новый элемент
				if (SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count)
					sid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
				EditAniTransform f = new EditAniTransform(sqlconnect, sid, DepartId);
				if (f.ShowDialog().Equals(DialogResult.OK)) //Если диалоговое окно было закрыто кнопкой "OK" вызываетс функци обновлени
					InitAniTrans();
				SetSelectedItem(listViewAniTransform, sid, 1);
			}
		}

		private void listViewAniTransform_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			EditAniTrans();
		}

		private void buttonAddAniTr_Click(object sender, System.EventArgs e)
		{
			// Always opens with Id 0, whatever is selected.
			EditAniTransform f = new EditAniTransform(sqlconnect, 0, DepartId);
			if (f.ShowDialog().Equals(DialogResult.OK)) //Если диалоговое окно было закрыто кнопкой "OK" вызываетс функци обновлени
				InitAniTrans();
		}

		private void buttonEditAniTr_Click(object sender, System.EventArgs e)
		{
			EditAniTrans();
		}

		private void buttonDelAniTr_Click(object sender, System.EventArgs e)
		{
			if (SelectedAniTransIndx != -1) // Выбран соотв. элемент
			{
				// The placeholder has no Id, so there is nothing to delete.
				if (listViewAniTransform.Items[SelectedAniTransIndx].Text == "...")
					return;
				// Counts the ExtGateways rows that reference this set; if there are any, the user
				// must confirm.
				string req = "SELECT COUNT(*) FROM ExtGateways WHERE AniTransId=@id";
				if (!CheckFieldBeforeDelete
					(req,
					listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text,
					"Преобразование АОНа используется при входящих звонках. Продолжить удаление ?",
					"Удаление правила преобразования АОНа '" + listViewAniTransform.Items[SelectedAniTransIndx].Text + "'"))
					return;

				try
				{
					// The set's rules are deleted before the set itself, so no AniRules row is
					// left referencing a removed set; the same @id parameter, taken as text from
					// subitem 1, serves both statements.
					SqlCommand cmr = new SqlCommand
						("DELETE AniRules WHERE AniTrId=@id", sqlconnect);
					cmr.Parameters.AddWithValue("@id", listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
					cmr.ExecuteNonQuery();
					cmr.CommandText = "DELETE AniTransform WHERE Id=@id";
					cmr.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
				// The reload runs even if a delete failed. Called with nulls, the selection
				// handler finds nothing selected after the reload, resets the index to -1 and
				// clears the rules.
				InitAniTrans();
				listViewAniTransform_SelectedIndexChanged(null, null);
			}
		}



		private void listViewAniTransform_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete, Enter and Insert map to the delete, edit and add buttons.
			if (e.KeyCode == Keys.Delete)
				buttonDelAniTr_Click(sender, e);
			else if (e.KeyCode == Keys.Enter)
				buttonEditAniTr_Click(sender, e);
			else if (e.KeyCode == Keys.Insert)
				buttonAddAniTr_Click(sender, e);
		}

		/* ******************* Правила преобразования АОНа ******************* */
		private void listViewAniRules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewAniRules.SelectedIndices.Count > 0)
				SelectedAniRulesIndx = listViewAniRules.SelectedIndices[0];
			else SelectedAniRulesIndx = -1;
		}

		void EditAniRule()
		{
			// Both a set and a rule must be selected; choosing the rules' "..." item leaves rid 0,
			// so the dialog opens for a new rule.
			if (SelectedAniTransIndx != -1 && SelectedAniRulesIndx != -1) // Должен быть выбран соотв. элемент
			{
				int rid = 0; // Предполагается, что создается новый элемент
				if (SelectedAniRulesIndx < ds_anirules.Tables["AniRules"].Rows.Count)
					rid = int.Parse(listViewAniRules.Items[SelectedAniRulesIndx].SubItems[3].Text);
				int tid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
				// depid is read only so the reload below repeats the read-only check.
				int depid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[2].Text);
				EditAniRules f = new EditAniRules(sqlconnect, tid, rid);
				if (f.ShowDialog().Equals(DialogResult.OK)) //Если диалоговое окно было закрыто кнопкой "OK" вызываетс функци обновлени
					InitAniRules(tid, depid);
			}
		}

		private void listViewAniRules_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			EditAniRule();
		}

		private void buttonAddAniRul_Click(object sender, System.EventArgs e)
		{
			// The "..." set has no Id, and a set shown read-only (its rules list disabled) takes
			// no new rules.
			if (SelectedAniTransIndx != -1 && SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count && listViewAniRules.Enabled) // Выбран соотв. элемент
			{
				int tid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
				int depid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[2].Text);
				EditAniRules f = new EditAniRules(sqlconnect, tid, 0);
				if (f.ShowDialog().Equals(DialogResult.OK)) //Если диалоговое окно было закрыто кнопкой "OK" вызываетс функци обновлени
					InitAniRules(tid, depid);
			}
		}

		private void buttonEditAniRul_Click(object sender, System.EventArgs e)
		{
			EditAniRule();
		}

		private void buttonDelAniRul_Click(object sender, System.EventArgs e)
		{
			if (SelectedAniTransIndx != -1 && SelectedAniRulesIndx != -1) // Выбран соотв. элемент
			{
				if (listViewAniRules.Items[SelectedAniRulesIndx].Text == "...")
					return;
				try
				{
					SqlCommand cmr = new SqlCommand
										("DELETE AniRules WHERE Id=@id", sqlconnect);
					// The rule Id is taken from subitem 3. Errors are shown, and the rules are
					// reloaded either way.
					cmr.Parameters.AddWithValue("@id", listViewAniRules.Items[SelectedAniRulesIndx].SubItems[3].Text);
					cmr.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
				int tid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
				int depid = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[2].Text);
				InitAniRules(tid, depid);
			}
		}

		private void listViewAniRules_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelAniRul_Click(sender, e);
			else if (e.KeyCode == Keys.Enter)
				buttonEditAniRul_Click(sender, e);
			else if (e.KeyCode == Keys.Insert)
				buttonAddAniRul_Click(sender, e);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewAniTransform = new System.Windows.Forms.ListView();
			this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
			this.buttonDelAniTr = new System.Windows.Forms.Button();
			this.buttonAddAniTr = new System.Windows.Forms.Button();
			this.buttonEditAniTr = new System.Windows.Forms.Button();
			this.listViewAniRules = new System.Windows.Forms.ListView();
			this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
			this.buttonDelAniRul = new System.Windows.Forms.Button();
			this.buttonEditAniRul = new System.Windows.Forms.Button();
			this.buttonAddAniRul = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewAniTransform
			// 
			this.listViewAniTransform.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.listViewAniTransform.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.columnHeader34});
			this.listViewAniTransform.FullRowSelect = true;
			this.listViewAniTransform.GridLines = true;
			this.listViewAniTransform.HideSelection = false;
			this.listViewAniTransform.Location = new System.Drawing.Point(11, 11);
			this.listViewAniTransform.Margin = new System.Windows.Forms.Padding(2);
			this.listViewAniTransform.MultiSelect = false;
			this.listViewAniTransform.Name = "listViewAniTransform";
			this.listViewAniTransform.Size = new System.Drawing.Size(153, 247);
			this.listViewAniTransform.TabIndex = 12;
			this.listViewAniTransform.UseCompatibleStateImageBehavior = false;
			this.listViewAniTransform.View = System.Windows.Forms.View.Details;
			this.listViewAniTransform.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewAniTransform_MouseDoubleClick);
			this.listViewAniTransform.SelectedIndexChanged += new System.EventHandler(this.listViewAniTransform_SelectedIndexChanged);
			this.listViewAniTransform.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAniTransform_KeyDown);
			// 
			// columnHeader34
			// 
			this.columnHeader34.Text = "Преобразования";
			this.columnHeader34.Width = 140;
			// 
			// buttonDelAniTr
			// 
			this.buttonDelAniTr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonDelAniTr.Location = new System.Drawing.Point(35, 325);
			this.buttonDelAniTr.Margin = new System.Windows.Forms.Padding(2);
			this.buttonDelAniTr.Name = "buttonDelAniTr";
			this.buttonDelAniTr.Size = new System.Drawing.Size(105, 23);
			this.buttonDelAniTr.TabIndex = 15;
			this.buttonDelAniTr.Text = "Удалить";
			this.buttonDelAniTr.UseVisualStyleBackColor = true;
			this.buttonDelAniTr.Click += new System.EventHandler(this.buttonDelAniTr_Click);
			// 
			// buttonAddAniTr
			// 
			this.buttonAddAniTr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonAddAniTr.Location = new System.Drawing.Point(35, 271);
			this.buttonAddAniTr.Margin = new System.Windows.Forms.Padding(2);
			this.buttonAddAniTr.Name = "buttonAddAniTr";
			this.buttonAddAniTr.Size = new System.Drawing.Size(105, 23);
			this.buttonAddAniTr.TabIndex = 13;
			this.buttonAddAniTr.Text = "Добавить";
			this.buttonAddAniTr.UseVisualStyleBackColor = true;
			this.buttonAddAniTr.Click += new System.EventHandler(this.buttonAddAniTr_Click);
			// 
			// buttonEditAniTr
			// 
			this.buttonEditAniTr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonEditAniTr.Location = new System.Drawing.Point(35, 298);
			this.buttonEditAniTr.Margin = new System.Windows.Forms.Padding(2);
			this.buttonEditAniTr.Name = "buttonEditAniTr";
			this.buttonEditAniTr.Size = new System.Drawing.Size(105, 23);
			this.buttonEditAniTr.TabIndex = 14;
			this.buttonEditAniTr.Text = "Изменить";
			this.buttonEditAniTr.UseVisualStyleBackColor = true;
			this.buttonEditAniTr.Click += new System.EventHandler(this.buttonEditAniTr_Click);
			// 
			// listViewAniRules
			// 
			this.listViewAniRules.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.listViewAniRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader28,
																								this.columnHeader30,
																								this.columnHeader31});
			this.listViewAniRules.FullRowSelect = true;
			this.listViewAniRules.GridLines = true;
			this.listViewAniRules.HideSelection = false;
			this.listViewAniRules.Location = new System.Drawing.Point(177, 11);
			this.listViewAniRules.Margin = new System.Windows.Forms.Padding(2);
			this.listViewAniRules.MultiSelect = false;
			this.listViewAniRules.Name = "listViewAniRules";
			this.listViewAniRules.Size = new System.Drawing.Size(446, 300);
			this.listViewAniRules.TabIndex = 16;
			this.listViewAniRules.UseCompatibleStateImageBehavior = false;
			this.listViewAniRules.View = System.Windows.Forms.View.Details;
			this.listViewAniRules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewAniRules_MouseDoubleClick);
			this.listViewAniRules.SelectedIndexChanged += new System.EventHandler(this.listViewAniRules_SelectedIndexChanged);
			this.listViewAniRules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAniRules_KeyDown);
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "Префикс";
			this.columnHeader28.Width = 104;
			// 
			// columnHeader30
			// 
			this.columnHeader30.Text = "Длина номера";
			this.columnHeader30.Width = 124;
			// 
			// columnHeader31
			// 
			this.columnHeader31.Text = "Правило преобразования";
			this.columnHeader31.Width = 206;
			// 
			// buttonDelAniRul
			// 
			this.buttonDelAniRul.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonDelAniRul.Location = new System.Drawing.Point(400, 325);
			this.buttonDelAniRul.Margin = new System.Windows.Forms.Padding(2);
			this.buttonDelAniRul.Name = "buttonDelAniRul";
			this.buttonDelAniRul.Size = new System.Drawing.Size(105, 23);
			this.buttonDelAniRul.TabIndex = 19;
			this.buttonDelAniRul.Text = "Удалить";
			this.buttonDelAniRul.UseVisualStyleBackColor = true;
			this.buttonDelAniRul.Click += new System.EventHandler(this.buttonDelAniRul_Click);
			// 
			// buttonEditAniRul
			// 
			this.buttonEditAniRul.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonEditAniRul.Location = new System.Drawing.Point(291, 325);
			this.buttonEditAniRul.Margin = new System.Windows.Forms.Padding(2);
			this.buttonEditAniRul.Name = "buttonEditAniRul";
			this.buttonEditAniRul.Size = new System.Drawing.Size(105, 23);
			this.buttonEditAniRul.TabIndex = 18;
			this.buttonEditAniRul.Text = "Изменить";
			this.buttonEditAniRul.UseVisualStyleBackColor = true;
			this.buttonEditAniRul.Click += new System.EventHandler(this.buttonEditAniRul_Click);
			// 
			// buttonAddAniRul
			// 
			this.buttonAddAniRul.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonAddAniRul.Location = new System.Drawing.Point(182, 325);
			this.buttonAddAniRul.Margin = new System.Windows.Forms.Padding(2);
			this.buttonAddAniRul.Name = "buttonAddAniRul";
			this.buttonAddAniRul.Size = new System.Drawing.Size(105, 23);
			this.buttonAddAniRul.TabIndex = 17;
			this.buttonAddAniRul.Text = "Добавить";
			this.buttonAddAniRul.UseVisualStyleBackColor = true;
			this.buttonAddAniRul.Click += new System.EventHandler(this.buttonAddAniRul_Click);
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button1.Location = new System.Drawing.Point(509, 325);
			this.button1.Margin = new System.Windows.Forms.Padding(2);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(105, 23);
			this.button1.TabIndex = 20;
			this.button1.Text = "Выход";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// EditTransformAni
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(634, 359);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listViewAniRules);
			this.Controls.Add(this.buttonDelAniRul);
			this.Controls.Add(this.buttonEditAniRul);
			this.Controls.Add(this.buttonAddAniRul);
			this.Controls.Add(this.listViewAniTransform);
			this.Controls.Add(this.buttonDelAniTr);
			this.Controls.Add(this.buttonAddAniTr);
			this.Controls.Add(this.buttonEditAniTr);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditTransformAni";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Редактирование правил преобразования АОНа";
			this.Load += new System.EventHandler(this.EditTransformAni_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Loads the department's sets into a new DataSet and rebuilds both lists. On a load error
		/// it shows the exception and closes the form.
		/// </summary>
		void InitAniTrans()
		{
			try
			{
				SqlDataAdapter source = new SqlDataAdapter
					("SELECT Id, Description, DepartmentId FROM AniTransform WHERE DepartmentId=@dep", sqlconnect);
				source.SelectCommand.Parameters.AddWithValue("@dep", DepartId);
				ds_anitrans = new DataSet();
				source.Fill(ds_anitrans, "AniTransform");
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.ToString());
				Close();
				// Returning here keeps the code below from indexing a table that may not have been
				// filled.
				return;
			}
			
			listViewAniRules.Items.Clear();
			
			listViewAniTransform.Items.Clear();
			foreach (DataRow dr in ds_anitrans.Tables["AniTransform"].Rows)
			{
				ListViewItem li = new ListViewItem(dr["Description"].ToString());
				li.SubItems.Add(dr["Id"].ToString());
				li.SubItems.Add(dr["DepartmentId"].ToString());
				listViewAniTransform.Items.Add(li);
			}
			listViewAniTransform.Items.Add("...");
			// Items.Clear drops any selection, so the stored index is reset to match.
			SelectedAniTransIndx = -1;
		}

		/// <summary>
		/// Loads the rules of set id, ordered by Prefix, with Len, TransformRule and Id as subitems
		/// 1 to 3, then appends "...".
		/// </summary>
		void InitAniRules(int id, int depid)
		{
			try
			{
				SqlDataAdapter source = new SqlDataAdapter
					("SELECT Id, Prefix, Len, TransformRule FROM AniRules WHERE AniTrId=@id ORDER BY Prefix" , sqlconnect);
				source.SelectCommand.Parameters.AddWithValue("@id", id);
				ds_anirules = new DataSet();
				source.Fill(ds_anirules, "AniRules");
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.ToString());
				Close();
				return;
			}
			
			listViewAniRules.Items.Clear();
			// Re-enabled on every load so that a set shown read-only earlier does not leave the
			// list disabled for the next set.
			listViewAniRules.Enabled = true;

			foreach (DataRow dr in ds_anirules.Tables["AniRules"].Rows)
			{
				ListViewItem li = new ListViewItem(dr["Prefix"].ToString());
				li.SubItems.Add(dr["Len"].ToString());
				li.SubItems.Add(dr["TransformRule"].ToString());
				li.SubItems.Add(dr["Id"].ToString());
				listViewAniRules.Items.Add(li);
			}
			listViewAniRules.Items.Add("...");
			SelectedAniRulesIndx = -1;
			// A set with DepartmentId 0 is shown read-only to a non-zero department: the list is
			// disabled, and the add button adds nothing while it is, so its rules cannot be
			// changed from here.
			if (depid == 0 && DepartId != 0)
				listViewAniRules.Enabled = false;
		}


		/// <summary>
		/// Setting ColumnIndex to the current column flips the direction; setting it to another
		/// column switches to that column and sorts ascending.
		/// </summary>
		class ItemComparer : IComparer
		{
			int columnIndex;

			public int ColumnIndex
			{
				set
				{
					if (columnIndex == value)
					{
						sortAscending = !sortAscending;
					}
					else
					{
						columnIndex = value;
						sortAscending = true;
					}
				}
			}

			public int Compare(object x, object y)
			{
				// "..." always sorts last: for items "B", "...", "A" the order becomes "A", "B",
				// "...".
				if (((ListViewItem)x).SubItems[0].Text == "...")
					return 1;
				if (((ListViewItem)y).SubItems[0].Text == "...")
					return -1;
				string xText = ((ListViewItem)x).SubItems[columnIndex].Text;
				string yText = ((ListViewItem)y).SubItems[columnIndex].Text;
				// Comparison is on text, so "10" sorts before "9"; multiplying by -1 reverses the
				// order when sorting descending.
				return string.Compare(xText, yText) * (sortAscending ? 1 : -1);
			}

			private bool sortAscending = true;
		}

		/// <summary>
		/// Each list has its own comparer, so each keeps its own column and direction.
		/// </summary>
		EditTransformAni.ItemComparer listViewAniTransform_itemComparer = new EditTransformAni.ItemComparer();
		EditTransformAni.ItemComparer listViewAniRules_itemComparer = new EditTransformAni.ItemComparer();

	}
}
